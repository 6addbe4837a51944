/*
 * Profile screen that formats the signed-in user's details from App.Instance.UserInformation once,
 * at construction, and offers commands to open modal password and email change screens. Only the
 * email is re-read on Refresh, so a changed email can show while the other fields keep their first
 * values.
 */
using System;

using Acr.UserDialogs;

using Core;
using Core.Views;

using Xamarin.Forms;

using GarnoVel.i18n;
using GarnoVel.Models;
using System.Windows.Input;

namespace GarnoVel.ViewModels
{
    public class ProfileViewModel : Core.CoreViewModel
    {
        public string Name { get; private set; }
        public string Address { get; private set; }
        public string PhoneNumber { get; private set; }
        public string EmailAddress { get; private set; }
        public string AppVersion { get; private set; }
        public ICommand ChangePasswordCommand { get { return GetCommand(OnChangePassword); } }
        public ICommand ChangeEmailCommand { get { return GetCommand(OnChangeEmail); } }

        public ProfileViewModel()
        {
            Title = TitleResources.Profile;

            // Address2 gets its own line only when it has text, which avoids a blank line in the
            // block.
            var address2 = string.IsNullOrWhiteSpace(App.Instance.UserInformation.Address2) ? string.Empty : $"{App.Instance.UserInformation.Address2}\r\n";

            Name = $"{App.Instance.UserInformation.FirstName} {App.Instance.UserInformation.LastName}";
            Address = $"{App.Instance.UserInformation.Address1}\r\n{address2}{App.Instance.UserInformation.City}, {App.Instance.UserInformation.State} {App.Instance.UserInformation.ZipCode}";
            PhoneNumber = PhoneNumberConverter.PhoneNumber(App.Instance.UserInformation.PhoneNumber);
            EmailAddress = App.Instance.UserInformation.Email;
            AppVersion = Core.AppVersion.GetVersion();
        }

        public override void Refresh()
        {
            base.Refresh();

            // The setter is private and raises no notice, so the change is announced by hand.
            EmailAddress = App.Instance.UserInformation.Email;
            raisePropertyChanged("EmailAddress");
        }

        async void OnChangePassword()
        {
            await Navigation.PushAsync<ChangePasswordViewModel>(destinationCallback: null, isModal: true);
        }

        async void OnChangeEmail()
        {
            await Navigation.PushAsync<ChangeEmailViewModel>(destinationCallback: null, isModal: true);
		}

        /// <summary>
        /// At the root, back toggles the menu instead of leaving the screen.
        /// </summary>
        public override bool HandleBackPressed(Page page)
        {
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }
            return base.HandleBackPressed(page);
        }
    }
}
