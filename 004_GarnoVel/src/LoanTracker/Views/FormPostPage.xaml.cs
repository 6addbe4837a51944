/*
 * Hosts a web view that posts form data to a URL, both taken from the bound view model, and passes
 * the view's loading, error and payment-result signals back to that view model. The navigation
 * handlers remove themselves after the first completed navigation, so later page loads inside the
 * view trigger no more loading or analytics calls.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Application = Xamarin.Forms.Application;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FormPostPage : Core.Views.ExtendedContentPage
    {
        public FormPostPage()
        {
            InitializeComponent();
            formPostWebView.Source = null; //Required for post data to work

            formPostWebView.FormPostNavigating += WebView_Navigating;
            formPostWebView.FormPostNavigated += WebView_Navigated;
            formPostWebView.OnWebError += WebView_Error;
            formPostWebView.SetBinding(Core.Views.FormPostWebView.SourceProperty, "SourceUrl");
            formPostWebView.SetBinding(Core.Views.FormPostWebView.PostDataProperty, "PostData");
            formPostWebView.RegisterAction(data => WebView_SetPaymentSuceeded(data));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Resize mode makes the page shrink when the Android keyboard opens, so focused form
            // fields stay visible.
            Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(
                WindowSoftInputModeAdjust.Resize);
        }

        /// <summary>
        /// A null binding context skips both calls, but a context of another type makes either cast
        /// throw.
        /// </summary>
        private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            ((ViewModels.BrowserBaseViewModel)BindingContext)?.PageLoading();
            ((ViewModels.FormPostViewModel)BindingContext)?.SendNavigatingAnalytics();
        }

        private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            ((ViewModels.BrowserBaseViewModel)BindingContext)?.PageLoadComplete();
            ((ViewModels.FormPostViewModel)BindingContext)?.SendNavigatedAnalytics();

            formPostWebView.FormPostNavigating -= WebView_Navigating;
            formPostWebView.FormPostNavigated -= WebView_Navigated;
        }

        private void WebView_Error(object sender, EventArgs e)
        {
            // Reuses the navigated handler so an error also ends the loading state and drops the
            // navigation subscriptions before the error is reported.
            WebView_Navigated(e, null);
            ((ViewModels.FormPostViewModel)BindingContext)?.OnFormPostError();
        }

        /// <summary>
        /// Only the exact string "PAYMENT_SUCCESS" counts as success; any other value, including
        /// null, reports failure.
        /// </summary>
        private void WebView_SetPaymentSuceeded(string paymentSuccess)
        {
            ((ViewModels.FormPostViewModel)BindingContext)?.SetPaymentSuccess(paymentSuccess == "PAYMENT_SUCCESS");
        }
    }
}
