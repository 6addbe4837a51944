/*
 * Hosts a WebView whose Source is bound to a SourceUrl property on the binding context. It reports
 * the start and end of the first navigation to that context as PageLoading and PageLoadComplete.
 * The BindingContext must be a BrowserBaseViewModel or null, or the casts throw.
 */
using Core.CustomAttributes;
using Core.Views;
using Microsoft.AppCenter.Analytics;
using GarnoVel.LoanTracker.ViewModels;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views {
	public partial class WebBrowserPage : ExtendedContentPage {
		#region Constructors

		public WebBrowserPage() {
			InitializeComponent();
			webView.Source = null;

			// Handle events
			webView.Navigating += WebView_Navigating;
			webView.Navigated += WebView_Navigated;

			// Setup bindings
			webView.SetBinding(WebView.SourceProperty, "SourceUrl");
		}
		#endregion

		#region Events

		protected override void OnAppearing() {
			base.OnAppearing();
		}

		#endregion

		#region Web Event Handling
		private void WebView_Navigating(object sender, WebNavigatingEventArgs e) {
			((BrowserBaseViewModel)BindingContext)?.PageLoading();
		}

		private void WebView_Navigated(object sender, WebNavigatedEventArgs e) {
			((BrowserBaseViewModel)BindingContext)?.PageLoadComplete();
			// Remove event handlers once we're loaded.
			webView.Navigating -= WebView_Navigating;
			// Both handlers are detached after the first completed navigation, so later
			// navigations no longer call the view model.
			webView.Navigated -= WebView_Navigated;
		}
		#endregion

	}
}
