using Android.Graphics.Drawables;
using Android.Views;
using Android.Webkit;
using Core.Droid;
using Core.Views;
using Java.Interop;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(IntegratedWebView), typeof(IntegratedWebViewRenderer))]
namespace Core.Droid
{
    public class IntegratedWebViewRenderer : WebViewRenderer, Android.Views.View.IOnTouchListener
    {

        public IntegratedWebViewRenderer() : base(Android.App.Application.Context)
        {
        }

        /// <summary>
        /// The IntegratedWebView this renderer shows; its JavaScript helper is given the same view
        /// and reads its Command.
        /// </summary>
        private IntegratedWebView xview;

        protected override void OnElementChanged(ElementChangedEventArgs<Xamarin.Forms.WebView> e)
        {
            base.OnElementChanged(e);

            xview = e.NewElement as IntegratedWebView;

            // Without a command there is nothing to run on tap, so no placeholder page, touch
            // listener or bridge is set up.
            if (xview == null || xview.Command == null)
                return;

            var backgroundColor = xview.BackgroundColor.ToAndroid();
            // Alpha is dropped; for example opaque red gives FF0000, the colour #FF0000.
            var webViewBackgroundColor = $"{backgroundColor.R.ToString("X2")}{backgroundColor.G.ToString("X2")}{backgroundColor.B.ToString("X2")}";

            // The blank page matches the element background, so the body has no children until
            // other content is loaded.
            // LoadData reads the markup as a URL, so the colour's '#' is written as %23; a bare '#'
            // would start a fragment and cut the page there.
            Control.LoadData($@"<html>
                        <body style='background-color: %23{webViewBackgroundColor};' />
                    </html>", "text/html", null);

            Control.LongClickable = false;
            // Taps reach OnTouch only after the command check above has passed.
            Control.SetOnTouchListener(this);
            Control.Settings.JavaScriptEnabled = true;
            Control.Settings.DomStorageEnabled = true;
            // The object is exposed to page script as "Android", the name the injected script
            // calls.
            Control.AddJavascriptInterface(new JavascriptHelper(xview), "Android");
        }

        public bool OnTouch(Android.Views.View v, MotionEvent e)
        {
            if (e.Action == MotionEventActions.Up)
            {
                // On finger lift, the page reports whether its body has any child elements,
                // meaning content has been rendered.
                Control.LoadUrl(@"javascript:
                    var result = (document.body.children.length > 0);
                    Android.ExecuteCommand(result);");
            }
            // Returning false leaves the touch unconsumed, so normal web view handling such as
            // scrolling and links still runs.
            return false;
        }

        private class JavascriptHelper : Java.Lang.Object
        {
            private readonly IntegratedWebView xview;

            public JavascriptHelper(IntegratedWebView xview)
            {
                this.xview = xview;
            }

            [JavascriptInterface]
            [Export]
            public void ExecuteCommand(string value)
            {
                // The script passes a JavaScript boolean, which arrives as "true" or "false"; only
                // true runs the command.
                if (Boolean.Parse(value))
                {
                    var command = xview.Command;
                    if (command != null && command.CanExecute(null))
                    {
                        command.Execute(null);
                    }
                }
            }
        }
    }
}
