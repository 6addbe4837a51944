// Stand-in for the renderers of Xamarin.Forms.Platform.Android and Xamarin.Forms.Maps.Android: Platform creates the renderer
// registered for each element of a page shown and releases them when the page leaves; the web view and map renderers do the
// platform's part (loading the source, the navigation events, the map's markers).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using global::Android.Content;
using global::Android.Gms.Maps;
using Xamarin.Forms.Internals;
using AView = global::Android.Views.View;
using AWebView = global::Android.Webkit.WebView;

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement OldElement { get; }
        public TElement NewElement { get; }
    }

    public interface IVisualElementRenderer
    {
        VisualElement Element { get; }
        void SetElement(VisualElement element);
    }

    /// <summary>The renderers of the pages shown: created as a page shows, released (disposed) once it has left the app's pages.</summary>
    public static class Platform
    {
        static readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        static readonly Dictionary<Page, List<IVisualElementRenderer>> rendered = new Dictionary<Page, List<IVisualElementRenderer>>();

        public static IVisualElementRenderer GetRenderer(VisualElement element) => element != null && renderers.TryGetValue(element, out var r) ? r : null;

        /// <summary>Gives each element of the page without a renderer the one registered for its type or nearest base type (a web
        /// view with none gets the platform's WebViewRenderer) and sets its element. The renderer goes with the page nearest above
        /// the element (a flyout's detail page, a page in a navigation stack), as on Android.</summary>
        internal static void Render(Page page, Context context)
        {
            foreach (var element in Tree(page).OfType<VisualElement>().Where(e => !(e is Page)).ToList())
            {
                if (renderers.TryGetValue(element, out _)) continue;
                var type = Registrar.Registered.GetHandlerType(element.GetType()) ?? (element is WebView ? typeof(WebViewRenderer) : null);
                // An element whose type has no registered renderer gets none here. Forms on
                // Android gives it a default renderer.
                if (type == null || !typeof(IVisualElementRenderer).IsAssignableFrom(type)) continue;
                var renderer = (IVisualElementRenderer)(type.GetConstructor(new[] { typeof(Context) }) != null ? Activator.CreateInstance(type, context) : Activator.CreateInstance(type));
                renderers.Add(element, renderer);
                var owner = element.Parent;
                while (!(owner is Page)) owner = owner.Parent;
                if (!rendered.TryGetValue((Page)owner, out var list)) rendered[(Page)owner] = list = new List<IVisualElementRenderer>();
                list.Add(renderer);
                renderer.SetElement(element);
            }
        }

        /// <summary>Releases the renderers of the pages rendered that are not among these.</summary>
        internal static void ReleaseAllBut(ICollection<Page> pages)
        {
            foreach (var page in rendered.Keys.Where(p => !pages.Contains(p)).ToList())
            {
                foreach (var renderer in rendered[page])
                {
                    renderers.Remove(renderer.Element);
                    ((IDisposable)renderer).Dispose();
                }
                rendered.Remove(page);
            }
        }

        static IEnumerable<Element> Tree(Element e) => new[] { e }.Concat(((IElementController)e).LogicalChildren.SelectMany(Tree));
    }

    public abstract class ViewRenderer<TView, TNativeView> : global::Android.Views.ViewGroup, IVisualElementRenderer where TView : View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }

        public TView Element { get; private set; }
        public TNativeView Control { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        void IVisualElementRenderer.SetElement(VisualElement element) => SetElement((TView)element);

        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null) Element.PropertyChanged -= ElementPropertyChanged;
            Control?.Dispose();
        }

        public void SetElement(TView element)
        {
            var old = Element;
            if (old != null) old.PropertyChanged -= ElementPropertyChanged;
            Element = element;
            if (element != null) element.PropertyChanged += ElementPropertyChanged;
            OnElementChanged(new ElementChangedEventArgs<TView>(old, element));
        }

        void ElementPropertyChanged(object sender, PropertyChangedEventArgs e) => OnElementPropertyChanged(sender, e);

        protected virtual void OnElementChanged(ElementChangedEventArgs<TView> e)
        {
            if (e.NewElement != null && Control == null && CreateNativeControl() is TNativeView control) SetNativeControl(control);
        }

        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.BackgroundColorProperty.PropertyName) UpdateBackgroundColor();
        }

        protected virtual void UpdateBackgroundColor() { }
        protected void SetNativeControl(TNativeView control) => Control = control;
        /// <summary>
        /// This is internal here, so renderers in other assemblies cannot override it, unlike
        /// Forms, where it is protected virtual.
        /// </summary>
        internal virtual TNativeView CreateNativeControl() => null;
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context) { }
    }

    public class EntryRenderer : ViewRenderer<Entry, FormsEditText>
    {
        public EntryRenderer(Context context) : base(context) { }
        internal override FormsEditText CreateNativeControl() => new FormsEditText(Context);
    }

    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer(Context context) : base(context) { }
        internal override global::Android.Widget.Button CreateNativeControl() => new global::Android.Widget.Button(Context);
    }

    public class ImageRenderer : ViewRenderer<Image, global::Android.Widget.ImageView>
    {
        public ImageRenderer(Context context) : base(context) { }
        internal override global::Android.Widget.ImageView CreateNativeControl() => new global::Android.Widget.ImageView(Context);
    }

    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        public ListViewRenderer(Context context) : base(context) { }
        internal override global::Android.Widget.ListView CreateNativeControl() => new global::Android.Widget.ListView(Context);
    }

    public class SearchBarRenderer : ViewRenderer<SearchBar, global::Android.Widget.SearchView>
    {
        public SearchBarRenderer(Context context) : base(context) { }
        internal override global::Android.Widget.SearchView CreateNativeControl() => new global::Android.Widget.SearchView(Context);
    }

    public class SwitchRenderer : ViewRenderer<Switch, global::Android.Widget.Switch>
    {
        public SwitchRenderer(Context context) : base(context) { }
        internal override global::Android.Widget.Switch CreateNativeControl() => new global::Android.Widget.Switch(Context);
    }

    /// <summary>Loads the element's source (a URL, or HTML) and loads it again when it changes; its FormsWebViewClient raises
    /// the element's Navigating and Navigated.</summary>
    public class WebViewRenderer : ViewRenderer<WebView, AWebView>
    {
        public WebViewRenderer(Context context) : base(context) { }
        internal bool IgnoreSourceChanges;

        internal override AWebView CreateNativeControl()
        {
            var web = new AWebView(Context);
            web.SetWebViewClient(new FormsWebViewClient(this));
            return web;
        }

        protected override void OnElementChanged(ElementChangedEventArgs<WebView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null) Load();
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == WebView.SourceProperty.PropertyName && !IgnoreSourceChanges) Load();
        }

        void Load()
        {
            // HTML goes through LoadData here and ignores the source's BaseUrl, unlike Forms on
            // Android, which loads it with LoadDataWithBaseURL.
            if (Element.Source is UrlWebViewSource url && url.Url != null) Control.LoadUrl(url.Url);
            else if (Element.Source is HtmlWebViewSource html && html.Html != null) Control.LoadData(html.Html, "text/html", "UTF-8");
        }

        /// <summary>Raises Navigating; true when a handler cancelled the navigation.</summary>
        internal bool SendNavigatingCanceled(string url)
        {
            if (Element == null) return true;
            var args = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = url }, url);
            ((IWebViewController)Element).SendNavigating(args);
            return args.Cancel;
        }
    }

    /// <summary>Navigating before each navigation (a cancel stops it), Navigated after it with its result; HTML that the
    /// renderer loads itself raises neither.</summary>
    public class FormsWebViewClient : global::Android.Webkit.WebViewClient
    {
        readonly WebViewRenderer renderer;
        WebNavigationResult result = WebNavigationResult.Success;

        public FormsWebViewClient(WebViewRenderer renderer) { this.renderer = renderer; }

        static bool Own(string url) => url.StartsWith("data:");

        public override bool ShouldOverrideUrlLoading(AWebView view, global::Android.Webkit.IWebResourceRequest request) => renderer.SendNavigatingCanceled(request.Url.ToString());

        public override void OnPageStarted(AWebView view, string url, global::Android.Graphics.Bitmap favicon)
        {
            if (renderer.Element == null || Own(url)) return;
            result = WebNavigationResult.Success;
            if (!renderer.SendNavigatingCanceled(url)) return;
            result = WebNavigationResult.Cancel;
            view.StopLoading();
        }

        public override void OnReceivedError(AWebView view, global::Android.Webkit.IWebResourceRequest request, global::Android.Webkit.WebResourceError error)
        {
            if (request.Url.ToString() == view.Url) result = WebNavigationResult.Failure;
        }

        public override void OnPageFinished(AWebView view, string url)
        {
            if (renderer.Element == null || Own(url)) return;
            var source = new UrlWebViewSource { Url = url };
            renderer.IgnoreSourceChanges = true;
            ((IElementController)renderer.Element).SetValueFromRenderer(WebView.SourceProperty, source);
            renderer.IgnoreSourceChanges = false;
            ((IWebViewController)renderer.Element).SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, source, url, result));
        }
    }

    public static class ColorExtensions
    {
        public static global::Android.Graphics.Color ToAndroid(this Color self) =>
            new global::Android.Graphics.Color((byte)(255 * self.R), (byte)(255 * self.G), (byte)(255 * self.B), (byte)(255 * self.A));
    }
}

namespace Xamarin.Forms.Maps.Android
{
    /// <summary>Shows the map in a MapView and, once its GoogleMap is ready, hands it to OnMapReady.</summary>
    public class MapRenderer : Xamarin.Forms.Platform.Android.ViewRenderer<Map, MapView>, IOnMapReadyCallback
    {
        public MapRenderer(Context context) : base(context) { }

        internal override MapView CreateNativeControl() => new MapView(Context);

        protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Map> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null) Control.GetMapAsync(this);
        }

        /// <summary>
        /// This is empty here, so no pins, map type or camera position reach the GoogleMap. Forms
        /// Maps sets these up in its OnMapReady.
        /// </summary>
        protected virtual void OnMapReady(GoogleMap map) { }

        void IOnMapReadyCallback.OnMapReady(GoogleMap map) => OnMapReady(map);
    }
}
