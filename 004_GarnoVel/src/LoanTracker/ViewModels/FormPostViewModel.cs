/*
 * Prepares a browser page that opens a payment web page by posting form data, for one of two
 * targets chosen at construction. The constructor makes the current loan the shared
 * LoanViewModel.Current and then fills Title, icon, SourceUrl and PostData for that target, so the
 * pay-now form reads that loan. The navigation hooks and the error hook send analytics labelled by
 * the same target. The error hook also replaces the current page with a web error page.
 * CheckoutRequest and FeatureConfigRequest give the names of the posted fields.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using Core;
using Core.Views;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class FormPostViewModel : BrowserBaseViewModel
    {
        /// <summary>
        /// Fixed for the view model's lifetime, and every switch below keys on it. A value other
        /// than PaymentMethods or PayNow leaves the title, URL and post data unset and sends no
        /// analytics.
        /// </summary>
        private readonly FormPostTargets _target;
        /// <summary>
        /// Wraps the loan model that was current at construction, so later changes to
        /// App.Instance.CurrentLoan do not reach it.
        /// </summary>
        private LoanViewModel _loanViewModel;

        public string PostData { get; set; }
        public string FontAwesomeIcon { get; set; }

        public FormPostViewModel(FormPostTargets target)
        {
            _target = target;
            // Must run before SetDataForTarget, which builds the pay-now form from _loanViewModel.
            // It also replaces the static LoanViewModel.Current.
            _loanViewModel = LoanViewModel.SetCurrent(App.Instance.CurrentLoan);
            SetDataForTarget();
        }

        public void SendNavigatingAnalytics()
        {
            switch (_target)
            {
                case FormPostTargets.PaymentMethods:
                    Analytics.SendEvent("FormPostWebPage", "Web Page Navigating", "Message", "HpgWeb PaymentMethods Page");
                    break;
                case FormPostTargets.PayNow:
                    Analytics.SendEvent("FormPostWebPage", "Web Page Navigating", "Message", "HpgWeb PayNow Page");
                    break;
            }
        }

        public void SendNavigatedAnalytics()
        {
            switch (_target)
            {
                case FormPostTargets.PaymentMethods:
                    Analytics.SendEvent("FormPostWebPage", "Web Page Navigated", "Message", "HpgWeb PaymentMethods Page");
                    break;
                case FormPostTargets.PayNow:
                    Analytics.SendEvent("FormPostWebPage", "Web Page Navigated", "Message", "HpgWeb PayNow Page");
                    break;
            }
        }

        /// <summary>
        /// PostData is built here once, so a pay-now post keeps one RequestGuid for this instance.
        /// Calling this again rebuilds the form with a new guid and fresh loan values.
        /// </summary>
        public void SetDataForTarget()
        {
            switch (_target)
            {
                case FormPostTargets.PaymentMethods:
                    Title = LabelResources.PaymentMethods;
                    FontAwesomeIcon = FontAwesome.Bars;
                    SourceUrl = App.Instance.UserLoanFeatures.HpgFeature.SavedCardUrl;
                    PostData = GetSaveCardPostData();
                    break;
                case FormPostTargets.PayNow:
                    Title = LabelResources.PayNow;
                    FontAwesomeIcon = FontAwesome.Angle_left;
                    SourceUrl = App.Instance.UserLoanFeatures.HpgFeature.CheckoutCardUrl;
                    PostData = GetPayNowPostData();
                    break;
            }
        }

        /// <summary>
        /// Async void, so the caller cannot await it, and an exception thrown after the first await
        /// is not passed back to the caller.
        /// </summary>
        public async void OnFormPostError()
        {
            SendWebErrorAnalytics();
           // Taken before the push, so the page removed afterwards is the page that was showing
           // the form.
           var currentPage= Navigation.CurrentPage();
            await Navigation.PushAsync(new WebErrorViewModel(), true);
            // A menu page is the root of its stack and still shown there under the modal error page: it cannot be removed.
            if (currentPage.Navigation.NavigationStack.LastOrDefault() != currentPage) Navigation.RemovePage(currentPage);
        }

        /// <summary>
        /// Appends the fixed description suffix to the post data that comes from the feature
        /// settings, with no separator inserted between them.
        /// </summary>
        string GetSaveCardPostData()
        {
            return App.Instance.UserLoanFeatures.HpgFeature.SavedCardPostData + Constants.SaveCardsPostDescription;
        }

        /// <summary>
        /// Free-text values such as name, email, phone, city and description are URL encoded so
        /// '&amp;', '=' or '+' cannot split or shift the fields the page receives.
        /// </summary>
        string GetPayNowPostData()
        {
            // Builds key=value pairs joined by '&'. Ids, amounts and flags go in unencoded.
            // Amounts arrive preformatted by LoanViewModel: for example, a balance of 0.5 is sent
            // as LoanBalance=.50.
            var data = new StringBuilder();
            data.Append("GlobalUserId=" + App.Instance.UserLoanFeatures.HpgFeature.GlobalUserId);
            data.Append("&Amount=" + _loanViewModel.Amount);
            data.Append("&AmountMax=" + _loanViewModel.AmountMax);
            data.Append("&AmountMin=" + _loanViewModel.AmountMin);
            data.Append("&CustomerId=" + App.Instance.UserLoanFeatures.HpgFeature.RepayCustomerId);
            data.Append("&CustomerName=" + WebUtility.UrlEncode(_loanViewModel.CustomerName));
            data.Append("&LoanNumber=" + _loanViewModel.LoanNumber);
            data.Append("&AccountId=" + _loanViewModel.AccountId);
            data.Append("&BranchId=" + _loanViewModel.BranchId);
            data.Append("&Description=" + WebUtility.UrlEncode(_loanViewModel.Description));
            data.Append("&BranchCity=" + WebUtility.UrlEncode(_loanViewModel.BranchCity));
            data.Append("&LoanBalance=" + _loanViewModel.LoanBalance);
            data.Append("&CustomerPhone=" + WebUtility.UrlEncode(App.Instance.UserInformationMobile.PhoneNumber));
            data.Append("&CustomerEmail=" + WebUtility.UrlEncode(App.Instance.UserInformationMobile.Email));
            data.Append("&ServiceUserId=" + App.Instance.UserLoanFeatures.HpgFeature.ServiceUserId);
            data.Append("&PaymentSource=" + App.Instance.UserLoanFeatures.HpgFeature.PaymentSource);
            // A new guid is made on every call, so each build of the form carries a distinct
            // request id.
            data.Append("&RequestGuid=" + Guid.NewGuid().ToString());
            // These two keys come from nameof, so renaming CheckoutRequest.FeatureConfiguration or
            // either flag property changes the posted key, unlike the literal keys above. A bool
            // prints as True or False, giving for example
            // FeatureConfiguration.IsStCardFeatureAvailable=True.
            data.Append($"&{nameof(CheckoutRequest.FeatureConfiguration)}.{nameof(FeatureConfigRequest.IsStCardFeatureAvailable)}={App.Instance.UserLoanFeatures.AlreBexCardFeature.IsAvailable}");
            data.Append($"&{nameof(CheckoutRequest.FeatureConfiguration)}.{nameof(FeatureConfigRequest.IsRepayCardsFeatureAvailable)}={App.Instance.UserLoanFeatures.RepayCardFeature.IsAvailable}");
            return data.ToString();
        }

        /// <summary>
        /// Uses the same target switch as the navigation events, with its own action label.
        /// </summary>
        void SendWebErrorAnalytics()
        {
            switch(_target)
            {
                case FormPostTargets.PaymentMethods:
                    Analytics.SendEvent("FormPostWebPage", "Web ErrorPage", "Message", "HpgWeb PaymentMethods Page");
                    break;
                case FormPostTargets.PayNow:
                    Analytics.SendEvent("FormPostWebPage", "Web ErrorPage", "Message", "HpgWeb PayNow Page");
                    break;
            }
        }
    }

    /// <summary>
    /// Lists the pay-now fields under the same names as the posted keys. In this file only the name
    /// of its FeatureConfiguration property is used, through nameof.
    /// </summary>
    public class CheckoutRequest
    {
        public long GlobalUserId { get; set; }
        public decimal Amount { get; set; }
        public string CustomerId { get; set; }
        public string CustomerName { get; set; }
        public decimal AmountMax { get; set; }
        public decimal AmountMin { get; set; }
        public string LoanNumber { get; set; }
        public string AccountId { get; set; }
        public string BranchId { get; set; }
        public string Description { get; set; }
        public string BranchCity { get; set; }
        public string LoanBalance { get; set; }
        public string ServiceUserId { get; set; }
        public Guid RequestGuid { get; set; }
        public string PaymentSource { get; set; }
        public string CustomerPhone { get; set; }
        public string CustomerEmail { get; set; }
        public FeatureConfigRequest FeatureConfiguration { get; set; }
    }

    /// <summary>
    /// Supplies the names of the two flags posted under the FeatureConfiguration prefix.
    /// </summary>
    public class FeatureConfigRequest
    {
        public bool IsRepayCardsFeatureAvailable { get; set; }
        public bool IsStCardFeatureAvailable { get; set; }
    }
}
