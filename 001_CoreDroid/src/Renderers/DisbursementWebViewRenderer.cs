using System.Linq;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net.Http;
using Android.Webkit;
using Core.Droid.Renderers;
using Core.Views;
using Java.Interop;
using Java.Lang;
using Microsoft.AppCenter.Crashes;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Exception = System.Exception;

[assembly: ExportRenderer(typeof(DisbursementWebView), typeof(DisbursementWebViewRenderer))]
namespace Core.Droid.Renderers
{
    public class DisbursementWebViewRenderer : WebViewRenderer
    {
        private const string javascriptFunction = "function invokeCSharpAction(data){jsBridge.invokeAction(data);}";
        private Context _context;

        public DisbursementWebViewRenderer(Context context) : base(context)
        {
#if DEBUG
            Android.Webkit.WebView.SetWebContentsDebuggingEnabled(true);
#endif
            _context = context;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);
            Control.SetBackgroundColor(Android.Graphics.Color.Transparent);

            if (e.OldElement != null)
            {
                Control.RemoveJavascriptInterface("jsBridge");
                ((DisbursementWebView)e.OldElement).Cleanup();
            }

            if (e.NewElement != null)
            {
                Control.SetWebViewClient(new DisbursementWebViewClient(this, javascript: "javascript: " + javascriptFunction));
                Control.AddJavascriptInterface(new JSBridge(this), "jsBridge");

                if (e.NewElement is DisbursementWebView helper && ((UrlWebViewSource)helper.GetValue(Xamarin.Forms.WebView.SourceProperty)) is var s && s?.Url != null)
                {
                    string url = s.Url;
                    Control.LoadUrl(url);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ((DisbursementWebView)Element).Cleanup();
            }
            base.Dispose(disposing);
        }

        internal class DisbursementWebViewClient : Xamarin.Forms.Platform.Android.FormsWebViewClient
        {
            DisbursementWebViewRenderer _renderer;
            string _javascript;

            public DisbursementWebViewClient(DisbursementWebViewRenderer renderer, string javascript) : base(renderer)
            {
                _renderer = renderer;
                _javascript = javascript;
            }

            public override void OnReceivedSslError(Android.Webkit.WebView view, SslErrorHandler handler, SslError error)
            {
                base.OnReceivedSslError(view, handler, error);
            }

            public override void OnReceivedError(Android.Webkit.WebView view, IWebResourceRequest request, WebResourceError error)
            {
                Crashes.TrackError(new Exception($"Disbursement Web View ReceivedError Error Code:{error.ErrorCode} Description:{error.Description}"), new System.Collections.Generic.Dictionary<string, string>
                { { "Time Received", System.DateTime.Now.ToString("M/d/yyyy h:mm:ss tt") } });

                if (request.IsForMainFrame)
                    ((DisbursementWebView)_renderer.Element)?.DoSendWebError();
            }

            public override void OnPageFinished(Android.Webkit.WebView view, string url)
            {
                base.OnPageFinished(view, url);
                view.EvaluateJavascript(_javascript, null);
            }
        }

        internal class JSBridge : Java.Lang.Object
        {
            readonly System.WeakReference<DisbursementWebViewRenderer> disbursementWebViewRenderer;

            public JSBridge(DisbursementWebViewRenderer hybridRenderer)
            {
                disbursementWebViewRenderer = new System.WeakReference<DisbursementWebViewRenderer>(hybridRenderer);
            }

            [JavascriptInterface]
            [Export("invokeAction")]
            public void InvokeAction(string data)
            {
                if (disbursementWebViewRenderer != null && disbursementWebViewRenderer.TryGetTarget(out DisbursementWebViewRenderer hybridRenderer))
                {
                    ((DisbursementWebView)hybridRenderer.Element)?.InvokeAction(data);
                }
            }
        }
    }
}
