using System;
using System.Collections.Generic;
using System.Linq;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using Core.Logging;
using Xamarin.Forms;
using Core;

namespace GarnoVel.LoanTracker.ViewModels
{
    /// <summary>
    /// Shows the notifications held on App.Instance and keeps the menu's unread badge in step with
    /// them.
    /// </summary>
    public class NotificationsViewModel : Core.CoreViewModel
    {
        public List<NotificationDetailViewModel> Notifications
        {
            get { return GetProperty<List<NotificationDetailViewModel>>(); }
            private set { SetProperty(value); }
        }

        /// <summary>
        /// These are static so RefreshNotifications can run without a page and redraw the last page
        /// that was created.
        /// </summary>
        private static bool working;
        private static NotificationsViewModel Instance;

        private bool noItems;
        public bool NoItems
        {
            get { return noItems; }
            set
            {
                noItems = value;
                raisePropertyChanged(nameof(NoItems));
            }
        }


        public NotificationsViewModel()
        {
            Title = i18n.TitleResources.Notifications;
            DisplayNotifications();
            Instance = this;
        }

        void DisplayNotifications()
        {
            // Handlers are taken off the old wrappers before new ones are made, so stale items
            // keep no link to this page.
            if (Notifications != null)
            {
                foreach (var i in Notifications)
                {
                    i.OnSelected -= OnNotificationTapped;
                }
            }

            Notifications = App.Instance.Notifications
                                .Select(n => new NotificationDetailViewModel(n)).ToList();

            foreach (var i in Notifications)
            {
                i.OnSelected += OnNotificationTapped;
            }

            NoItems = Notifications.Count == 0;

            // The count is taken from the app list, not from the wrappers, which gives the same
            // numbers because the wrappers share its models.
            var unreadCount = App.Instance.Notifications.Count(x => !x.Read);
            App.Instance.Menu.UpdateNotificationCount(unreadCount);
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

        public static async void RefreshNotifications()
        {
            // This guard stops a second fetch while one is still running; the flag is cleared in
            // finally, even after an error.
            if (working)
            {
                return;
            }
            working = true;

            try
            {
                var notifications = await SecurityAPI.Instance.GetNotifications();
                if (notifications.Success && notifications.Data != null)
                {
                    // The list is only replaced when the item count changes, so a change in read
                    // state alone with the same count is not picked up. An empty server list never
                    // clears the local one.
                    if (notifications.Data.Count > 0
                        && App.Instance.Notifications != null
                        && App.Instance.Notifications.Count != notifications.Data.Count)
                    {
                        App.Instance.Notifications = notifications.Data;

                        if (Instance != null)
                        {
                            Instance.DisplayNotifications();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            finally
            {
                working = false;
            }
        }

        /// <summary>
        /// The detail page is pushed first; the read mark and badge update follow once the push
        /// returns.
        /// </summary>
        private async void OnNotificationTapped(object sender, EventArgs args)
        {
            if (!(sender is NotificationDetailViewModel item))
            {
                return;
            }

            await Navigation.PushAsync<NotificationDetailViewModel>(item);

            if (!item.Read)
            {
                item.Read = true;
                // The local read flag is set before the server call, so a failed call still shows
                // the item as read.
                await SecurityAPI.Instance.MarkNotificationRead(item.Model.Id);

                var unreadCount = App.Instance.Notifications.Count(x => !x.Read);
                App.Instance.Menu.UpdateNotificationCount(unreadCount);
            }
        }
    }
}
