/*
 * Links an existing loan to the signed-in user. OnSubmitClick validates the fields and sends a
 * LoanOwnerRequest through InsertUserLoan. On success it sets the UserWithLoan user type, runs the
 * post-login aggregation, and switches the menu to MyAccount only when that returns OK. A Conflict
 * status from the API is reported as an already registered loan, and any other failure as account
 * not found. Two help commands show modal explanations of branch and account numbers.
 */
using Acr.UserDialogs;
using Core;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using System;
using System.Net;
using System.Windows.Input;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class AssociateLoanViewModel : CoreViewModel
    {
        public string BranchId { get => GetProperty<string>(); set => SetProperty<string>(value); }

        public string LoanNumber { get => GetProperty<string>(); set => SetProperty<string>(value); }

        public string Last4Ssn { get => GetProperty<string>(); set => SetProperty<string>(value); }

        public DateTime? DateOfBirth { get => GetProperty<DateTime?>(); set => SetProperty<DateTime?>(value); }

        public AssociateLoanViewModel()
        {
        }

        public ICommand SubmitCommand => GetCommand(OnSubmitClick);

        public ICommand ShowBranchHelpCommand => GetCommand(ShowBranchHelp);

        public ICommand ShowAccountHelpCommand => GetCommand(ShowAccountNbrHelp);

        private void OnCancel()
        {
            App.Instance.IsBiometricEnabled = false;
            App.Instance.LogOut();
        }

        private async void OnSubmitClick()
        {
            // Whitespace-only entries count as missing. Last4Ssn must be exactly four characters,
            // and its length is checked only after it is known to be non-null.
            if (string.IsNullOrWhiteSpace(Last4Ssn) || string.IsNullOrWhiteSpace(LoanNumber) || string.IsNullOrWhiteSpace(BranchId) || !DateOfBirth.HasValue || Last4Ssn.Length != 4)
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.MissingEntryData);
                return;
            }

            // Non-numeric text such as "12-34", or a value outside the int range, fails here
            // before any network call.
            if (!int.TryParse(LoanNumber, out int LoanNum))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidLoanNumber);
                return;
            }

            if (!int.TryParse(BranchId, out int theBranchId))
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidBranchId);
                return;
            }

            ApiResponse response = null;

            using (UserDialogs.Instance.Loading())
            {
                // BranchId is sent as the entered string; the parsed theBranchId only rejects
                // non-numeric input. LoanNumber is sent as the parsed int.
                response = await SecurityAPI.Instance.InsertUserLoan(new LoanOwnerRequest
                {
                    BranchId = BranchId,
                    Last4Ssn = Last4Ssn,
                    LoanNumber = LoanNum,
                    DateOfBirth = DateOfBirth.Value
                });
            }

            if (response.Success)
            {
                using (UserDialogs.Instance.Loading())
                {
                    App.Instance.UserType = UserType.UserWithLoan;
                    // The user type is set before the aggregation, so it stays UserWithLoan even
                    // when the aggregation returns a non-OK status.
                    var result = await LoanInfoService.Instance.ProcessAfterLoginAggregationAsync();
                    if (result == HttpStatusCode.OK)
                    {
                        App.Instance.SetMenuPage(Pages.MyAccount);
                    }
                    else
                    {
                        await DisplayAlert(ErrorResources.Failed, ErrorResources.UnableToGetInformation, ButtonResources.Ok, true);
                    }
                }
            }
            else
            {
                // HTTP 409 Conflict from InsertUserLoan means the loan is already tied to an
                // account. Every other failure status falls through to the account-not-found
                // alert.
                if (response.APIException.StatusCode == HttpStatusCode.Conflict)
                {
                    await DisplayAlert(ErrorResources.Error, ErrorResources.LoanAlreadyRegistered);
                    return;
                }

                await DisplayAlert(ErrorResources.VerificationFailedHeader, ErrorResources.AccountNotFound);
            }
        }

        private async void ShowBranchHelp()
        {
            // No view model instance is passed; the generic type argument alone selects the help
            // page.
            await Navigation.PushModalAsync<HelpBranchNumberViewModel>(null);
        }

        private async void ShowAccountNbrHelp()
        {
            await Navigation.PushModalAsync<HelpAccountNumberViewModel>(null);
        }
    }
}
