/*
 * Fills the thank-you page that the signing page pushes once funding succeeds. It uses a
 * disbursement status string saved in the property store and the offer held in
 * App.Instance.ELoanOffer. The status picks the body text and whether the branch view shows. The
 * offer supplies branch and amount strings formatted the same way as on the offer page. Its
 * commands and back handling move the app to the account, documents or offer pages.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Core;
using Core.Views;
using GarnoVel.Helpers;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class ELoanThankYouViewModel : CoreViewModel
    {
        public string ELoanBranchOptionHeaderParagraph { get; set; }
        public string ELoanThankYouBody { get; set;}
        public string BranchName { get; set;  }
        public string BranchAddress { get; set;}
        public string BranchCityStateZip { get; set;}
        public string BranchPhone { get; set;}
        public string HeaderText { get; set; }
        public string BranchInfo { get; set; }
        public string LoanAmount { get; set; }
        public string PaymentAmount { get; set; }
        public string NumberOfPayments { get; set; }
        public bool ShowBranchView { get; set; }
        /// <summary>
        /// Fixed at false; with no setter, bindings cannot change it.
        /// </summary>
        public bool ShowBackButton { get { return false; } }

        public string ELoanNotTooLate { get; set; }

        public ICommand MyAccountCommand { get { return GetCommand(OnMyAccountClicked, "MyAccountCommand"); }}

        public ICommand MyDocumentsCommand { get { return GetCommand(() => EnsureSingle(OnMyDocumentsClicked), "MyDocumentsCommand"); } }

        public ICommand ReturnCommand { get { return GetCommand(OnReturnClicked, "ReturnCommand"); } }


        /// <summary>
        /// The status saved earlier decides the page layout: "branch" shows the branch view,
        /// "debit" and "alrebex" choose the body text, and anything else leaves the body
        /// null.
        /// </summary>
        public ELoanThankYouViewModel()
        {
        
            var status = App.Instance.PropertyStore.GetString(Constants.PropertyStore.ELoanDisbursementStatus);
            if(!string.IsNullOrEmpty(status))
            {
                // An empty or missing status leaves ShowBranchView false as well as the body null.
                ShowBranchView = status == "branch";
                if(status == "debit")
                {
                    ELoanThankYouBody = ResourceStrings.ELoanThankYouBody;
                }
                else if(status == "alrebex")
                {
                    ELoanThankYouBody = ResourceStrings.ELoanThankYouBodyST;
                }
            }
            Title = TitleResources.ThankYou;

            // With no held offer, every branch and amount property stays null, while the
            // status-driven properties above are still set.
            var eLoanOffer = App.Instance.ELoanOffer;
            if (eLoanOffer != null)
            {
                BranchName = $"{eLoanOffer.BranchName} #{eLoanOffer.TargetedBranchId}";
                 BranchAddress = eLoanOffer.BranchAddress;
                 BranchCityStateZip = $"{eLoanOffer.BranchCity} {eLoanOffer.BranchState} {FormatHelper.FormatZipCode(eLoanOffer.BranchZipcode)}";
                 BranchPhone = PhoneNumberConverter.PhoneNumber(eLoanOffer.BranchPhoneNumber);
                 HeaderText = LabelResources.ELoanReceiveAmountHeader.Replace("{amount}", eLoanOffer.AmountFinanced?.ToString("c"));
                 BranchInfo = LabelResources.ELoanBranchAndNumber.Replace("{branchNumber}", eLoanOffer.TargetedBranchId).Replace("{branchName}", eLoanOffer.BranchName);
                 LoanAmount = eLoanOffer.AmountFinanced?.ToString("c");
                 PaymentAmount = eLoanOffer.PaymentAmount?.ToString("c");
                 NumberOfPayments = eLoanOffer.NumberOfPayments?.ToString();
                 // Here a true IsAlreBexTextDisable picks the plain texts and false picks the ST
                 // variants, for both the branch-option paragraph and the not-too-late label.
                 ELoanBranchOptionHeaderParagraph = (eLoanOffer.IsAlreBexTextDisable) ? ResourceStrings.ELoanBranchOptionHeaderParagraph : ResourceStrings.ELoanBranchOptionHeaderParagraphST;
                 ELoanNotTooLate = (eLoanOffer.IsAlreBexTextDisable) ? LabelResources.ELoanNotTooLate : LabelResources.ELoanNotTooLateST;
            }

        }

        public override bool HandleBackPressed(Xamarin.Forms.Page page)
        {
            // Only the branch view keeps the base back behaviour; otherwise back switches the menu
            // page to the offer page and returns false without calling the base handler.
            if (ShowBranchView)
            {
                return base.HandleBackPressed(page);
            }
            App.Instance.SetMenuPage(Pages.ELoanOffer);
            return false;
        }

        /// <summary>
        /// Account and return both swap the menu page instead of pushing, while documents is pushed
        /// onto the current stack and guarded by EnsureSingle.
        /// </summary>
        private void OnMyAccountClicked()
        {
            App.Instance.SetMenuPage(Pages.MyAccount);
        }

        private async Task OnMyDocumentsClicked()
        {
            await Navigation.PushAsync<MyDocumentsViewModel>();
        }

        private void OnReturnClicked()
        {
            App.Instance.SetMenuPage(Pages.ELoanOffer);
        }
    }
}
