/*
 * Collects email, phone and password for a new account, checks them in a fixed order and submits
 * them to UserRegistrationApi. OnRegisterUser stops at the first failing check with an error
 * alert. On success it records an analytics event, shows the confirm-email message and logs the
 * user out. On failure ReactOnFailedResponse maps error codes found in the response content to
 * messages.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Core;
using Core.Extensions;
using Core.Helpers;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using Xamarin.Forms;
using ButtonResources = GarnoVel.LoanTracker.i18n.ButtonResources;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class RegisterUserViewModel : Core.CoreViewModel
    {
        public RegisterUserViewModel()
        {
            Title = TitleResources.CreateNewAccount;
            CommandName = ButtonResources.Register;
            // RegisterCommand is assigned once here through its private setter and kept in the
            // base property store.
            RegisterCommand = GetCommand(OnRegisterUser);
        }

        public ICommand RegisterCommand
        {
            get { return GetProperty<ICommand>(); }
            private set { SetProperty(value); }
        }

        public string CommandName
        {
            get { return GetProperty<string>(); }
            set { SetProperty(value); }
        }

        public string Email
        {
            get { return GetProperty<string>(); }
            set { SetProperty(value); }
        }

        public string ConfirmPassword
        {
            get { return GetProperty<string>(); }
            set { SetProperty(value); }
        }

        public string Password
        {
            get { return GetProperty<string>(); }
            set { SetProperty(value); }
        }

        public string Phone
        {
            get { return GetProperty<string>(); }
            set { SetProperty(value); }
        }

        /// <summary>
        /// Returns the result of RegexHelper.IsValidPassword; the password rules themselves live in
        /// that helper.
        /// </summary>
        public static bool ValidatePassword(string password)
        {
            bool isValid = false;

            if (RegexHelper.IsValidPassword(password))
            {
                isValid = true;
            }

            return isValid;
        }

        async void OnRegisterUser()
        {
            // Checks run email, phone, password, confirmation, match; the first failure shows its
            // alert and ends the method.
            if (string.IsNullOrWhiteSpace(Email))
            {
                //show alert
                await DisplayAlert(ErrorResources.Error, ErrorResources.EmailRequiredAtLogin);
                return;
            }

            if (!RegexHelper.IsValidEmail(Email))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidEmailFormat);
                return;
            }

            if (string.IsNullOrWhiteSpace(Phone))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.PhoneNumberRequired);
                return;
            }

            // The leading-zero check runs on the trimmed raw text, before non-digits are removed.
            if (Phone.Trim().StartsWith("0"))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.PhoneNumberZero);
                return;
            }

            // Only numeric characters are kept, so "(555) 123-4567" becomes "5551234567" (10
            // digits, accepted), while "+1 555 123 4567" gives 11 digits and is rejected.
            var phone = new string(Phone.ToCharArray().Where(x => char.IsNumber(x)).ToArray());
            if(phone.Length != 10)
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidPhoneFormat);
                return;
            }

            if (string.IsNullOrWhiteSpace(Password))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.PasswordRequiredAtLogin);
                return;
            }

            var passwordCheck = ValidatePassword(Password);
            if (!passwordCheck)
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidPassword);
                return;
            }

            // The extension IsNullOrWhiteSpace is used here, where the other checks call
            // string.IsNullOrWhiteSpace.
            if (ConfirmPassword.IsNullOrWhiteSpace())
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidConfirmPassword, i18n.ButtonResources.Ok);
                return;
            }

            // Both values are trimmed only for this comparison, so "abc " and "abc" match; the
            // untrimmed Password is what gets sent.
            if (Password.Trim() != ConfirmPassword.Trim())
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidNewConfirmPasswordMatch, ButtonResources.Ok);
                return;
            }

            using (UserDialogs.Instance.Loading(string.Empty))
            {
                // The digits-only phone from the earlier step is sent, not the text as typed.
                var registerUser = new CreateUserModel
                {
                    Email = Email,
                    Password = Password,
                    PhoneNumber = phone
                };

                var response = await UserRegistrationApi.Instance.CreateUserAccount(registerUser);

                if (response.Success)
                {
                    Analytics.SendEvent("Registration", "Account Registration Succeeded", "Message", "Account Registration Succeeded");

                    await DisplayAlert(MessageResources.RegistrationPendingTitle, MessageResources.ConfirmEmailMesage, ButtonResources.Ok);

                    // After a successful registration the user is logged out, so they sign in
                    // again once the email is confirmed.
                    App.Instance.LogOut();
                }
                else
                {
                    // With no APIException the error is an empty string, which matches no code and
                    // leads to the generic message.
                    var error = response.APIException?.Content ?? string.Empty; 
                    await ReactOnFailedResponse(error);
                }
            }
        }

        async Task ReactOnFailedResponse(string error)
        {
            // Codes are matched with Contains in order; EMAILANDPHONE_EXISTS must come before
            // PHONE_EXISTS because it contains that text and would otherwise match as a phone-only
            // conflict.
            if (error.Contains("INVALID_CODE"))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidConfirmationCode);

                Analytics.SendEvent("Registration", "Account Registration Failed", "Message", ErrorResources.InvalidConfirmationCode);
            }
            else if (error.Contains("EXPIRED_CODE"))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.ExpiredConfirmationCode);

                Analytics.SendEvent("Registration", "Account Registration Failed", "Message", ErrorResources.ExpiredConfirmationCode);
            }
            else if (error.Contains("EMAILANDPHONE_EXISTS"))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.BothAlreadyRegistered);

                Analytics.SendEvent("Registration", "Account Registration Failed", "Message", ErrorResources.BothAlreadyRegistered);
            }
            else if (error.Contains("EMAIL_EXISTS"))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.EmailAlreadyRegistered);

                Analytics.SendEvent("Registration", "Account Registration Failed", "Message", ErrorResources.EmailAlreadyRegistered);
            }
            else if (error.Contains("PHONE_EXISTS"))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.PhoneAlreadyRegistered);

                Analytics.SendEvent("Registration", "Account Registration Failed", "Message", ErrorResources.PhoneAlreadyRegistered);
            }
            else if (error.Contains("INVALID_USER_REGISTRATION"))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.UnableToRegister);

                Analytics.SendEvent("Registration", "Account Registration Failed", "Message", ErrorResources.UnableToRegister);
            }
            else
            {
                // The fallback shows the generic message but sends no analytics event.
                await DisplayAlert(ErrorResources.Error, ErrorResources.UnableToRegister);
            }
        }
    }
}
