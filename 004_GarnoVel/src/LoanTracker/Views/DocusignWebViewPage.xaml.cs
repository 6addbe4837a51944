/*
 * Shows a web view whose source is bound to the view model's SourceUrl and tells that view model
 * when loading starts and finishes. After the first completed navigation it injects scripts that
 * hide configured page elements, then detaches both handlers, so later navigations get neither the
 * hiding nor the loading calls.
 */
using GarnoVel.LoanTracker.ViewModels;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Core.Views;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DocusignWebViewPage : ExtendedContentPage
    {
        public DocusignWebViewPage()
        {
            InitializeComponent();

            docusignWebView.Source = null;
            docusignWebView.Navigating += WebView_Navigating;
            docusignWebView.Navigated += WebView_Navigated;
            docusignWebView.SetBinding(WebView.SourceProperty, "SourceUrl");
        }

        private void WebView_Navigating(object sender, WebNavigatingEventArgs e)
        {
            ((DocusignWebViewViewModel)BindingContext)?.PageLoading();
        }

        private async void WebView_Navigated(object sender, WebNavigatedEventArgs e)
        {
            if (((Device.RuntimePlatform == "iOS")))
            {
                await Task.Delay(1000);
            }
            var viewIdsToHide = App.Instance.AppFeatures.ELoansFeature.DocuSignViewIdsToHide;
            var timeoutInSeconds = App.Instance.AppFeatures.ELoansFeature.AttemptNoOfSecondsToHide;
            // With no ids or a non-positive timeout nothing is injected, but PageLoadComplete is
            // still called.
            if (viewIdsToHide != null && viewIdsToHide.Any() && timeoutInSeconds > 0)
            {
                foreach (var viewId in viewIdsToHide)
                {
                    string hideTemplate = "setTimeout(function(){ document.getElementById('viewId').style.display = 'none'; }, milliSecondsValue);".Replace("viewId", viewId);
                    // The same hide is scheduled every 500 ms up to the timeout. For example, 3
                    // seconds gives six timers per id, at 500 through 3000 ms.
                    for (int i = 500; i <= (timeoutInSeconds * 1000); i += 500)
                    {
                        docusignWebView.Eval(hideTemplate.Replace("milliSecondsValue", i.ToString()));
                    }
                }
            }

            ((DocusignWebViewViewModel)BindingContext)?.PageLoadComplete();
            docusignWebView.Navigating -= WebView_Navigating;
            docusignWebView.Navigated -= WebView_Navigated;
        }
    }
}
