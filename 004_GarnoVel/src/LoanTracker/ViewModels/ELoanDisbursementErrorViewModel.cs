/*
 * Builds the screen shown when an e-loan disbursement fails. The stored status decides whether the
 * user may retry and which title appears. Branch details from App.Instance.ELoanOffer are
 * formatted for display, and the two commands switch the menu page to the offer or to the account.
 */
using GarnoVel.LoanTracker.Enums;
using GarnoVel.Helpers;
using GarnoVel.LoanTracker.i18n;
using System.Windows.Input;
using Core.Views;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class ELoanDisbursementErrorViewModel : Core.CoreViewModel
    {
        public bool UserCanRetry { get; set; }
        public string BranchName { get; set; }
        public string BranchAddress { get; set; }
        public string BranchCityStateZip { get; set; }
        public string BranchPhone { get; set; }

        public ICommand MyOfferCommand => GetCommand(OnMyOfferClicked, "MyOfferCommand");
        public ICommand MyAccountCommand => GetCommand(OnMyAccountClicked, "MyAccountCommand");

        public bool ShowBackButton { get { return false; } }

        public ELoanDisbursementErrorViewModel()
        {
            var loanDisbursementStatus = App.Instance.PropertyStore.GetString(Constants.PropertyStore.ELoanDisbursementStatus);
            // Only the exact status "funding-failed-1st" allows a retry; any other value,
            // including a missing one, gives the second title.
            UserCanRetry = loanDisbursementStatus == "funding-failed-1st";

            Title = UserCanRetry ? TitleResources.ELoanDisbursementError_1 : TitleResources.ELoanDisbursementError_2;

            var branchInfo = App.Instance.ELoanOffer;
            BranchName = branchInfo.BranchName + " #" + branchInfo.TargetedBranchId;
            BranchAddress = branchInfo.BranchAddress;
            BranchCityStateZip = branchInfo.BranchCity + " " + branchInfo.BranchState + " " + FormatHelper.FormatZipCode(branchInfo.BranchZipcode);
            BranchPhone = PhoneNumberConverter.PhoneNumber(branchInfo.BranchPhoneNumber);

            // Clearing the offer has to come after the branch formatting above, which reads its
            // fields.
            if (!UserCanRetry)
                App.Instance.ELoanOffer = null;
        }

        void OnMyAccountClicked()
        {
            App.Instance.SetMenuPage(Pages.MyAccount);
        }

        void OnMyOfferClicked()
        {
            App.Instance.SetMenuPage(Pages.ELoanOffer);
        }
    }
}
