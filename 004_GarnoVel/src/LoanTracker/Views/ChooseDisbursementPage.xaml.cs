/*
 * Hosts a disbursement web view and passes its loading, error and browser-message events to the
 * ChooseDisbursementViewModel in BindingContext, which supplies the page URL through HpgUrl.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

using GarnoVel.LoanTracker.ViewModels;
using Core.Views;
using static Core.CommonStyles;

namespace GarnoVel.LoanTracker.Views {
    public partial class ChooseDisbursementPage : ExtendedContentPage {
        public ChooseDisbursementPage() {
            InitializeComponent();
            disbursementWebView.OnDisbursementNavigating += WebView_Navigating;
            disbursementWebView.OnDisbursementNavigated += WebView_Navigated;
            disbursementWebView.OnDisbursementError += DisbursementWebView_Error;
            // Browser messages arrive as a string event type and go straight to the view model's
            // BrowserMessage.
            disbursementWebView.RegisterAction(data => WebView_BrowserMessage(data));
        }

        protected override void OnAppearing() {
            ((ChooseDisbursementViewModel)BindingContext)?.SetHpgUrl();
            // Bound after SetHpgUrl runs, so the web view's source picks up whatever URL that call
            // leaves in HpgUrl.
            disbursementWebView.SetBinding(Xamarin.Forms.WebView.SourceProperty, new Binding("HpgUrl"));
            base.OnAppearing();
            // Makes the Android window resize when the soft keyboard opens, so the keyboard does
            // not cover fields in the web page.
            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
        }

        void DisbursementWebView_Error(object sender, EventArgs e) {
            // Runs the navigated handler first, so PageLoadComplete is called before
            // ShowDisbursementWebViewError.
            WebView_Navigated(e, null);
            ((ChooseDisbursementViewModel)BindingContext)?.ShowDisbursementWebViewError();
        }

        void WebView_Navigating(object sender, WebNavigatingEventArgs e) {
            ((ChooseDisbursementViewModel)BindingContext)?.PageLoading();
        }

        void WebView_Navigated(object sender, WebNavigatedEventArgs e) {
            ((ChooseDisbursementViewModel)BindingContext)?.PageLoadComplete();
            disbursementWebView.Navigating -= WebView_Navigating;
            disbursementWebView.Navigated -= WebView_Navigated;
        }

        void WebView_BrowserMessage(string eventType) {
            ((ChooseDisbursementViewModel)BindingContext)?.BrowserMessage(eventType);
        }
    }
}
