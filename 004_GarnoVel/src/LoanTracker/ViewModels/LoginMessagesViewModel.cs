/*
 * Drives the screen shown after login that asks the user to confirm an email address, to move from
 * a user id to email login, or both. The constructor reads the mobile user info once to set the
 * visibility flags and the bound email and phone values. Each command runs its handler through
 * EnsureSingle. Confirm sends a confirmation email and then always logs out. Ok loads the user's
 * loan data and routes on the returned status code, and Update opens the change-email page.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Services;
using GarnoVel.LoanTracker.ViewModels;
using Core;
using Core.Views;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class LoginMessagesViewModel : CoreViewModel
    {
        public ICommand ConfirmCommand => GetCommand(() => EnsureSingle(OnConfirm));

        public ICommand OkCommand => GetCommand(() => EnsureSingle(OnOkClick));

        public ICommand UpdateCommand => GetCommand(() => EnsureSingle(OnUpdate));

        public string EmailAddress { get => GetProperty<string>(); set => SetProperty(nameof(EmailAddress), value); }
        public string PhoneNumber { get => GetProperty<string>(); set => SetProperty(nameof(PhoneNumber), value); }

        public bool IsConfirmEmailVisible { get => GetProperty<bool>(); set => SetProperty(nameof(IsConfirmEmailVisible), value); }
        public bool IsCredentialsTransitionVisible { get => GetProperty<bool>(); set => SetProperty(nameof(IsCredentialsTransitionVisible), value); }
        public bool IsOkButtonVisible { get => GetProperty<bool>(); set => SetProperty(nameof(IsOkButtonVisible), value); }

        public LoginMessagesViewModel(bool isUserNameEmail)
        {
            // Shown whenever the email is not yet confirmed, whatever the transition flag is.
            IsConfirmEmailVisible = !App.Instance.UserInformationMobile.EmailConfirmed;
            IsCredentialsTransitionVisible = !isUserNameEmail;
            EmailAddress = App.Instance.UserInformationMobile.Email;
            PhoneNumber = PhoneNumberConverter.PhoneNumberWithOutSpace(App.Instance.UserInformationMobile.PhoneNumber);
            // Ok appears only for a user-id login whose email is already confirmed. For example,
            // isUserNameEmail false with EmailConfirmed false shows the transition but offers the
            // confirm path instead of Ok.
            IsOkButtonVisible = IsCredentialsTransitionVisible && !IsConfirmEmailVisible;
            if (IsConfirmEmailVisible)
                Analytics.SendEvent("ConfirmEmail", "Email Confirmation Page Shown", "Message", "Email Confirmation Page Shown");
        }

        public async Task TransitionUserIdToEmail()
        {
            // Returns at once when the user name is already an email, so no analytics event or API
            // call happens in that case.
            if (!IsCredentialsTransitionVisible)
            {
                return;
            }
            Analytics.SendEvent("LoginCredentialTransition", "Login Credential Transition Page Shown", "Message", "Login Credential Transition Page Shown");
            await SecurityAPI.Instance.SetUserNameToEmail();
        }

        async Task OnConfirm()
        {
            string message;
            // The message is chosen inside this block, and the loading indicator is disposed when
            // the block ends, before the alert below is shown.
            using (UserDialogs.Instance.Loading(string.Empty))
            {
                var didSendEmail = await SecurityAPI.Instance.SendConfirmationEmail();
                if (didSendEmail)
                {
                    Analytics.SendEvent("ConfirmEmail", "Confirmation Email Sent", "Message", "Confirmation Email Sent");
                }
                else
                {
                    Analytics.SendEvent("ConfirmEmail", "Confirmation Email Send Failed", "Message", "Confirmation Email Send Failed");
                }
                message = didSendEmail ? MessageResources.ConfirmEmailMesage : MessageResources.EmailConfirmationFailureText;
            }
            await CoreViewModel.DisplayAlert(MessageResources.ConfirmEmailPendingTitle, message, ButtonResources.Ok);
            // Runs whether or not the email was sent: the menu page is reset to My Account and the
            // user is logged out.
            App.Instance.SetMenuPage(Pages.MyAccount);
            App.Instance.LogOut();
        }

        async Task OnOkClick()
        {
            Analytics.SendEvent("LoginCredentialTransition", "Ok Button Clicked", "Message", "Ok Button Clicked");
            using (UserDialogs.Instance.Loading(string.Empty))
            {
                // Only OK and NotFound get their own handling. Any other status falls through to
                // the analytics event and the failure alert.
                var result = await LoanInfoService.Instance.ProcessAfterLoginAggregationAsync();
                if (result == HttpStatusCode.OK)
                {
                    App.Instance.SetMenuPage(Pages.MyAccount);
                    return;
                }
                else if (result == HttpStatusCode.NotFound)
                {
                    await Navigation.PushAsync(new AssociateLoanMessageViewModel(), false);
                    return;
                }
                else
                    Analytics.SendEvent("Authentication", "Authentication Failed", "Message", "Getting Account Information Failed");
                // Reached only on the failure path, because both other branches return. It is
                // awaited inside the loading block.
                await CoreViewModel.DisplayAlert(ErrorResources.Failed, ErrorResources.UnableToGetInformation, ButtonResources.Ok);
            }
        }

        async Task OnUpdate()
        {
            Analytics.SendEvent("ConfirmEmail", "Update Email Button Clicked", "Message", "Update Email Button Clicked");
            // Passes true to ChangeEmailViewModel and animates the push.
            await Navigation.PushAsync(new ChangeEmailViewModel(true), true);
        }
    }
}
