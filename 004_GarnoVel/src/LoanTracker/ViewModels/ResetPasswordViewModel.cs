/*
 * Sends a password reset request for an entered email address. OnSubmit checks that the address is
 * present, then that its format is valid through ValidateFormInput, and calls
 * SecurityAPI.ResetPassword under a loading dialog. It records an analytics event for either
 * outcome and pops the page only after success.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using GarnoVel.LoanTracker.Services;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class ResetPasswordViewModel : Core.CoreViewModel
    {
        public string Email
        {
            get { return GetProperty<string>(); }
            set { SetProperty(value); }
        }

        public ResetPasswordViewModel()
        {
            Title = i18n.TitleResources.ResetPassword;
        }

        public ICommand SubmitCommand
        {
            get { return GetCommand(OnSubmit); }
        }

        async void OnSubmit()
        {
            if (string.IsNullOrWhiteSpace(Email))
            {
                await DisplayAlert(i18n.ErrorResources.Error, i18n.ErrorResources.MissingEntryData);
                return;
            }

            var isValid = await ValidateFormInput();
            if (!isValid) return;

            // Declared outside the using block so the loading dialog closes before any alert
            // appears.
            Core.ApiResponse<Models.ResetPasswordResponse> response = null;
            using (UserDialogs.Instance.Loading(string.Empty))
            {
                response = await SecurityAPI.Instance.ResetPassword(Email);
            }

            // Sent for both successful and failed requests.
            Analytics.SendEvent("Authentication", "Reset Password Requested", "Message", "Reset Password Requested");

            if (response.Success)
            {
                await DisplayAlert(i18n.ResourceStrings.success, i18n.ResourceStrings.passwordresetMail, i18n.ButtonResources.Ok);
            }
            else
            {
                await DisplayAlert(i18n.ErrorResources.Failed, i18n.ErrorResources.UnableToReset, i18n.ButtonResources.Ok);
                // On failure the page stays open so the user can correct the address and submit
                // again.
                return;
            }

            await Navigation.PopAsync(true);
        }

        /// <summary>
        /// Only the format is checked here; empty or whitespace input is already rejected in
        /// OnSubmit before this runs.
        /// </summary>
        private async Task<bool> ValidateFormInput()
        {
            if (!Core.Helpers.RegexHelper.IsValidEmail(Email))
            {
                await DisplayAlert(i18n.ErrorResources.Error, i18n.ErrorResources.InvalidEmailFormat, i18n.ButtonResources.Ok);
                return false;
            }

            return true;
        }
    }
}
