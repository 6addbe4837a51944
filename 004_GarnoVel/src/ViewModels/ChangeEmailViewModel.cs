/*
 * Runs a two-step email change. SubmitCommand validates the new and confirming addresses and asks
 * the API to send a code to the new address; on success, ShowCode reveals the code entry and a
 * notice naming that address. SubmitCodeCommand sends the new address and the code to the API. On
 * success it updates the cached user email and pops the page. Both steps route a failure's first
 * error string through ReactOnFailedResponse, which shows an alert for it.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Core;
using Core.Helpers;
using GarnoVel.i18n;
using GarnoVel.Models;
using Xamarin.Forms;

namespace GarnoVel.ViewModels
{
    public class ChangeEmailViewModel : CoreViewModel
    {
        public ChangeEmailViewModel()
        {
            Title = TitleResources.ChangeEmail;
            CurrentEmail = App.Instance.UserInformation.Email;
        }

        public ICommand SubmitCommand => GetCommand(OnSubmit, "SubmitCommand");

        public ICommand SubmitCodeCommand => GetCommand(OnSubmitCode, "SubmitCodeCommand");

        public string CurrentEmail
        {
            get => GetProperty<string>("CurrentEmail");
            set => SetProperty("CurrentEmail", value);
        }

        public string NewEmail
        {
            get => GetProperty<string>("NewEmail");
            set => SetProperty("NewEmail", value);
        }

        public string ConfirmEmail
        {
            get => GetProperty<string>("ConfirmEmail");
            set => SetProperty("ConfirmEmail", value);
        }

        public string ConfirmCode
        {
            get => GetProperty<string>("ConfirmCode");
            set => SetProperty("ConfirmCode", value);
        }

        /// <summary>
        /// ShowCode and the sent-text property keep their own fields and raise notifications
        /// directly, unlike the GetProperty/SetProperty-backed fields above.
        /// </summary>
        bool _showCode;
        public bool ShowCode
        {
            get { return _showCode; }
            set
            {
                _showCode = value;
                raisePropertyChanged(nameof(ShowCode));
            }
        }

        string _confirmCodeEmailSentText;
        public string ConfirmCodeEmailSentText
        {
            get { return _confirmCodeEmailSentText; }
            set
            {
                _confirmCodeEmailSentText = value;
                raisePropertyChanged(nameof(ConfirmCodeEmailSentText));
            }
        }

        async void OnSubmit()
        {
            if (!await ValidateInput())
            {
                return;
            }

            ApiResponse<BaseApiResponse> response = null;
            using (UserDialogs.Instance.Loading(MessageResources.SubmittingInfo))
            {
                response = await SecurityAPI.Instance.RequestConfirmEmailCode(NewEmail);
            }

            // Success only means a code was requested; the email is not changed until the code
            // step succeeds.
            if (response.Success)
            {
                ShowCode = true;
                Analytics.SendEvent(Constants.Category_EmailChange, Constants.EmailChangeSuccess);
                ConfirmCodeEmailSentText = $"{LabelResources.ConfirmCodeEmailSent} {NewEmail}";
            }
            else
            {
                var error = response.Errors?.FirstOrDefault();
                await ReactOnFailedResponse(error);
            }
        }

        /// <summary>
        /// Must follow a successful OnSubmit, since it sends the NewEmail value that the code was
        /// requested for.
        /// </summary>
        async void OnSubmitCode()
        {
            // The code must be exactly four characters after trimming, so " 1234 " passes and
            // "123" fails. A wrong length clears the field and takes the same alert and analytics
            // path as a server-reported invalid code.
            if (ConfirmCode.Trim().Length != 4)
            {
                ConfirmCode = "";
                await ReactOnFailedResponse("INVALID_CODE");
                return;
            }

            ApiResponse<BaseApiResponse> response;
            using (UserDialogs.Instance.Loading(MessageResources.SubmittingInfo))
            {

                response = await SecurityAPI.Instance.ChangeEmail(NewEmail, ConfirmCode);
            }

            if (response.Success)
            {
                await DisplayAlert(MessageResources.ChangeEmail, MessageResources.EmailChanged, ButtonResources.Ok);
                // The cached user record is updated only after the server confirms, so the old
                // address stays on any failure.
                App.Instance.UserInformation.Email = NewEmail;
                await Navigation.PopAsync();
            }
            else
            {
                // Only the first error is used, and a null Errors list yields null, which falls
                // through to the generic message.
                var error = response.Errors?.FirstOrDefault();
                ConfirmCode = "";
                await ReactOnFailedResponse(error);
            }
        }

        /// <summary>
        /// Maps the invalid and expired codes to specific alerts plus a failed-change analytics
        /// event; any other value, including null, shows the generic alert and sends no event.
        /// </summary>
        async Task ReactOnFailedResponse(string error)
        {
            if ("INVALID_CODE".Equals(error))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidConfirmationCode, "alertOK", false);
                Analytics.SendEvent(Constants.Category_EmailChange, Constants.EmailChangeFailed, ErrorResources.InvalidConfirmationCode);
            }
            else if ("EXPIRED_CODE".Equals(error))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.ExpiredConfirmationCode, "alertOK", false);
                Analytics.SendEvent(Constants.Category_EmailChange, Constants.EmailChangeFailed, ErrorResources.ExpiredConfirmationCode);
            }
            else
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.UnableToChangeEmail, "alertOK", false);
            }
        }

        async Task<bool> ValidateInput()
        {
            if (NewEmail.IsNullOrWhiteSpace())
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidNewEmail, ButtonResources.Ok);
                return false;
            }

            if (!RegexHelper.IsValidEmail(NewEmail))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidEmail, "alertOK", false);
                return false;
            }

            if (ConfirmEmail.IsNullOrWhiteSpace())
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidConfirmEmail, ButtonResources.Ok);
                return false;
            }

            if (NewEmail.Trim() != ConfirmEmail.Trim())
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidNewConfirmEmailMatch, ButtonResources.Ok);
                return false;
            }

            return true;
        }
    }
}
