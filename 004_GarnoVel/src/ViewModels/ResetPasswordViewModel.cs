/*
 * Password reset form that takes a phone number as the username, plus an email. OnSubmit validates
 * both, sends the cleaned phone and the email to the reset service behind a loading dialog,
 * records an analytics event, and shows a success or failure alert. Only success closes the modal
 * screen.
 */
using System.Windows.Input;

using Acr.UserDialogs;

using Core;

using GarnoVel.i18n;
using GarnoVel.Models;
using System.Threading.Tasks;

namespace GarnoVel.ViewModels
{
    public class ResetPasswordViewModel : Core.CoreViewModel
    {
        public string PhoneNumber { get { return GetProperty<string>("PhoneNumber"); } set { SetProperty("PhoneNumber", value); } }
        public string Email { get { return GetProperty<string>("Email"); } set { SetProperty("Email", value); } }

        public ResetPasswordViewModel()
        {
            Title = TitleResources.ResetPassword;
        }

        public ICommand SubmitCommand { get { return GetCommand(OnSubmit); } }

        private async void OnSubmit()
        {
            if (!await ValidateFormInput()) return;

            ApiResponse<ResetPasswordResponse> response = null;

            var username = StringExtensions.GetNumbers(PhoneNumber);
            // The using block disposes the loading dialog once the call returns or throws.
            using (UserDialogs.Instance.Loading(MessageResources.SubmittingInfo))
            {
                response = await SecurityAPI.Instance.ResetPassword(username, Email);
            }

            // Sent whether or not the reset succeeded.
            Analytics.SendEvent(Constants.Category_Authentication, Constants.ResetPassword);


            if (response.Success)
            {
                await DisplayAlert(ResourceStrings.success, ResourceStrings.passwordresetMail, ButtonResources.Ok, isWaitDialog: true);
            }
            else
            {
                await DisplayAlert(ErrorResources.Failed, ErrorResources.UnableToReset, ButtonResources.Ok, isWaitDialog: true);
                // Returning here keeps the form open so the user can retry.
                return;
            }

            await Navigation.PopAsync(isModal: true);
        }

        private async Task<bool> ValidateFormInput()
        {

            var phone = StringExtensions.GetNumbers(PhoneNumber);

            // The cleaned phone must have exactly 10 characters, so 9 or 11 fails with the
            // username format error.
            if (StringExtensions.IsNullOrWhiteSpace(phone) || phone.Length != 10)
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidUsernameFormat, ButtonResources.Ok, isWaitDialog: true);
                return false;

            }

            // Email is checked only for being blank, not for its format.
            if (StringExtensions.IsNullOrWhiteSpace(Email))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidEmail, ButtonResources.Ok, isWaitDialog: true);
                return false;
            }

            return true;
        }
    }
}
