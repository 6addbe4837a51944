/*
 * Shows an e-loan signing page in a web view whose address is bound to the binding context's
 * ELoanSignUrl, and passes web view events on to the view model. When the first navigation
 * completes, it injects timed scripts that hide configured page elements, sends analytics, then
 * stops listening for navigation events. Error and signed events run the navigated handler
 * directly before notifying the view model.
 */
using Microsoft.AppCenter.Analytics;
using Xamarin.Essentials;
using System;
using System.Threading.Tasks;
using System.Linq;
using Core.Views;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

namespace GarnoVel.LoanTracker.Views
{
	public partial class ELoanSignPage : ExtendedContentPage
	{
		public ELoanSignPage ()
		{
            InitializeComponent();
            // Starts empty; the binding below supplies the address from the binding context.
            eLoanSignWebView.Source = null;

            eLoanSignWebView.ELoanSignNavigating += WebView_Navigating;
            eLoanSignWebView.ELoanSignNavigated += WebView_Navigated;
            eLoanSignWebView.OnWebError += WebView_Error;
            eLoanSignWebView.OnELoanSigned += WebView_ELoanSigned;
            eLoanSignWebView.SetBinding(Xamarin.Forms.WebView.SourceProperty, nameof(ELoanSignViewModel.ELoanSignUrl));
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Resize makes the Android window shrink when the keyboard opens, keeping page inputs
            // visible.
            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);
        }
        private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
	        ((ELoanSignViewModel)BindingContext)?.SendNavigatingAnalytics();
        }

        private async void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
			if(Device.RuntimePlatform == Device.iOS)
			{
				await Task.Delay(1000);
			}

			//Try to hide the "I Agree" button every 500 milliseconds.
			var signIdsToHide = App.Instance.AppFeatures.ELoansFeature.DocuSignSigningIdsToHide;

			var attemptNoOfSeconds = App.Instance.AppFeatures.ELoansFeature.AttemptNoOfSecondsToHide;

            if (signIdsToHide != null && signIdsToHide.Any() && attemptNoOfSeconds > 0)
			{
				foreach (var signIdToHide in signIdsToHide)
				{
					var hideJavascript = "setTimeout(function(){ document.getElementById('{signId}').style.display = 'none'; }, milliSecondsValue);";

					hideJavascript = hideJavascript.Replace("{signId}", signIdToHide);

					// One script is queued per 500 ms step. For example, attemptNoOfSeconds = 2
					// gives delays of 500, 1000, 1500 and 2000 ms, so four Eval calls for each id.
					for (var i = 500; i <= attemptNoOfSeconds * 1000; i = i + 500)
					{
						eLoanSignWebView.Eval(hideJavascript.Replace("milliSecondsValue", i.ToString()));
					}
				}
			}

			((ELoanSignViewModel)BindingContext)?.SendNavigatedAnalytics();
            // After this, later page navigations no longer run either handler.
            eLoanSignWebView.ELoanSignNavigating -= WebView_Navigating;
            eLoanSignWebView.ELoanSignNavigated -= WebView_Navigated;
        }

        private void WebView_Error (object sender, EventArgs e)
        {
	        // The handler ignores its arguments, so null is fine. Because it is async void, on iOS
	        // it returns at the delay, so OnELoanSignError runs before the scripts are injected.
	        WebView_Navigated(e, null);
            ((ELoanSignViewModel)BindingContext)?.OnELoanSignError();
        }

        private void WebView_ELoanSigned(object sender, EventArgs e)
        {
            WebView_Navigated(e, null);
            eLoanSignWebView.IsVisible = false;
            ((ELoanSignViewModel)BindingContext)?.OnELoanSigned();
        }
    }
}
