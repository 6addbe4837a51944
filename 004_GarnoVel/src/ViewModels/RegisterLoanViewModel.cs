/*
 * Collects branch id, loan number and the last four SSN digits, checks them locally, and asks the
 * API who owns the loan. On success it opens RegisterUserViewModel, prefilled with the owner's
 * name, loan number and branch id and a reference back to this view model. On failure it shows a
 * specific alert for two known error codes, or otherwise moves to the account-not-found page. Back
 * presses are intercepted and confirmed before the page is left.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using GarnoVel.Models;
using Core;
using Core.Logging;
using Acr.UserDialogs;
using GarnoVel.i18n;
using System.Linq;

namespace GarnoVel.ViewModels
{
    public class RegisterLoanViewModel : CoreViewModel
    {

        public RegisterLoanViewModel()
        {
            Title = TitleResources.CreateNewAccount;
        }

        public ICommand NextCommand
        {
            get { return GetCommand(OnRegisterUser, "NextCommand"); }
        }

        public ICommand ShowBranchHelpCommand
        {
            get { return this.GetCommand(ShowBranchHelp, "ShowBranchHelpCommand"); }
        }

        public ICommand ShowAccountHelpCommand
        {
            get { return this.GetCommand(ShowAccountNbrHelp, "ShowAccountHelpCommand"); }
        }

        async void OnRegisterUser()
        {

            #region validate user input

            // Rejects empty or blank fields and any SSN part that is not exactly four characters.
            // For example, "123" fails here while "12a4" passes this check.
            if (string.IsNullOrWhiteSpace(this.Last4SSN) || string.IsNullOrWhiteSpace(this.LoanNumber) || string.IsNullOrWhiteSpace(this.BranchId) || this.Last4SSN.Length != 4)
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.MissingEntryData, "alertOK", false);
                return;
            }

            int loanNbr;
            // The loan number must parse as an int: "00123" passes, but "12-3" or a value beyond
            // int range fails. The request carries the string itself.
            if (!int.TryParse(this.LoanNumber, out loanNbr))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidLoanNumber, "alertOK", false);
                return;
            }
            #endregion


            ApiResponse<LoanOwnerInformation> response;
            // The progress dialog closes when the call returns, before navigation or any alert.
            using (IProgressDialog progress = UserDialogs.Instance.Loading(MessageResources.Registering))
            {
                response = await SecurityAPI.Instance.DetermineLoanOwner(new GetOwnerRequest
                {
                    BranchId = this.BranchId,
                    Last4SSN = this.Last4SSN,
                    LoanNumber = this.LoanNumber
                });
            }

            if (response.Success)
            {
                Analytics.SendEvent(Constants.Category_Registration, Constants.RegistrationAccountSuccess);
                // Hands this view model on as LoanInformation, and builds Name from the response's
                // first and last names joined by a space.
                var accountProfile = new RegisterUserViewModel
                {
                    LoanInformation = this,
                    Name = $"{response.Data.FirstName} {response.Data.LastName}",
                    LoanNumber = response.Data.LoanNumber,
                    BranchId = this.BranchId
                };

                await Navigation.PushAsync(accountProfile);
            }
            else
            {
                // Null-conditional access keeps a missing response or error list from throwing. A
                // null error falls through to the last branch and opens the account-not-found
                // page.
                var error = response?.Errors?.FirstOrDefault();
                if ("LOAN_ALREADY_CLAIMED".Equals(error))
                {
                    await DisplayAlert(ErrorResources.Error, ErrorResources.LoanAlreadyRegistered, "alertOK", false);
                    Analytics.SendEvent(Constants.Category_Registration, Constants.RegistrationAccountFailed, ErrorResources.LoanAlreadyRegistered);
                }
                else if ("INVALID_BRANCH_ID".Equals(error))
                {
                    await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidBranchId, "alertOK", false);
                    Analytics.SendEvent(Constants.Category_Registration, Constants.RegistrationAccountFailed, ErrorResources.InvalidBranchId);
                }
                else
                {
                    Analytics.SendEvent(Constants.Category_Registration, Constants.RegistrationAccountFailed);
                    await Navigation.PushAsync<AccountNotFoundViewModel>();
                }

            }

        }

        /// <summary>
        /// Returning true marks the back press as handled, so the page stays until ConfirmBack pops
        /// it.
        /// </summary>
        public override bool HandleBackPressed(Page page)
        {
            ConfirmBack();
            return true;
        }

        private async void ShowBranchHelp()
        {
            await Navigation.PushModalAsync<HelpBranchNumberViewModel>();
        }

        private async void ShowAccountNbrHelp()
        {
            await Navigation.PushModalAsync<HelpAccountNumberViewModel>();
        }

        /// <summary>
        /// Pops the page only on a yes answer; a no leaves the entered data in place.
        /// </summary>
        private async void ConfirmBack()
        {
            // FORMAT: [Yes], [No]
            bool cancel = await DisplayYesNoQuestion(TitleResources.CancelQuestion, MessageResources.CancelYourChanges, answerYes: ButtonResources.Yes, answerNo: ButtonResources.No);

            if (cancel)
            {
                await Navigation.PopAsync(animated: true);
            }
        }

        public string BranchId
        {
            get { return GetProperty<String>(); }
            set { SetProperty(value); }
        }


        public string LoanNumber
        {
            get { return GetProperty<string>(); }
            set { SetProperty(value); }
        }

        public string Last4SSN
        {
            get { return GetProperty<string>(); }
            set { SetProperty(value); }
        }


        public string FirstName { get; set; }
        public string LastName { get; set; }
    }
}
