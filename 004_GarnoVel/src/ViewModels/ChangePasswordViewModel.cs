/*
 * Backs a change-password form. Three text properties hold the current, new and confirm entries,
 * and SubmitCommand runs OnSubmit. OnSubmit validates the entries, calls
 * SecurityAPI.ChangePassword under a loading dialog, and then either confirms and pops the page or
 * shows a failure alert. ValidateInput stops at the first failing check and shows one alert for
 * it.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows.Input;

using Core;
using Core.Logging;
using Core.Views;

using GarnoVel.Models;
using GarnoVel.i18n;

using Xamarin.Forms;
using Acr.UserDialogs;

namespace GarnoVel.ViewModels
{
    /// <summary>
    /// Change password view model.
    /// </summary>
    public class ChangePasswordViewModel : CoreViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GarnoVel.ViewModels.ChangePasswordViewModel"/> class.
        /// </summary>
        public ChangePasswordViewModel()
        {
            // Set initial values
            Title = TitleResources.ChangePassword;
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

        /// <summary>
        /// Gets the submit command.
        /// </summary>
        /// <value>The submit command.</value>
        public ICommand SubmitCommand
        {
            get
            {
                return GetCommand(OnSubmit);
            }
        }
    

        /// <summary>
        /// Submits the password change.
        /// </summary>
        async void OnSubmit()
        {
            //validate
            var isValid = await ValidateInput();

            if (!isValid)
            {
                return;
            }

            var success = false;

            // Disposing the loading dialog when the block is left closes it before any alert
            // appears, and it also closes if the call throws.
            using (UserDialogs.Instance.Loading(MessageResources.SubmittingInfo))
            {
                var response = await SecurityAPI.Instance.ChangePassword(CurrentPassword, NewPassword, ConfirmPassword);
                success = response.Success;
            }


            if (success)
            {
                await DisplayAlert(MessageResources.SubmittingInfo, MessageResources.PasswordChanged, ButtonResources.Ok, true);
                // The page is popped only after the awaited success alert completes.
                await Navigation.PopAsync(true);
            }
            else
            {
                if(!success)
                {
                    await DisplayAlert(ErrorResources.Failed, ErrorResources.UnableToChangePassword, ButtonResources.Ok, true);
                }
            }
        }
      
        async Task<bool> ValidateInput()
        {

            // Checks run in this order: current present, new present, new passes ValidatePassword,
            // confirm present, then new equals confirm. For example, a blank new password reports
            // only that error even if confirm is blank too.
            if (string.IsNullOrWhiteSpace(CurrentPassword))
            {
                await DisplayAlert(GarnoVel.i18n.ErrorResources.Error, GarnoVel.i18n.ErrorResources.InvalidCurrentPassword, ButtonResources.Ok, true);
                return false;
            }

            if (string.IsNullOrWhiteSpace(NewPassword))
            {
                await DisplayAlert(GarnoVel.i18n.ErrorResources.Error, GarnoVel.i18n.ErrorResources.InvalidNewPassword, ButtonResources.Ok, true);
                return false;
            }

			// The strength rule is shared with registration through RegisterUserViewModel's static
			// ValidatePassword, so changing it there changes both forms.
			if (!RegisterUserViewModel.ValidatePassword(NewPassword))
			{
				await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidPassword, "alertOK", false);
				return false;
			}


			if (string.IsNullOrWhiteSpace(ConfirmPassword))
            {
                 await DisplayAlert(GarnoVel.i18n.ErrorResources.Error, GarnoVel.i18n.ErrorResources.InvalidConfirmPassword, ButtonResources.Ok, true);
                return false;
            }

            // The comparison is ordinal and case-sensitive, so "Abc1" and "abc1" count as a
            // mismatch, and whitespace is not trimmed.
            if (NewPassword != ConfirmPassword)
            {
              await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidNewConfirmPasswordMatch, ButtonResources.Ok, true);
                return false;
            }

            return true;
        }


    }//class
}//ns
