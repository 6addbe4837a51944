/*
 * Wraps one notification model for display, forwarding its fields and raising OnSelected when its
 * tap command runs, so a parent list can react.
 */
using System;
using System.Windows.Input;
using GarnoVel.Models;
using GarnoVel.i18n;

namespace GarnoVel.ViewModels
{
    public class NotificationDetailViewModel : Core.CoreViewModel
    {
        public event EventHandler OnSelected;

        public RecentNotificationModel Model;

        public NotificationDetailViewModel()
        {
            Title = TitleResources.NotificationDetail;
            Model = new RecentNotificationModel();
        }

        public NotificationDetailViewModel(RecentNotificationModel model)
        {
            Title = TitleResources.NotificationDetail;
            Model = model;
        }

        /// <summary>
        /// These setters do nothing, so bindings can write without changing the model; only Read
        /// writes through.
        /// </summary>
        public string Subject { get { return Model.Subject; } set { } }
        public DateTime Date { get { return Model.Date; } set { } }
        public string Message { get { return Model.Message; } set { } }
        public int Id { get { return Model.Id; } set { } }

        public bool Read
        {
            get
            {
                return Model.Read;
            }
            set
            {
                // Writes the new state into the model, then raises a change notice so bound views
                // refresh the read marker.
                Model.Read = value;
                raisePropertyChanged("Read");
            }
        }

        public ICommand TapCommand { get { return GetCommand(onTapped); } }

        void onTapped()
        {
            // Passes this wrapper as the sender, and NotificationsViewModel relies on that to find
            // the tapped item.
            OnSelected?.Invoke(this, new EventArgs());
        }
    }
}
