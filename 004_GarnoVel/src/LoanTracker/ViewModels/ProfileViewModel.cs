/*
 * Builds read-only profile text from App.Instance user information in the constructor and offers
 * navigation to the change-password and change-email pages. The name, address, phone and version
 * are read once. EmailAddress is read again on Refresh and announced to bindings.
 */
using System;
using System.Windows.Input;
using GarnoVel.LoanTracker.Views;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class ProfileViewModel : Core.CoreViewModel
    {
        public string Name
        {
            get;
            private set;
        }

        public string Address
        {
            get;
            private set;
        }

        public string PhoneNumber
        {
            get;
            private set;
        }

        public string EmailAddress
        {
            get;
            private set;
        }

        public string EmailConfirmationStatusText
        {
            get;
            private set;
        }

        public string AppVersion
        {
            get;
            private set;
        }

        public ICommand ChangePasswordCommand
        {
            get { return GetCommand(OnChangePassword); }
        }

        public ICommand ChangeEmailCommand
        {
            get { return GetCommand(OnChangeEmail); }
        }

        public ProfileViewModel()
        {
            this.Title = i18n.TitleResources.Profile;

            // An Address2 that is empty or whitespace is dropped; otherwise it is followed by CRLF
            // so it sits on its own line.
            var address2 = string.IsNullOrWhiteSpace(App.Instance.UserInformation.Address2) ? string.Empty : string.Format("{0}\r\n", App.Instance.UserInformation.Address2);

            Name = string.Format("{0} {1}", App.Instance.UserInformation.FirstName, App.Instance.UserInformation.LastName);
            // For example, Address1 "1 Main St", no Address2, City "Town", State "ST" and ZipCode
            // "12345" give "1 Main St\r\nTown, ST 12345".
            Address = string.Format("{0}\r\n{1}{2}, {3} {4}", App.Instance.UserInformation.Address1, address2, App.Instance.UserInformation.City, App.Instance.UserInformation.State, App.Instance.UserInformation.ZipCode);
            // The mobile phone number is formatted for display through
            // PhoneNumberConverter.PhoneNumber rather than shown raw.
            PhoneNumber = Core.Views.PhoneNumberConverter.PhoneNumber(App.Instance.UserInformationMobile.PhoneNumber);
            EmailAddress = App.Instance.UserInformationMobile.Email;

            AppVersion = Core.AppVersion.MainVersion.ToString();
        }

        public override void Refresh()
        {
            base.Refresh();

            EmailAddress = App.Instance.UserInformationMobile.Email;
            // These auto-properties raise no notification themselves, so the change must be
            // announced here for the view to update.
            raisePropertyChanged("EmailAddress");
        }


        public override bool HandleBackPressed(Xamarin.Forms.Page page)
        {
            // A root page turns the back press into a menu toggle and returns true; otherwise the
            // base class handles it.
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }
            return base.HandleBackPressed(page);
        }

        private async void OnChangePassword()
        {
            // Each command pushes a fresh page model of the given type with no arguments.
            await Navigation.PushAsync<ChangePasswordViewModel>();
        }

        private async void OnChangeEmail()
        {
            await Navigation.PushAsync<ChangeEmailViewModel>();
        }
    }
}
