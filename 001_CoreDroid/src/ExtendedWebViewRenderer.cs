/*
 * Exports a WebView renderer for ExtendedWebView that, once the native control exists, turns on
 * zoom with on-screen controls, JavaScript and plugins, and lets script open windows.
 */
using Android.App;
using Android.Webkit;
using Core.Droid;
using Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(ExtendedWebView), typeof(ExtendedWebViewRenderer))]
namespace Core.Droid
{
    public class ExtendedWebViewRenderer : WebViewRenderer
    {
        public ExtendedWebViewRenderer() : base(Android.App.Application.Context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            // The base call creates Control, so the settings below must come after it.
            base.OnElementChanged(e);

            Control.Settings.SetSupportZoom(true);
            Control.Settings.DisplayZoomControls = true;
            Control.Settings.BuiltInZoomControls = true;
            Control.Settings.JavaScriptEnabled = true;
            Control.Settings.SetPluginState(WebSettings.PluginState.On);

            // Pages may load file and content URLs, but script in a file-URL page cannot read
            // other files or other origins.
            Control.Settings.AllowFileAccess = true;
            Control.Settings.AllowContentAccess = true;
            Control.Settings.AllowFileAccessFromFileURLs = false;
            Control.Settings.AllowUniversalAccessFromFileURLs = false;
            Control.Settings.JavaScriptCanOpenWindowsAutomatically = true;

            // HTTP content on HTTPS pages follows the WebView compatibility mode instead of being
            // always blocked or always allowed.
            Control.Settings.MixedContentMode = MixedContentHandling.CompatibilityMode;
        }
    }
}
