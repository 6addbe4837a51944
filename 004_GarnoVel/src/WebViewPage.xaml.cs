/*
 * Code-behind for a page whose WebView Source binds to the view model's SourceUrl, with a loading
 * indicator that shows while IsNavigating is true. Navigating sets the flag, and Navigated clears
 * it and detaches both handlers, so only the first load shows the indicator.
 */
using Core;
using Core.Logging;
using Core.Models;
using Core.Views;
using GarnoVel.ViewModels;
using Xamarin.Forms;

namespace GarnoVel
{
	public partial class WebViewPage : ExtendedContentPage
	{
		bool isNavigating;

		public WebViewPage()
		{
			InitializeComponent();
			webView.Source = null;
			webView.Navigating += WebView_Navigating;
			webView.Navigated += WebView_Navigated;
			webView.SetBinding(WebView.SourceProperty, "SourceUrl");
		}

		public bool IsNavigating {
			get{
return isNavigating;}
			set{
				Logger.Trace ("Web view navigating : " + value.ToString(), "IsNavigating");
				this.isNavigating = value;
				this.loadingIndicator.IsVisible = isNavigating;
			}
		}

		protected override void OnAppearing ()
		{
			base.OnAppearing ();
		}

		void WebView_Navigating (object sender, WebNavigatingEventArgs e)
		{
			IsNavigating = true;
		}

		void WebView_Navigated (object sender, WebNavigatedEventArgs e)
		{
			IsNavigating = false;
			webView.Navigating -= WebView_Navigating;
			webView.Navigated -= WebView_Navigated;
		}
	}
}
