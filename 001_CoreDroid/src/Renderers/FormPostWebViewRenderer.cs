using System.Linq;
using System.Text;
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

[assembly: ExportRenderer(typeof(FormPostWebView), typeof(FormPostWebViewRenderer))]
namespace Core.Droid.Renderers
{
    public class FormPostWebViewRenderer : WebViewRenderer
    {
        private const string javascriptFunction = "function invokeCSharpAction(data){jsBridge.invokeAction(data);}";
        private Context _context;

        public FormPostWebViewRenderer(Context context) : base(context)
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
                ((FormPostWebView)e.OldElement).Cleanup();
            }

            if (e.NewElement != null)
            {
                Control.SetWebViewClient(new SELRINIAFormsWebViewClient(this, javascript: "javascript: " + javascriptFunction));
                Control.AddJavascriptInterface(new JSBridge(this), "jsBridge");

                if (e.NewElement is FormPostWebView helper && ((UrlWebViewSource)helper.GetValue(Xamarin.Forms.WebView.SourceProperty)) is var s && s?.Url != null)
                {
                    string url = s.Url;
                    var postData = Encoding.UTF8.GetBytes(helper.PostData);
                    Control.PostUrl(url, postData);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ((FormPostWebView)Element).Cleanup();
            }
            base.Dispose(disposing);
        }

        internal class SELRINIAFormsWebViewClient : Xamarin.Forms.Platform.Android.FormsWebViewClient
        {
            FormPostWebViewRenderer _renderer;
            string _javascript;

            public SELRINIAFormsWebViewClient(FormPostWebViewRenderer renderer, string javascript) : base(renderer)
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
                Crashes.TrackError(new Exception($"FormPostWebView ReceivedError Error Code:{error.ErrorCode} Description:{error.Description}"), new System.Collections.Generic.Dictionary<string, string>
                { { "Time Received", System.DateTime.Now.ToString("M/d/yyyy h:mm:ss tt") } });

                if (request.IsForMainFrame)
                    ((FormPostWebView)_renderer.Element)?.DoSendWebError();
            }

            public override void OnPageFinished(Android.Webkit.WebView view, string url)
            {
                base.OnPageFinished(view, url);
                view.EvaluateJavascript(_javascript, null);
            }

            public override void OnLoadResource(Android.Webkit.WebView view, string url)
            {
                base.OnLoadResource(view, url);
            }
        }

        internal class JSBridge : Java.Lang.Object
        {
            readonly System.WeakReference<FormPostWebViewRenderer> _formPostWebViewRenderer;

            public JSBridge(FormPostWebViewRenderer formPostRenderer)
            {
                _formPostWebViewRenderer = new System.WeakReference<FormPostWebViewRenderer>(formPostRenderer);
            }

            [JavascriptInterface]
            [Export("invokeAction")]
            public void InvokeAction(string data)
            {
                if (_formPostWebViewRenderer != null && _formPostWebViewRenderer.TryGetTarget(out FormPostWebViewRenderer selriniaHybridMobileWebViewRenderer))
                {
                    ((FormPostWebView)selriniaHybridMobileWebViewRenderer.Element).InvokeAction(data);
                }
            }


        }
    }
}
