/*
 * Runs a two-step account registration. On the first tap, RegisterCommand runs OnRegisterUser,
 * which checks the fields in a fixed order and stops at the first failure with an alert. It then
 * asks SecurityAPI for a registration code, and on success reveals the code entry, relabels the
 * button and rebinds RegisterCommand to OnSubmitCode. The second step resends the same details
 * with the code to CreateUserAccount, then pops to the root and logs in with the digit-only phone
 * as the user name. LoanInformation must be set by the caller before the first tap. Server error
 * strings from either step are mapped to alerts and analytics events by ReactOnFailedResponse.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Core;
using Core.Controls;
using Core.Helpers;
using Plugin.GoogleAnalytics;
using GarnoVel.i18n;
using GarnoVel.Models;
using Xamarin.Forms;

namespace GarnoVel.ViewModels
{
    public class RegisterUserViewModel : CoreViewModel
    {
        /// <summary>
        /// These backing fields serve properties that raise their own change notification by name.
        /// </summary>
        string _registrationCodeText;
        bool _showCode = false;

        public RegisterUserViewModel()
        {
            Title = TitleResources.CreateNewAccount;
            CommandName = ButtonResources.Register;
            // The form starts on the request-code step.
            RegisterCommand = GetCommand(OnRegisterUser);
        }

        /// <summary>
        /// SetProperty raises a change, so a bound button picks up the command swapped in after the
        /// code request succeeds.
        /// </summary>
        public ICommand RegisterCommand
        {
            get { return GetProperty<ICommand>(); }
            private set { SetProperty(value); }
        }

        /// <summary>
        /// Supplies Last4SSN to both requests. Its LoanNumber is only checked for content; the
        /// requests send this view model's own LoanNumber property.
        /// </summary>
        public RegisterLoanViewModel LoanInformation { get; internal set; }

        /// <summary>
        /// Shows the Register label and becomes the Submit label once the code has been sent.
        /// </summary>
        public string CommandName
        {
            get { return GetProperty<string>(); }
            set { SetProperty(value); }
        }

        public string RegistrationCode { get { return GetProperty<string>(); } set { SetProperty(value); } }

        public string RegistrationCodeText
        {
            get { return _registrationCodeText; }
            set
            {
                _registrationCodeText = value;
                raisePropertyChanged("RegistrationCodeText");
            }
        }

        /// <summary>
        /// Turned true after a successful code request to reveal the code entry.
        /// </summary>
        public bool ShowCode
        {
            get { return _showCode; }
            set
            {
                _showCode = value;
                raisePropertyChanged("ShowCode");
            }
        }

        /// <summary>
        /// LoanNumber, Name and BranchId raise no change notification and are sent as set.
        /// </summary>
        public string LoanNumber { get; set; }

        public string Name { get; set; }

        public string BranchId { get; set; }

        public string Email { get { return GetProperty<string>(); } set { SetProperty(value); } }

        public string ConfirmEmail { get { return GetProperty<string>(); } set { SetProperty(value); } }

        public string Password { get { return GetProperty<string>(); } set { SetProperty(value); } }

        public string Phone { get { return GetProperty<string>(); } set { SetProperty(value); } }

        async void OnRegisterUser()
        {
            // Checks run in this order: required fields, password rule, email format, confirm
            // email present, emails match, and phone has 10 digits.
            if (LoanInformation == null || string.IsNullOrWhiteSpace(LoanInformation.Last4SSN) || string.IsNullOrWhiteSpace(LoanInformation.LoanNumber)
                   || string.IsNullOrWhiteSpace(Email) || string.IsNullOrWhiteSpace(Password))
            {
                await DisplayAlert(ErrorResources.Error,
                    ErrorResources.MissingEntryData,
                    "alertOK");
                return;
            }


            if (!ValidatePassword(Password))
            {
                await DisplayAlert(ErrorResources.Error,
                    ErrorResources.InvalidPassword,
                    "alertOK");
                return;
            }

            if (!RegexHelper.IsValidEmail(Email))
            {
                await DisplayAlert(ErrorResources.Error,
                    ErrorResources.InvalidEmailFormat,
                    "alertOK");

                return;
            }

            if (ConfirmEmail.IsNullOrWhiteSpace())
            {
                await DisplayAlert(ErrorResources.Error,
                    ErrorResources.InvalidConfirmEmail,
                    ButtonResources.Ok,
                    true);

                return;
            }

            if (Email.Trim() != ConfirmEmail.Trim())
            {
                await DisplayAlert(ErrorResources.Error,
                    ErrorResources.InvalidNewConfirmEmailMatch,
                    ButtonResources.Ok,
                    true);

                return;
            }


            // Keeps only numeric characters. For example, "(555) 123-4567" becomes "5551234567"
            // and passes, while "+1 555 123 4567" leaves 11 digits and fails.
            var phone = new string((Phone ?? string.Empty).ToCharArray().Where(x => Char.IsNumber(x)).ToArray());
            if (phone.Length != 10)
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidPhoneFormat,
                    "alertOK");

                return;
            }

            ApiResponse<string> regResponse = null;

            // The loading dialog is disposed when the using block ends, so it is gone before any
            // success or error handling below.
            using (UserDialogs.Instance.Loading(MessageResources.Registering, null, null, true))
            {
                var account = new CreateUserModel
                {
                    BranchId = BranchId,
                    Email = Email,
                    Password = Password,
                    PhoneNumber = phone,
                    LoanNbr = LoanNumber,
                    Last4SSN = LoanInformation.Last4SSN,
                };

                regResponse = await SecurityAPI.Instance.RequestRegisterCode(account);
            }

            if (regResponse.Success)
            {
                ShowCode = true;
                CommandName = ButtonResources.Submit;
                // Shows the code prompt text followed by the address the code was sent to.
                RegistrationCodeText = string.Format("{0} {1}", LabelResources.RegistrationCodeEmailSent, Email);
                
                Analytics.SendEvent(Constants.Category_Registration, Constants.RegistrationAccountSuccess);
                // After this, the next tap runs OnSubmitCode. The fields entered so far stay as
                // they are and are sent again.
                RegisterCommand = GetCommand(OnSubmitCode);

            }
            else
            {
                // Only the first error string is used. A null Errors list gives null, which falls
                // through to the generic alert.
                var error =
                    regResponse.Errors?.FirstOrDefault();

                await ReactOnFailedResponse(error);
            }
        }

        private async void OnSubmitCode()
        {
            // Requires exactly 4 characters after trimming. For example, " 1234 " passes, and the
            // untrimmed value is what gets sent, while "12 34" has 5 characters and fails. A
            // failure clears the entry and reuses the same alert as the server's INVALID_CODE.
            if ((RegistrationCode ?? string.Empty).Trim().Length != 4)
            {
                RegistrationCode = "";
                await ReactOnFailedResponse("INVALID_CODE");

                return;
            }

            // Re-derives the digit-only phone the same way as the first step, for both the request
            // and the login user name.
            var phone = new string(Phone.ToCharArray().Where(x => Char.IsNumber(x)).ToArray());
            using (UserDialogs.Instance.Loading(MessageResources.Registering, null, null, true))
            {
                var account = new CreateUserModel
                {
                    BranchId = BranchId,
                    Email = Email,
                    Password = Password,
                    PhoneNumber = phone,
                    LoanNbr = LoanNumber,
                    Last4SSN = LoanInformation.Last4SSN,
                    RegistrationCode = RegistrationCode,
                };

                // The call sits inside the using block, so the loading dialog stays up through
                // navigation and the start of login.
                var acctResponse = await SecurityAPI.Instance.CreateUserAccount(account);
                if (acctResponse.Success)
                {
                    // Clears the registration pages off the stack before the automatic login
                    // starts.
                    await Navigation.PopToRootAsync(true);
                    var vm = new LoginViewModel()
                    {
                        UserName = phone,
                        Password = Password
                    };

                    Analytics.SendEvent(Constants.Category_Registration, Constants.RegistrationCodeConfirmSuccess);
                    vm.OnLogin();
                    
                }
                else
                {
                    var error =
                        acctResponse.Errors?.FirstOrDefault();

                    RegistrationCode = "";
                  await  ReactOnFailedResponse(error);
                }
            }
        }
  
        /// <summary>
        /// Matches exact, case-sensitive server codes first. An INVALID_USER message ending in "is
        /// already taken." is matched ignoring case and reported as a taken phone. Null or any
        /// other text gets the generic alert, which sends no analytics event.
        /// </summary>
        private async Task ReactOnFailedResponse(string error)
        {

            if ("INVALID_CODE".Equals(error))
            {

                await DisplayAlert(ErrorResources.Error,
                    ErrorResources.InvalidRegistrationCode,
                    "alertOK");

                Analytics.SendEvent(Constants.Category_Registration,
                    Constants.RegistrationAccountFailed,
                    ErrorResources.InvalidRegistrationCode);

            }
            else if ("EXPIRED_CODE".Equals(error))
            {
                await DisplayAlert(ErrorResources.Error,
                    ErrorResources.ExpiredRegistrationCode,
                    "alertOK");

                Analytics.SendEvent(Constants.Category_Registration,
                    Constants.RegistrationAccountFailed,
                    ErrorResources.ExpiredRegistrationCode);

            }
            else if ("EMAIL_EXISTS".Equals(error))
            {
                await DisplayAlert(ErrorResources.Error,
                    ErrorResources.EmailAlreadyRegistered,
                    "alertOK");

                Analytics.SendEvent(Constants.Category_Registration,
                    Constants.RegistrationAccountFailed,
                    ErrorResources.EmailAlreadyRegistered);

            }
            else if ("NAME_EXISTS".Equals(error))
            {
               await  DisplayAlert(ErrorResources.Error,
                    ErrorResources.PhoneAlreadyRegistered,
                    "alertOK");

                Analytics.SendEvent(Constants.Category_Registration,
                    Constants.RegistrationAccountFailed,
                    ErrorResources.EmailAlreadyRegistered);

            }

            else if ("USER_AND_EMAIL_EXISTS".Equals(error))
            {
                await DisplayAlert(ErrorResources.Error,
                    ErrorResources.BothAlreadyRegistered,
                    "alertOK");

                Analytics.SendEvent(Constants.Category_Registration,
                    Constants.RegistrationAccountFailed,
                    ErrorResources.EmailAlreadyRegistered);

            }
            else if (    !string.IsNullOrWhiteSpace(error) 
                   && error.StartsWith("INVALID_USER", StringComparison.OrdinalIgnoreCase)
                   && error.EndsWith("is already taken.", StringComparison.OrdinalIgnoreCase))
            {

                await DisplayAlert(ErrorResources.Error,
                    ErrorResources.PhoneAlreadyRegistered,
                    "alertOK");

                Analytics.SendEvent(Constants.Category_Registration,
                    Constants.RegistrationAccountFailed,
                    ErrorResources.PhoneAlreadyRegistered);

            }
            else
            {
                await DisplayAlert(ErrorResources.Error, 
                    ErrorResources.UnableToRegister,
                    "alertOK");
            }
        }

        /// <summary>
        /// The rule is non-blank, at least 8 characters and at least one uppercase letter. For
        /// example, "Passw0rd" passes, "password1" fails for lack of an uppercase letter, and
        /// "Short1A" fails with 7 characters.
        /// </summary>
        public static bool ValidatePassword(string password)
        {
            if( string.IsNullOrWhiteSpace(password))
            {
                return false;
            }

            if (password.Length < 8)
            {
                return false;
            }

            if (!password.ToCharArray().Any(x=> char.IsUpper(x)))
            {
                return false;
            }

            return true;
        }

    }
}
