/*
 * Drives the signing page: it loads a signing URL for the held offer, tracks the embedded web
 * page's navigation with a shared spinner, and after signing polls the disbursement status to
 * choose the next page. The spinner is created hidden, shown when the web page starts navigating,
 * and hidden when navigation finishes, on error, or when the post-signing flow ends. The
 * _isPollingOn flag is set only while the status request runs, so a navigation finishing during
 * that request does not hide the spinner early. Each outcome page replaces this one in the
 * navigation stack.
 */
using Acr.UserDialogs;
using Core;
using Core.Views;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class ELoanSignViewModel : CoreViewModel
    {
        int _accountId;
        string _branchId;
        string _offerCode;
        /// <summary>
        /// Created hidden and reused across the navigation callbacks, unlike the per-call loading
        /// dialogs used elsewhere in the class.
        /// </summary>
        IProgressDialog _spinner;
        private bool _isPollingOn;


        public string ELoanSignUrl
        {
            get { return GetProp<string>(); }
            set { SetProp(value); }
        }

        public string FontAwesomeIcon
        {
            get { return Device.RuntimePlatform == Device.iOS ? FontAwesome.Angle_left : FontAwesome.Arrow_left; }
        }

        public ICommand BackCommand
        {
            get { return GetCommand(() => { EnsureSingle(OnBack); }, "BackCommand"); }
        }

        public ICommand GetELoanSignUrlCommand { get; protected set; }

        public ELoanSignViewModel()
        {
            _spinner = UserDialogs.Instance.Loading(show: false);
            var eLoanOffer = App.Instance.ELoanOffer;
            if (eLoanOffer != null)
            {
                Title = TitleResources.ELoanSign;
                _accountId = eLoanOffer.TargetedAccountId;
                _branchId = eLoanOffer?.TargetedBranchId;
                _offerCode = eLoanOffer.OfferCode;
            }
            // Created whether or not an offer exists; with no offer the request goes out with
            // default account and branch ids. A failed request sets ELoanSignUrl to null after the
            // error alert.
            GetELoanSignUrlCommand = new AsyncCommand(async () =>
            {
                using (UserDialogs.Instance.Loading()) { ELoanSignUrl = await GetELoanSignUrl(); }
            });
        }

        public override bool HandleBackPressed(Xamarin.Forms.Page page)
        {
            return base.HandleBackPressed(page);
        }

        async Task OnBack()
        {
            await Navigation.PopAsync(true);
        }

        public void SendNavigatingAnalytics()
        {
            _spinner.Show();
            Analytics.SendEvent("ELoanSign", "Web Page Navigating", "Message", "ELoanSign Landing Page");
        }

        public void SendNavigatedAnalytics()
        {
            if (!_isPollingOn) { _spinner.Hide(); }
            Analytics.SendEvent("ELoanSign", "Web Page Navigated", "Message", "ELoanSign Landing Page");
        }

        public async void OnELoanSignError()
        {
            _spinner.Hide();
            Analytics.SendEvent("ELoanSign", "Web ErrorPage", "Message", "ELoanSign Landing Page");
            // The error page replaces the signing page, so back from it does not return to the
            // failed web view.
            var currentPage = Navigation.CurrentPage();
            await Navigation.PushAsync<WebErrorViewModel>(new WebErrorViewModel());
            Navigation.RemovePage(currentPage);
        }

        public async void OnELoanSigned()
        {
            try
            {
                _isPollingOn = false;
                using (UserDialogs.Instance.Loading())
                {
                    _isPollingOn = true;
                    // A failed status request alerts and yields null, which falls through to the
                    // generic branch below.
                    var status = await GetDisbursementStatus();
                    _isPollingOn = false;
                    // "funded" refreshes the held offer from the API before the thank-you page
                    // reads it; a failed refresh stores null there.
                    if (status == "funded")
                    {
                        App.Instance.ELoanOffer = await GetOfferStatus();
                        var currentPage = Navigation.CurrentPage();
                        await Navigation.PushAsync<ELoanThankYouViewModel>(new ELoanThankYouViewModel());
                        Navigation.RemovePage(currentPage);
                    }
                    else if(status == "funding-failed-1st" || status == "funding-failed-2nd")
                    {
                        // Both failure statuses are saved to the property store before the
                        // disbursement error page is pushed.
                        App.Instance.PropertyStore.Save(Constants.PropertyStore.ELoanDisbursementStatus, status);
                        var currentPage = Navigation.CurrentPage();
                        await Navigation.PushAsync<ELoanDisbursementErrorViewModel>(new ELoanDisbursementErrorViewModel());
                        Navigation.RemovePage(currentPage);
                    }
                    else
                    {
                        // Any other status, including null, ends in a generic alert and a cleared
                        // stack rooted at the account page.
                        await DisplayAlert(string.Empty, ErrorResources.SomethingWentWrongText, ButtonResources.Ok);
                        await Navigation.ClearAndReplaceAsync<MyAccountViewModel>(new MyAccountViewModel());
                    }
                }
            }
            finally
            {
                // Runs even when a call throws, so the flag and the shared spinner are reset on
                // every exit path.
                _isPollingOn = false;
                _spinner.Hide();
            }
        }

        async Task<string> GetELoanSignUrl()
        {
            var response = await new ELoanApi().GetELoanDocuSignUrl(_accountId, _branchId);
            if (response.Success)
            {
                return response.Data;
            }

            await DisplayAlert(ErrorResources.Error, ErrorResources.ApiFailed, "alertOK", false);
            return null;
        }

        async Task<string> GetDisbursementStatus()
        {
            var response = await new ELoanApi().GetDisbursementStatus(_offerCode);
            if (response.Success)
            {
                return response.Data;
            }
            await DisplayAlert(ErrorResources.Error, ErrorResources.ApiFailed, "alertOK", false);
            return null;
        }

        async Task<ELoanOfferModel> GetOfferStatus()
        {
            var response = await new ELoanApi().GetOfferStatus(_offerCode);
            if (response.Success)
            {
                return response.Data;
            }
            await DisplayAlert(ErrorResources.Error, ErrorResources.ApiFailed, "alertOK", false);
            return null;    
        }
    }

}
