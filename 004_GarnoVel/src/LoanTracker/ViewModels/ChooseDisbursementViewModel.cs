/*
 * Drives the web view where the user picks how an e-loan offer is paid out. SetHpgUrl builds the
 * page address. The view brackets each load with PageLoading and PageLoadComplete and forwards
 * each message from the page to BrowserMessage. That method ignores known progress events and
 * parses the rest as JSON. On an exit event it stores the chosen method and moves to the thank-you
 * or signing page; empty, unparsable or incomplete messages replace the web view with an error
 * page.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Core;
using Core.Views;
using Newtonsoft.Json;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using Xamarin.Essentials;
using Xamarin.Forms;
using static GarnoVel.LoanTracker.Constants;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class ChooseDisbursementViewModel : CoreViewModel
    {
        /// <summary>
        /// Created once in the constructor and reused for every page load.
        /// </summary>
        private IProgressDialog _spinner;

        public bool ShowBackButton
        {
            get
            {
                return true;
            }
        }

        public ICommand BackCommand
        {
            get
            {
                return GetCommand(() =>
                {
                    EnsureSingle(OnBack);
                });
            }
        }

        public string HpgUrl
        {
            get
            {
                return GetProp<string>();
            }
            set
            {
                SetProp(value);
            }
        }

        /// <summary>
        /// Chooses the back-arrow glyph by platform: the angle on iOS, the arrow everywhere else.
        /// </summary>
        public string FontAwesomeIcon
        {
            get
            {
                if (Device.RuntimePlatform == Device.iOS)
                {
                    return FontAwesome.Angle_left;
                }
                else
                {
                    return FontAwesome.Arrow_left;
                }
            }
        }

        public ChooseDisbursementViewModel()
        {
            Title = TitleResources.Disbursement;
            _spinner = UserDialogs.Instance.Loading();
        }

        public override bool HandleBackPressed(Page page)
        {
            return base.HandleBackPressed(page);
        }

        async Task OnBack()
        {
            await Navigation.PopAsync(true);
        }

        /// <summary>
        /// Leaves HpgUrl unchanged when there is no offer, no HPG feature or an empty disbursement
        /// URL. Otherwise it appends the parameter template with every "{userId}" and "{offerCode}"
        /// filled in. For example, user 42 and offer "X1" turn "{userId}" into "42" and
        /// "{offerCode}" into "X1".
        /// </summary>
        public void SetHpgUrl()
        {
            var eLoanOffer = App.Instance.ELoanOffer;

            if (eLoanOffer != null && App.Instance.UserLoanFeatures.HpgFeature != null && !string.IsNullOrEmpty(App.Instance.UserLoanFeatures.HpgFeature.DisbursementUrl))
            {
                HpgUrl = App.Instance.UserLoanFeatures.HpgFeature.DisbursementUrl + EloanDisbursementParameters.Replace("{userId}", App.Instance.UserInformationMobile.UserId.ToString()).Replace("{offerCode}", eLoanOffer.OfferCode);
            }
        }

        public void PageLoading()
        {
            _spinner.Show();
        }

        public void PageLoadComplete()
        {
            _spinner.Hide();
        }

        public void BrowserMessage(string eventType)
        {
            // Empty input and the literal text "undefined" both count as an unreadable message.
            if (string.IsNullOrEmpty(eventType) || eventType == "undefined")
            {
                ShowDisbursementWebViewError();
                return;
            }

            // The lowercase copy is used only to match the fixed event names; the JSON parse below
            // uses the original string.
            string _eventType = eventType.ToLower();

            // These progress events need no action, so they return before any parsing.
            if (_eventType == "hpgpageloadsuccessful" || _eventType == "hpgpageredirectinit" || _eventType == "payment_success")
            {
                return;
            }

            DisbursementBrowserMessage _disbursementBrowserMessage;

            // Any parse exception is logged with the raw string and then handled like an empty
            // message. JSON that parses to an object without an event type also ends in the error
            // page.
            try
            {
                _disbursementBrowserMessage = JsonConvert.DeserializeObject<DisbursementBrowserMessage>(eventType);
            }
            catch (Exception)
            {
                Analytics.SendEvent("DisbursementWebView", "HPG Browser Message Json String Parsing Error", "Message", eventType);
                _disbursementBrowserMessage = null;
            }

            if (_disbursementBrowserMessage == null || _disbursementBrowserMessage.EventType == null)
            {
                ShowDisbursementWebViewError();
                return;
            }

            // Only the exit event acts; every other event type is ignored without an error.
            if (_disbursementBrowserMessage.EventType.ToLower() == "hpgexit")
            {
                if (string.IsNullOrEmpty(_disbursementBrowserMessage.Fm) || _disbursementBrowserMessage.Fm == "unknown")
                {
                    ShowDisbursementWebViewError();
                    return;
                }

                // The chosen method is saved in lowercase before navigating, so the next page can
                // already read it.
                App.Instance.PropertyStore.Save(PropertyStore.ELoanDisbursementStatus, _disbursementBrowserMessage.Fm.ToLower());

                // "Branch" in any letter case leads to the thank-you page; every other method
                // leads to signing.
                if (_disbursementBrowserMessage.Fm.ToLower() == "branch")
                {
                    // The push is queued on the main thread, so BrowserMessage returns before the
                    // navigation runs.
                    MainThread.BeginInvokeOnMainThread(async () => {
                        await Navigation.PushAsync<ELoanThankYouViewModel>();
                    });
                }
                else
                {
                    MainThread.BeginInvokeOnMainThread(async () => {
                        await Navigation.PushAsync<ELoanSignViewModel>();
                    });
                }
            }
        }

        public void ShowDisbursementWebViewError()
        {
            // The current page is captured before the push and removed after it, so the error page
            // replaces the web view and back skips it.
            MainThread.BeginInvokeOnMainThread(async () => {
                SendWebErrorAnalytics();
                var currentPage = Navigation.CurrentPage();
                await Navigation.PushAsync<WebErrorViewModel>(new WebErrorViewModel());
                Navigation.RemovePage(currentPage);
            });
        }

        async Task OnPreviousClicked()
        {
            await Navigation.PushAsync<ShowDisbursementTextViewModel>();
        }

        private void SendWebErrorAnalytics()
        {
            Analytics.SendEvent("DisbursementWebView", "Web ErrorPage", "Message", "HPG Disbursement Web View");
        }
    }
}
