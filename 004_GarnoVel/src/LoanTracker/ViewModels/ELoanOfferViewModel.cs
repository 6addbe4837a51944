/*
 * Builds the e-loan offer screen from the offer held in App.Instance.ELoanOffer, copying its
 * amounts, status and branch details into display strings once, in the constructor. With no held
 * offer, every display property stays null and MarkOfferViewedCommand is never created. The stored
 * account, branch and offer ids feed the document preview and viewed-status API calls. The other
 * commands move to disbursement, the account page, branch search or an external site.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Core;
using Core.Views;
using Plugin.Media;
using GarnoVel.Helpers;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using Xamarin.Essentials;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class ELoanOfferViewModel : CoreViewModel
    {
        /// <summary>
        /// Copied from the offer in the constructor for the later preview and viewed-status calls;
        /// they keep default values when no offer is held.
        /// </summary>
        int _accountId;
        string _branchId;
        long _offerId;

        public string ELoanHeaderParagraph { get; set; }
        public bool ShowOffer { get; set; }
        public string HeaderText { get; set; }
        public string BranchInfo { get; set; }
        public string LoanAmount { get; set; }
        public string PaymentAmount { get; set; }
        public string NumberOfPayments { get; set; }
        public string OfferCode { get; set; }
        public string Status { get; set; }
        public string FundedDate { get; set; }
        public string FundedAmount { get; set; }
        public string BranchName { get; set; }
        public string BranchAddress { get; set; }
        public string BranchCityStateZip { get; set; }
        public string BranchPhone { get; set; }

        public string FontAwesomeIcon
        {
            get { return FontAwesome.Bars; }
        }

        public ICommand MarkOfferViewedCommand { get; protected set; }

        public ICommand NextCommand
        {
            get { return GetCommand(() => EnsureSingle(OnNextClicked), "NextCommand"); }
        }
        public ICommand BackCommand
        {
            get { return GetCommand(OnBack, "BackCommand"); }
        }

        public ICommand CancelCommand
        {
            get { return GetCommand(() => EnsureSingle(OnCancelClicked), "CancelCommand"); }
        }

        public ICommand OpenFindABranch
        {
            get { return GetCommand(() => EnsureSingle(OnFindABranchClicked), "OpenFindABranch"); }
        }

        public ICommand OpenPreviewDocument
        {
            get { return GetCommand(() => EnsureSingle(OnPreviewDocumentClicked), "OpenPreviewDocument"); }
        }

        public ICommand OpenMyGarnoVelWebsite
        {
            get { return GetCommand(() => EnsureSingle(OnOpenWebsiteClicked), "OpenMyGarnoVelWebsite"); }
        }

        public ELoanOfferViewModel()
        {
            var eLoanOffer = App.Instance.ELoanOffer;
            if (eLoanOffer != null)
            {
                // Each configured signed-status name is parsed into an OfferStatus value, and
                // Enum.Parse throws on a name that matches no member, which fails construction.
                // ShowOffer becomes false once the offer's status is one of these, so a signed
                // offer gets the processing title instead.
                var statuses = App.Instance.AppFeatures.ELoansFeature.SignedStatuses.Select(astat => Enum.Parse(typeof(OfferStatus), astat)).ToList();
                ShowOffer = !statuses.Contains(eLoanOffer.OfferStatusId);
                Title = ShowOffer ? TitleResources.ELoanOffer : TitleResources.ELoanProcessing;
                _accountId = eLoanOffer.TargetedAccountId;
                _branchId = eLoanOffer?.TargetedBranchId;
                _offerId = eLoanOffer.Id;
                // Currency uses the current culture's "c" format, so 1500 becomes "$1,500.00"
                // under en-US. When AmountFinanced is null, the placeholder is replaced with null,
                // which string.Replace treats as removing it.
                HeaderText = LabelResources.ELoanReceiveAmountHeader.Replace("{amount}", eLoanOffer.AmountFinanced?.ToString("c"));
                BranchInfo = LabelResources.ELoanBranchAndNumber.Replace("{branchNumber}", eLoanOffer.TargetedBranchId).Replace("{branchName}", eLoanOffer.BranchName);
                LoanAmount = eLoanOffer.AmountFinanced?.ToString("c");
                PaymentAmount = eLoanOffer.PaymentAmount?.ToString("c");
                NumberOfPayments = eLoanOffer.NumberOfPayments?.ToString();
                OfferCode = eLoanOffer.OfferCode;
                Status = eLoanOffer.OfferStatus;
                // Dates render as abbreviated month, day without a leading zero, and four-digit
                // year; null amounts, counts and dates leave the matching property null.
                FundedDate = eLoanOffer.FundedDate?.ToString("MMM d, yyyy");
                FundedAmount = eLoanOffer.AmountFunded?.ToString("c");
                BranchName = $"{eLoanOffer.BranchName} #{eLoanOffer.TargetedBranchId}";
                BranchAddress = eLoanOffer.BranchAddress;
                BranchCityStateZip = $"{eLoanOffer.BranchCity} {eLoanOffer.BranchState} {FormatHelper.FormatZipCode(eLoanOffer.BranchZipcode)}";
                BranchPhone = PhoneNumberConverter.PhoneNumber(eLoanOffer.BranchPhoneNumber);
                // A true IsAlreBexTextDisable selects the NoStCard variant of the header
                // paragraph.
                ELoanHeaderParagraph = (eLoanOffer.IsAlreBexTextDisable) ? ResourceStrings.ELoanHeaderParagraphNoStCard : ResourceStrings.ELoanHeaderParagraph;
                // The loading dialog stays up until MarkOfferViewed finishes, whatever it returns.
                MarkOfferViewedCommand = new AsyncCommand(async () =>
                {
                    using (UserDialogs.Instance.Loading()) { await MarkOfferViewed(); }
                });
            }
        }

        /// <summary>
        /// On the root page the back button opens or closes the menu and reports the press as
        /// handled instead of deferring to the base behaviour.
        /// </summary>
        public override bool HandleBackPressed(Xamarin.Forms.Page page)
        {
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }
            return base.HandleBackPressed(page);
        }

        public void OnBack()
        {
            App.Instance.ToggleMenu();
        }

        async Task OnNextClicked()
        {
            await Navigation.PushAsync<ShowDisbursementTextViewModel>();
        }

        /// <summary>
        /// The current page is captured before the push and removed afterwards, so the account page
        /// replaces the offer in the stack and back does not return here.
        /// </summary>
        async Task OnCancelClicked()
        {
            var currentPage = Navigation.CurrentPage();
            await Navigation.PushAsync<MyAccountViewModel>(new MyAccountViewModel());
            Navigation.RemovePage(currentPage);
        }

        async Task OnFindABranchClicked()
        {
            using (UserDialogs.Instance.Loading())
            {
                await Navigation.PushAsync<FindABranchViewModel>(new FindABranchViewModel());
            }
        }

        /// <summary>
        /// The loading dialog covers only the API fetch and is disposed before any popup or alert
        /// appears; on success the returned HTML is shown in a popup titled like this page.
        /// </summary>
        async Task OnPreviewDocumentClicked()
        {
            ApiResponse<string> result;
            using (UserDialogs.Instance.Loading())
            {
                result = await new ELoanApi().GetELoanPreviewDocument(_accountId, _branchId);
            }

            if (result.Success)
            {
                var htmlPopupViewModel = new HtmlPopupViewModel()
                {
                    Title = Title,
                    Html = result.Data,
                    CloseButtonText = ButtonResources.Ok
                };

                await Navigation.DisplayPopup(htmlPopupViewModel);
            }
            else
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.ApiFailed, "alertOK", false);
            }
        }

        async Task OnOpenWebsiteClicked()
        {
            await Launcher.OpenAsync(new Uri("https://www.borrower-portal.example"));
        }

        /// <summary>
        /// Only an offer still in the Sent status triggers the viewed-status call. The result is
        /// the API's own boolean on success, false after an error alert, and true without any call
        /// for every other status. It reads the current App.Instance.ELoanOffer, not values taken
        /// in the constructor.
        /// </summary>
        async Task<bool> MarkOfferViewed()
        {
           if(App.Instance.ELoanOffer.OfferStatusId == OfferStatus.Sent)
            {
              ApiResponse<Boolean> markViewed = await new ELoanApi().UpdateViewedStatus(_offerId);
              if (markViewed.Success) { return markViewed.Data; }
              await DisplayAlert(ErrorResources.Error, ErrorResources.ApiFailed, "alertOK", false);
              return false;
            }
           return true;
        }

    }
}
