/*
 * Wraps a RecentNotificationModel for binding, exposing its subject, date, message, id and read
 * flag, and raises OnSelected when TapCommand runs so an owner can react to the tapped item. Only
 * Read writes back to the model and raises change notification; the other setters discard the
 * value.
 */
using System;
using System.Windows.Input;
using GarnoVel.LoanTracker.Models;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class NotificationDetailViewModel : Core.CoreViewModel
    {
        /// <summary>
        /// With the second constructor this is the caller's own model object, so setting Read
        /// changes that caller's model.
        /// </summary>
        public RecentNotificationModel Model;

        public NotificationDetailViewModel()
        {
            Title = i18n.TitleResources.NotificationDetail;
            Model = new RecentNotificationModel();
        }
        public NotificationDetailViewModel(RecentNotificationModel model)
        {
            Title = i18n.TitleResources.NotificationDetail;
            Model = model;
        }

        public string Subject
        {
            get => Model.Subject;
            set { }
        }

        public DateTime Date
        {
            get => Model.Date;
            set { }
        }

        public string Message
        {
            get => Model.Message;
            set { }
        }

        public int Id
        {
            get => Model.Id;
            set { }
        }

        public bool Read
        {
            get => Model.Read;
            set
            {
                Model.Read = value;
                raisePropertyChanged(nameof(Read));
            }
        }

        public ICommand TapCommand
        {
            get { return GetCommand(onTapped); }
        }

        private void onTapped()
        {
            // The sender is this wrapper and the event args are empty, so handlers read the item's
            // data from the sender.
            OnSelected?.Invoke(this, new EventArgs());
        }

        public event EventHandler OnSelected;
    }
}
