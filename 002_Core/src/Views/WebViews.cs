/*
 * Provides WebView subclasses that re-raise Navigating and Navigated under their own event names,
 * with the subclass as sender. Most also hold one string callback for script calls and expose an
 * error event. ELoanSignWebView and MessageDetailWebView act on navigation themselves: the first
 * filters the signing return and load failures, and the second sizes itself to the page.
 */
using System;
using Xamarin.Forms;

namespace Core.Views
{
    /// <summary>Posts PostData to its source URL (done by the renderer); the page's script reaches the registered action through InvokeAction.</summary>
    public class FormPostWebView : WebView
    {
        public static readonly BindableProperty PostDataProperty = ExtendedContentPage.Prop<string, FormPostWebView>();

        /// <summary>
        /// Holds one callback at a time: RegisterAction replaces any earlier one and Cleanup clears
        /// it.
        /// </summary>
        Action<string> action;

        public FormPostWebView()
        {
            Navigating += (s, e) => FormPostNavigating?.Invoke(this, e);
            Navigated += (s, e) => FormPostNavigated?.Invoke(this, e);
        }

        public event EventHandler<WebNavigatingEventArgs> FormPostNavigating;
        public event EventHandler<WebNavigatedEventArgs> FormPostNavigated;
        public event EventHandler OnWebError;

        public string PostData { get => (string)GetValue(PostDataProperty); set => SetValue(PostDataProperty, value); }

        public void RegisterAction(Action<string> callback) => action = callback;

        /// <summary>
        /// With no callback registered, or after Cleanup, the data is dropped silently.
        /// </summary>
        public void InvokeAction(string data) => action?.Invoke(data);

        public void Cleanup() => action = null;

        /// <summary>
        /// Public so that code outside the view can raise OnWebError; nothing in this class calls
        /// it.
        /// </summary>
        public void DoSendWebError() => OnWebError?.Invoke(this, EventArgs.Empty);
    }

    public class DisbursementWebView : WebView
    {
        /// <summary>
        /// Same single-callback pattern as FormPostWebView, without PostData and with its own event
        /// names.
        /// </summary>
        Action<string> action;

        public DisbursementWebView()
        {
            Navigating += (s, e) => OnDisbursementNavigating?.Invoke(this, e);
            Navigated += (s, e) => OnDisbursementNavigated?.Invoke(this, e);
        }

        public event EventHandler<WebNavigatingEventArgs> OnDisbursementNavigating;
        public event EventHandler<WebNavigatedEventArgs> OnDisbursementNavigated;
        public event EventHandler OnDisbursementError;

        public void RegisterAction(Action<string> callback) => action = callback;

        public void InvokeAction(string data) => action?.Invoke(data);

        public void Cleanup() => action = null;

        public void DoSendWebError() => OnDisbursementError?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>Hosts the terms; the renderer's script bridge calls InvokeAction, which nothing here handles.</summary>
    public class TermsOfUseWebView : WebView
    {
        public void InvokeAction() { }

        public void Cleanup() { }
    }

    /// <summary>
    /// Hosts the e-signing page: a failed load raises OnWebError, and the signing service's return to
    /// a URL with event=signing_complete raises OnELoanSigned.
    /// </summary>
    public class ELoanSignWebView : WebView
    {
        public ELoanSignWebView()
        {
            Navigating += (s, e) =>
            {
                // Contains is an ordinal substring test, so the marker counts anywhere in the URL.
                // Cancelling keeps the view from loading that return page, and ELoanSignNavigating
                // is not raised for it.
                if (e.Url != null && e.Url.Contains("event=signing_complete"))
                {
                    e.Cancel = true;
                    OnELoanSigned?.Invoke(this, EventArgs.Empty);
                    return;
                }
                ELoanSignNavigating?.Invoke(this, e);
            };
            Navigated += (s, e) =>
            {
                // Only Failure counts as an error; Success, Cancel and Timeout all go to
                // ELoanSignNavigated.
                if (e.Result == WebNavigationResult.Failure)
                    OnWebError?.Invoke(this, EventArgs.Empty);
                else
                    ELoanSignNavigated?.Invoke(this, e);
            };
        }

        public event EventHandler<WebNavigatingEventArgs> ELoanSignNavigating;
        public event EventHandler<WebNavigatedEventArgs> ELoanSignNavigated;
        public event EventHandler OnWebError;
        public event EventHandler OnELoanSigned;
    }

    /// <summary>Grows to the height of its loaded content.</summary>
    public class MessageDetailWebView : WebView
    {
        public MessageDetailWebView()
        {
            Navigated += async (s, e) =>
            {
                try
                {
                    // Runs after every navigation, and the text is parsed with the current
                    // culture. A null, empty or non-numeric result, or 0, leaves HeightRequest as
                    // it was. Any positive height replaces the previous one, whether smaller or
                    // larger.
                    if (double.TryParse(await EvaluateJavaScriptAsync("document.body.scrollHeight"), out var height) && height > 0)
                        HeightRequest = height;
                }
                catch (Exception ex)
                {
                    // Caught and logged because an exception left in this async void handler would
                    // be rethrown on the UI thread's context.
                    Logging.Logger.LogException(ex, "MessageDetailWebView height");
                }
            };
        }
    }

    /// <summary>A web view with zoom and JavaScript enabled by its renderer.</summary>
    public class ExtendedWebView : WebView { }
}
