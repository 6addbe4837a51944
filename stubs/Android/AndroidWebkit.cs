// Stand-in for Android.Webkit and Android.Net.Http: a web view without a script engine that loads its pages over HTTP.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using AngleSharp;
using AngleSharp.Html.Dom;

namespace Android.Webkit
{
    /// <summary>
    /// Loads pages (GET, POST, given HTML) and tells its client as Android does: OnPageStarted, ShouldOverrideUrlLoading for
    /// a redirect, OnReceivedError when the connection fails, OnPageFinished after each load. It runs no script, except the
    /// bridge calls that the pages make: after OnPageFinished, each <c>name("text")</c> in the page's script blocks, where name
    /// is interface.method of an added object or a function that EvaluateJavascript defined as a call of one, reaches that
    /// method on a background thread, as Android's bridge thread does.
    /// </summary>
    public class WebView : Android.Views.ViewGroup
    {
        static readonly HttpClient http = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false });
        static readonly IBrowsingContext browsing = BrowsingContext.New(Configuration.Default);
        static readonly Regex call = new Regex(@"([A-Za-z_$][\w$]*(?:\.[A-Za-z_$][\w$]*)?)\(\s*(?:""((?:[^""\\]|\\.)*)""|'((?:[^'\\]|\\.)*)')\s*\)");
        static readonly Regex function = new Regex(@"function\s+([\w$]+)\s*\(\s*([\w$]+)\s*\)\s*\{\s*([\w$]+\.[\w$]+)\s*\(\s*\2\s*\)\s*;?\s*\}");

        WebViewClient client = new WebViewClient();
        readonly Dictionary<string, Java.Lang.Object> interfaces = new Dictionary<string, Java.Lang.Object>();
        readonly Dictionary<string, string> functions = new Dictionary<string, string>();
        int navigation;

        public WebView(Context context) : base(context) { }
        public static void SetWebContentsDebuggingEnabled(bool enabled) { }

        public WebSettings Settings { get; } = new WebSettings();
        public string Url { get; private set; }
        /// <summary>The page shown, or null; Error is set instead when it failed to load.</summary>
        public IHtmlDocument Document { get; private set; }
        public WebResourceError Error { get; private set; }

        public void SetWebViewClient(WebViewClient client) => this.client = client ?? new WebViewClient();
        public void AddJavascriptInterface(Java.Lang.Object obj, string name) => interfaces[name] = obj;
        public void RemoveJavascriptInterface(string name) => interfaces.Remove(name);
        public void StopLoading() => navigation++;

        public void LoadUrl(string url)
        {
            if (url.StartsWith("javascript:")) EvaluateJavascript(url.Substring("javascript:".Length), null);
            else Load(new HttpRequestMessage(HttpMethod.Get, url));
        }

        public void PostUrl(string url, byte[] postData) =>
            Load(new HttpRequestMessage(HttpMethod.Post, url) { Content = new ByteArrayContent(postData) { Headers = { ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded") } } });

        /// <summary>
        /// The encoding is ignored and data is always parsed as HTML text. On Android, "base64"
        /// makes the WebView decode the data first.
        /// </summary>
        public void LoadData(string data, string mimeType, string encoding)
        {
            var n = ++navigation;
            var url = $"data:{mimeType},";
            DeviceScreen.Post(() =>
            {
                if (n != navigation) return;
                client.OnPageStarted(this, url, null);
                if (n == navigation) Show(n, url, data);
            });
        }

        /// <summary>Defines the functions of the form <c>function f(x){interface.method(x);}</c>; runs nothing else.</summary>
        public void EvaluateJavascript(string script, IValueCallback resultCallback)
        {
            foreach (Match m in function.Matches(script)) functions[m.Groups[1].Value] = m.Groups[3].Value;
        }

        /// <summary>Sends a form of the page shown, as a tap on its submit button does.</summary>
        public void Submit(IHtmlFormElement form, IHtmlElement submitter)
        {
            var submission = form.GetSubmission(submitter);
            var request = new HttpRequestMessage(new HttpMethod(submission.Method.ToString().ToUpperInvariant()), submission.Target.Href);
            if (submission.Body != null && submission.Body.Length > 0)
            {
                request.Content = new StreamContent(submission.Body);
                if (submission.Headers.TryGetValue("Content-Type", out var type)) request.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(type);
            }
            Load(request);
        }

        protected override void Dispose(bool disposing) => StopLoading();

        void Load(HttpRequestMessage request)
        {
            var n = ++navigation;
            DeviceScreen.Post(() =>
            {
                if (n != navigation) return;
                client.OnPageStarted(this, request.RequestUri.AbsoluteUri, null);
                if (n == navigation) Fetch(n, request);
            });
        }

        void Fetch(int n, HttpRequestMessage request)
        {
            DeviceScreen.InBackground(async () =>
            {
                string html = null;
                Uri redirect = null;
                Exception failed = null;
                try
                {
                    using var response = await http.SendAsync(request);
                    if ((int)response.StatusCode / 100 == 3 && response.Headers.Location != null) redirect = new Uri(request.RequestUri, response.Headers.Location);
                    else html = await response.Content.ReadAsStringAsync();
                }
                catch (Exception e) { failed = e; }
                DeviceScreen.Post(() => Arrived(n, request, html, redirect, failed));
            });
        }

        void Arrived(int n, HttpRequestMessage request, string html, Uri redirect, Exception failed)
        {
            if (n != navigation) return;
            var url = request.RequestUri.AbsoluteUri;
            if (redirect != null)
            {
                if (client.ShouldOverrideUrlLoading(this, new WebResourceRequest(redirect.AbsoluteUri))) StopLoading();
                else Fetch(n, new HttpRequestMessage(HttpMethod.Get, redirect));
                return;
            }
            if (failed != null)
            {
                Url = url;
                Document = null;
                // Every failure, including a certificate error, is reported as ErrorConnect with
                // the exception's message, and OnReceivedSslError is never called. Android uses
                // separate codes, such as those for host lookup and timeout, and raises
                // OnReceivedSslError for certificate errors.
                Error = new WebResourceError { ErrorCode = WebViewClient.ErrorConnect, Description = (failed.InnerException ?? failed).Message };
                client.OnReceivedError(this, new WebResourceRequest(url), Error);
                client.OnPageFinished(this, url);
                return;
            }
            Show(n, url, html);
        }

        void Show(int n, string url, string html)
        {
            Url = url;
            Error = null;
            Document = (IHtmlDocument)Task.Run(() => browsing.OpenAsync(r => r.Content(html ?? "").Address(url.StartsWith("data:") ? "about:blank" : url))).Result;
            client.OnPageFinished(this, url);
            if (n == navigation) DeliverBridgeCalls();
        }

        void DeliverBridgeCalls()
        {
            var calls = new List<Action>();
            foreach (var script in Document.Scripts)
                foreach (Match m in call.Matches(script.Text))
                {
                    var name = m.Groups[1].Value;
                    if (!name.Contains('.') && !functions.TryGetValue(name, out name)) continue;
                    var dot = name.IndexOf('.');
                    if (!interfaces.TryGetValue(name.Substring(0, dot), out var target)) continue;
                    var method = target.GetType().GetMethods().FirstOrDefault(x => x.GetCustomAttribute<JavascriptInterfaceAttribute>() != null
                        && (x.GetCustomAttribute<Java.Interop.ExportAttribute>()?.Name ?? x.Name) == name.Substring(dot + 1));
                    var text = Regex.Unescape(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value);
                    if (method != null) calls.Add(() => method.Invoke(target, new object[] { text }));
                }
            if (calls.Count > 0) DeviceScreen.InBackground(() => { calls.ForEach(c => c()); return Task.CompletedTask; });
        }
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
        /// <summary>
        /// Has no effect: bridge calls are delivered even when this is false, unlike Android, which
        /// then runs no script.
        /// </summary>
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
        public const int ErrorConnect = -6;
        public virtual void OnPageStarted(WebView view, string url, Android.Graphics.Bitmap favicon) { }
        public virtual bool ShouldOverrideUrlLoading(WebView view, IWebResourceRequest request) => false;
        public virtual void OnPageFinished(WebView view, string url) { }
        public virtual void OnLoadResource(WebView view, string url) { }
        public virtual void OnReceivedSslError(WebView view, SslErrorHandler handler, Android.Net.Http.SslError error) { }
        public virtual void OnReceivedError(WebView view, IWebResourceRequest request, WebResourceError error) { }
    }

    public class SslErrorHandler : Java.Lang.Object { }

    public interface IWebResourceRequest
    {
        Android.Net.Uri Url { get; }
        bool IsForMainFrame { get; }
    }

    sealed class WebResourceRequest : Java.Lang.Object, IWebResourceRequest
    {
        public WebResourceRequest(string url) { Url = Android.Net.Uri.Parse(url); }
        public Android.Net.Uri Url { get; }
        public bool IsForMainFrame => true;
    }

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
        /// <summary>
        /// Does nothing; Android clears its cookie store.
        /// </summary>
        public void RemoveAllCookie() { }
    }
}

namespace Android.Net.Http
{
    public class SslError : Java.Lang.Object { }
}
