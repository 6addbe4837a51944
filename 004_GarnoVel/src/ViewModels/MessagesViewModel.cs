using System;
using System.Collections.Generic;
using System.Linq;

using Xamarin.Forms;

using Core.Logging;

using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Services;

namespace GarnoVel.LoanTracker.ViewModels
{
    /// <summary>
    /// Shows App.Instance.Messages and keeps the menu badge at the count of unread messages.
    /// </summary>
    public class MessagesViewModel : Core.CoreViewModel
    {
        /// <summary>
        /// Shared by all instances, so only one refresh runs at a time across the app.
        /// </summary>
        static bool working;
        static MessagesViewModel Instance;

        bool noItems;

        public List<MessageDetailViewModel> Messages
        {
            get { return GetProperty<List<MessageDetailViewModel>>("Messages"); }
            private set { SetProperty("Messages", value); }
        }

        public MessagesViewModel()
        {
            Title = TitleResources.Messages;

            DisplayMessages();
            Instance = this;
        }

        void DisplayMessages()
        {
            // Detaches handlers from the old wrappers before they are replaced.
            if (Messages != null)
            {
                foreach (var i in Messages)
                {
                    i.OnSelected -= OnMessageTapped;
                }
            }

            // Null when the app holds no messages; NoItems and the badge then treat it as zero.
            Messages = App.Instance.Messages?.Select(n => new MessageDetailViewModel(n, OnMessageTapped)).ToList();

            NoItems = (Messages?.Count ?? 0) == 0;

            var count = App.Instance.Messages?.Count(x => x.HasRead == false) ?? 0;
            App.Instance.Menu.UpdateMessageCount(count);
        }

        public override void Refresh()
        {
            base.Refresh();

            RefreshMessages();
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

        /// <summary>
        /// Static so it can run with no page open; the list is redrawn only when the last
        /// constructed page is still recorded in Instance.
        /// </summary>
        public async static void RefreshMessages()
        {
            if (working)
            {
                return;
            }

            working = true;

            try
            {
                var response = await SecurityAPI.Instance.GetMessages();
                // Replaces the cache only when the server returns a non-empty list whose count
                // differs, so edits that keep the count the same are not picked up, and an empty
                // or null cache is never filled here.
                if (response.Success && response.Data != null && response.Data.Count > 0
                    && App.Instance.Messages != null && App.Instance.Messages.Count != response.Data.Count)
                {
                    App.Instance.Messages = response.Data;

                    if (Instance != null)
                    {
                        Instance.DisplayMessages();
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

        async void OnMessageTapped(object sender, EventArgs args)
        {
            var item = sender as MessageDetailViewModel;

            if (item == null)
            {
                return;
            }

            Analytics.SendEvent(GarnoVel.Constants.Category_Message, GarnoVel.Constants.Message_MenuItem, GarnoVel.Constants.Viewed);

            await Navigation.PushAsync(item, isModal: true);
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
