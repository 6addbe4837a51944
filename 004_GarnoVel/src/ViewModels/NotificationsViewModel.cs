/*
 * Shows the app-wide notification list as tappable detail wrappers and keeps the menu's unread
 * badge in step. DisplayNotifications rebuilds the wrappers from App.Instance.Notifications and
 * rewires their OnSelected events. The static RefreshNotifications fetches from the server and
 * redraws through the most recently constructed instance. A static flag stops fetches from
 * overlapping. Tapping an item opens it modally and, on first view, marks it read both locally and
 * on the server.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using Core.Logging;

using GarnoVel.i18n;
using GarnoVel.Models;

namespace GarnoVel.ViewModels
{
    public class NotificationsViewModel : Core.CoreViewModel
    {
        /// <summary>
        /// Shared by all instances, so only one fetch runs at a time across the app.
        /// </summary>
        static bool working;
        /// <summary>
        /// Set by each constructor, so the static refresh redraws through whichever instance was
        /// created last.
        /// </summary>
        static NotificationsViewModel Instance;

        bool noItems;

        public List<NotificationDetailViewModel> Notifications
        {
            get { return GetProperty<List<NotificationDetailViewModel>>("Notifications"); }
            private set { SetProperty("Notifications", value); }
        }

        public NotificationsViewModel()
        {
            Title = TitleResources.Notifications;

            DisplayNotifications();
            Instance = this;
        }

        void DisplayNotifications()
        {
            // Unhooks the old wrappers before replacing them, so discarded items keep no handler
            // pointing back here.
            if (Notifications != null)
            {
                foreach (var i in Notifications)
                {
                    i.OnSelected -= OnNotificationTapped;
                }
            }

            Notifications = App.Instance.Notifications.Select(n => new NotificationDetailViewModel(n)).ToList();

            foreach (var i in Notifications)
            {
                i.OnSelected += OnNotificationTapped;
            }

            NoItems = Notifications.Count == 0;

            var count = App.Instance.Notifications.Count(x => x.Read == false);
            App.Instance.Menu.UpdateNotificationCount(count);
        }

        public override void Refresh()
        {
            base.Refresh();

            RefreshNotifications();
        }

        public override bool HandleBackPressed(Page page)
        {
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }
            return base.HandleBackPressed(page);
        }

        public async static void RefreshNotifications()
        {
            if (working)
            {
                return;
            }

            working = true;

            try
            {
                var response = await SecurityAPI.Instance.GetNotifications();
                // Replaces local data only when the server returned items and the count differs;
                // for example, 5 local and 5 remote items are skipped even if their contents
                // changed.
                if (response.Success && response.Data != null && response.Data.Count > 0
                    && App.Instance.Notifications != null && App.Instance.Notifications.Count != response.Data.Count)
                {
                    App.Instance.Notifications = response.Data;

                    if (Instance != null)
                    {
                        Instance.DisplayNotifications();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            finally
            {
                // Cleared in finally so that a fetch which throws does not block later refreshes.
                working = false;
            }
        }

        async void OnNotificationTapped(object sender, EventArgs args)
        {
            var item = sender as NotificationDetailViewModel;

            if (item == null)
            {
                return;
            }

            await Navigation.PushAsync(item, isModal: true);

            // Runs after the modal push is awaited; the unread count is then recomputed from
            // App.Instance.Notifications.
            if (item.Read == false)
            {
                item.Read = true;
                await SecurityAPI.Instance.MarkNotificationRead(item.Model.Id);
                var count = App.Instance.Notifications.Count(x => x.Read == false);
                App.Instance.Menu.UpdateNotificationCount(count);
            }
        }

        public bool NoItems
        {
            get { return noItems; }
            set
            {
                noItems = value;
                raisePropertyChanged("NoItems");
            }
        }
    }
}
