/*
 * Lets the signed-in user ask for a new email address. The form is prefilled with the current
 * address. Submit validates the new and confirm fields, then sends the new address under a loading
 * dialog. On success the user is told confirmation is pending and is logged out; on failure an
 * error shows and the form stays. Cancel either pops the page or, in the verification flow, hands
 * control back to the login messages.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Core;
using Core.Helpers;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Services;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class ChangeEmailViewModel : CoreViewModel
    {
        public ChangeEmailViewModel()
        {
            Title = TitleResources.ChangeEmail;
            // Read once at construction and never refreshed while the page is open.
            CurrentEmail = App.Instance.UserInformationMobile.Email;
        }

        /// <summary>
        /// Chains to the parameterless constructor, so the title and current email are set before
        /// the flag.
        /// </summary>
        public ChangeEmailViewModel(bool isVerificationFlow) : this()
        {
            IsVerificationFlow = isVerificationFlow;
        }

        public ICommand SubmitCommand
        {
            get
            {
                return GetCommand(OnSubmit);
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return GetCommand(OnCancel);
            }
        }

        public bool IsVerificationFlow
        {
            get
            {
                return GetProperty<bool>();
            }
            set
            {
                SetProperty(value);
            }
        }

        public string CurrentEmail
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

        public string NewEmail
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

        public string ConfirmEmail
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

        async void OnSubmit()
        {
            // When validation fails, ValidateInput has already shown its alert, so the method just
            // returns without a request.
            var validation = await ValidateInput();

            if (!validation)
            {
                return;
            }

            ApiResponse<BaseApiResponse> response;
            // Disposing the dialog when the request ends keeps it from covering the alerts that
            // follow.
            using (UserDialogs.Instance.Loading())
            {
                response = await SecurityAPI.Instance.ChangeEmail(NewEmail);
            }

            if (response.Success)
            {
                await DisplayAlert(MessageResources.ConfirmEmailPendingTitle, MessageResources.ConfirmEmailMesage, ButtonResources.Ok);
                // The logout waits until the user dismisses the pending-confirmation alert.
                App.Instance.LogOut();
            }
            else
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.UnableToChangeEmail, ButtonResources.Ok);
            }
        }

        async void OnCancel()
        {
            // In the verification flow this page was pushed over the login messages, before the
            // loan data was loaded, so cancel goes back to them and goes on as their OK does.
            if (IsVerificationFlow)
            {
                await Navigation.PopAsync(false);
                ((LoginMessagesViewModel)Navigation.CurrentPage().BindingContext).OkCommand.Execute(null);
            }
            else
            {
                await Navigation.PopAsync(true);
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
