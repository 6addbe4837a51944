// Stand-in for Android.Webkit and Android.Net.Http: a web view without a browser engine.
using System;
using Android.Content;

namespace Android.Webkit
{
    public class WebView : Android.Views.ViewGroup
    {
        public WebView(Context context) : base(context) { }
        public static void SetWebContentsDebuggingEnabled(bool enabled) { }

        public WebSettings Settings { get; } = new WebSettings();
        public void LoadData(string data, string mimeType, string encoding) { }
        public void LoadUrl(string url) { }
        public void PostUrl(string url, byte[] postData) { }
        public void SetWebViewClient(WebViewClient client) { }
        public void AddJavascriptInterface(Java.Lang.Object obj, string name) { }
        public void RemoveJavascriptInterface(string name) { }
        public void EvaluateJavascript(string script, IValueCallback resultCallback) { }
    }

    public interface IValueCallback { }

    public enum MixedContentHandling { AlwaysAllow = 0, NeverAllow = 1, CompatibilityMode = 2 }

    public class WebSettings : Java.Lang.Object
    {
        public enum PluginState { On = 0 }
        public void SetSupportZoom(bool support) { }
        public void SetPluginState(PluginState state) { }
        public bool DisplayZoomControls { get; set; }
        public bool BuiltInZoomControls { get; set; }
        public bool JavaScriptEnabled { get; set; }
        public bool DomStorageEnabled { get; set; }
        public bool AllowFileAccess { get; set; }
        public bool AllowContentAccess { get; set; }
        public bool AllowFileAccessFromFileURLs { get; set; }
        public bool AllowUniversalAccessFromFileURLs { get; set; }
        public bool JavaScriptCanOpenWindowsAutomatically { get; set; }
        public MixedContentHandling MixedContentMode { get; set; }
    }

    public class WebViewClient : Java.Lang.Object
    {
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnLoadResource(WebView view, string url) { }
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
    }

    public class SslErrorHandler : Java.Lang.Object { }

    public interface IWebResourceRequest { }

    public class WebResourceError : Java.Lang.Object
    {
        public int ErrorCode { get; set; }
        public string Description { get; set; }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class JavascriptInterfaceAttribute : Attribute { }

    public class CookieManager : Java.Lang.Object
    {
        public static CookieManager Instance { get; } = new CookieManager();
        public void RemoveAllCookie() { }
    }
}

namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object { }
}
