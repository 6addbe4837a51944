/*
 * Lets the user change their password from three bound fields: current, new and confirm. Submit
 * first validates the fields locally, then sends all three values to the ChangePassword service
 * under a loading dialog. On success an alert is shown and the page pops; on failure an alert is
 * shown and the form stays open.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Core;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Services;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class ChangePasswordViewModel : Core.CoreViewModel
    {
        public ChangePasswordViewModel()
        {
            Title = TitleResources.ChangePassword;
        }

        public ICommand SubmitCommand
        {
            get
            {
                return GetCommand(OnSubmit);
            }
        }

        async void OnSubmit()
        {
            // A failed check has already shown its alert, so no request is made.
            var validation = await ValidateInput();
            var success = false;

            if (!validation)
            {
                return;
            }

            // Only the success flag leaves this block, so the dialog is closed before either alert
            // appears.
            using (UserDialogs.Instance.Loading())
            {
                var response = await SecurityAPI.Instance.ChangePassword(CurrentPassword, NewPassword, ConfirmPassword);
                success = response.Success;
            }

            if (success)
            {
                await DisplayAlert(MessageResources.SubmittingInfo, MessageResources.PasswordChanged, ButtonResources.Ok);
                // The page pops only after the user dismisses the success alert.
                await Navigation.PopAsync(true);
            }
            else if(!success)
            {
                await DisplayAlert(ErrorResources.Failed, ErrorResources.UnableToChangePassword, ButtonResources.Ok);
            }
        }

        /// <summary>
        /// Stops at the first failing check and shows one alert. The current password is only
        /// checked for being non-blank; whether it is correct is left to the server. The strength
        /// rule is the static ValidatePassword on RegisterUserViewModel. The match is exact, with
        /// no trimming, so "Abc1!" and "Abc1! " differ.
        /// </summary>
        async Task<bool> ValidateInput()
        {
            if (CurrentPassword.IsNullOrWhiteSpace())
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidCurrentPassword, ButtonResources.Ok);
                return false;
            }

            if (NewPassword.IsNullOrWhiteSpace())
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidNewPassword, ButtonResources.Ok);
                return false;
            }

            if (!RegisterUserViewModel.ValidatePassword(NewPassword))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidPassword, "alertOK", false);
                return false;
            }

            if (ConfirmPassword.IsNullOrWhiteSpace())
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidConfirmPassword, ButtonResources.Ok);
                return false;
            }

            if (NewPassword != ConfirmPassword)
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidNewConfirmPasswordMatch, ButtonResources.Ok);
                return false;
            }

            return true;
        }

        public string CurrentPassword
        {
            get
            {
                return GetProperty<string>();
            }
            set
            {
                SetProperty(value);
            }
        }

        public string NewPassword
        {
            get
            {
                return GetProperty<string>();
            }
            set
            {
                SetProperty(value);
            }
        }

        public string ConfirmPassword
        {
            get
            {
                return GetProperty<string>();
            }
            set
            {
                SetProperty(value);
            }
        }
    }
}
