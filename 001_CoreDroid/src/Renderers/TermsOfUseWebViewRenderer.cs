using Android.Content;
using Android.Net.Http;
using Android.Webkit;
using Core.Droid.Renderers;
using Core.Views;
using Java.Interop;
using Java.Lang;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(TermsOfUseWebView), typeof(TermsOfUseWebViewRenderer))]
namespace Core.Droid.Renderers
{
    public class TermsOfUseWebViewRenderer : WebViewRenderer
    {
        private const string JavascriptFunction = "function invokeCSharpAction(data){jsBridge.invokeAction(data);}";
        private readonly Context _context;

        public TermsOfUseWebViewRenderer(Context context) : base(context)
        {
#if DEBUG
            Android.Webkit.WebView.SetWebContentsDebuggingEnabled(true);
#endif
            _context = context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            if (e.OldElement != null)
            {
                Control.RemoveJavascriptInterface("jsBridge");
                ((TermsOfUseWebView)e.OldElement).Cleanup();
            }

            if (e.NewElement != null)
            {
                Control.SetWebViewClient(new JavascriptWebViewClient(this, javascript: "javascript: " + JavascriptFunction));
                Control.AddJavascriptInterface(new JSBridge(this), "jsBridge");
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ((TermsOfUseWebView)Element).Cleanup();
            }
            base.Dispose(disposing);
        }
    }

    internal class JSBridge : Java.Lang.Object
    {
        private readonly System.WeakReference<TermsOfUseWebViewRenderer> _touWebViewRendererRef;

        public JSBridge(TermsOfUseWebViewRenderer jsWebViewRenderer)
        {
            _touWebViewRendererRef = new System.WeakReference<TermsOfUseWebViewRenderer>(jsWebViewRenderer);
        }

        [JavascriptInterface]
        [Export("invokeAction")]
        public void InvokeAction(string data)
        {
            if (_touWebViewRendererRef != null && _touWebViewRendererRef.TryGetTarget(out TermsOfUseWebViewRenderer jsWebViewRenderer))
            {
                ((TermsOfUseWebView)jsWebViewRenderer.Element).InvokeAction();
            }
        }
    }
}
