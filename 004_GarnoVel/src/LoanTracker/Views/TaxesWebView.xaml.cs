using Core.Views;
using GarnoVel.LoanTracker.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TaxesWebView : ExtendedContentPage
    {
        public TaxesWebView ()
        {
            InitializeComponent ();

            // We ensure we don't accidentally keep an existing web view url
            webView.Source = null;
            
            // Wait till the data binding is actually set so we can be assured to have the 
            // current view model and bubble up the loading/loaded flags
            webView.Navigating += WebView_Navigating;
            webView.Navigated += WebView_Navigated;

            // Bound after handlers attach so the first navigation from SourceUrl is reported.
            webView.SetBinding(WebView.SourceProperty, new Binding("SourceUrl"));
        }

        /// <summary>
        /// Null-conditional skips the call when no binding context is set yet; a non-TaxesViewModel
        /// context throws.
        /// </summary>
        private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            ((TaxesViewModel)BindingContext)?.PageLoading();
        }

        /// <summary>
        /// Handlers detach after the first completed navigation, so later link taps inside the page
        /// no longer raise loading flags.
        /// </summary>
        private void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            ((TaxesViewModel)BindingContext)?.PageLoadComplete();
            webView.Navigating -= WebView_Navigating;
            webView.Navigated -= WebView_Navigated;
        }
    }
}
