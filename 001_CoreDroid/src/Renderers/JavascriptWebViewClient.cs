using Xamarin.Forms.Platform.Android;

namespace Core.Droid.Renderers
{
    /// <summary>
    /// Injects the bridge script into each page once it has loaded, as the other web view clients do.
    /// </summary>
    public class JavascriptWebViewClient : FormsWebViewClient
    {
        string _javascript;

        public JavascriptWebViewClient(TermsOfUseWebViewRenderer renderer, string javascript) : base(renderer)
        {
            _javascript = javascript;
        }

        public override void OnPageFinished(Android.Webkit.WebView view, string url)
        {
            base.OnPageFinished(view, url);
            view.EvaluateJavascript(_javascript, null);
        }
    }
}
