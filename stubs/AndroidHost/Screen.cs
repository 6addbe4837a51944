// The phone's screen as a person meets it: the page shown as text (with its web pages and map pins), what the app opened
// outside itself or shared, and typing, taps, searches, dialog answers, back, pause and resume, restart, the location, a picked file
// and push messages.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using AngleSharp.Dom;
using AngleSharp.Html.Dom;
using GarnoVel.LoanTracker.Droid;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Application = Xamarin.Forms.Application;
using Element = Xamarin.Forms.Element;
using Map = Xamarin.Forms.Maps.Map;
using Marker = Android.Gms.Maps.Model.Marker;
using Switch = Xamarin.Forms.Switch;

namespace GarnoVel.AndroidHost
{
    public static class Screen
    {
        // One thing shown: a label, button, entry, toggle, toolbar item, list row, map pin or a web page's text, field or
        // button (Row holds the row's list and place; Web and Node the page and its element); a tappable span of a label is
        // one too, touched by its text and not shown apart.
        sealed class Spot
        {
            public Element View, Root;
            public string Text, Line;
            public Spot Row, Toggle;
            public ListView List;
            public ItemsView Items;
            public object Item;
            public int Index;
            public bool Joined;
            public Android.Webkit.WebView Web;
            public IElement Node;
            public Marker Pin;
            public Span Span;
        }

        static readonly Dictionary<(ItemsView, object), View> madeRows = new Dictionary<(ItemsView, object), View>();
        static bool watching;
        static int openedShown, notificationsShown, sharesShown;

        /// <summary>Creates MainActivity, runs OnCreate, OnStart and OnResume, and waits until the app's first page shows.</summary>
        public static void Start()
        {
            if (!watching) DiagnosticListener.AllListeners.Subscribe(new Requests());
            watching = true;
            openedShown = notificationsShown = sharesShown = 0;
            DeviceScreen.Launch<MainActivity>();
            Settle();
        }

        /// <summary>Sends the app to the background and ends it as Android does: OnPause, OnStop.</summary>
        public static void Stop() => DeviceScreen.Background();

        public static void Pause() => DeviceScreen.Background();

        public static void Resume() { DeviceScreen.Foreground(); Settle(); }

        public static void Back() { DeviceScreen.Back(); Settle(); }

        /// <summary>Android ends the app's process and starts it again; what the app stored on the device stays.</summary>
        public static void Restart() { DeviceScreen.Restart<MainActivity>(); Settle(); }

        /// <summary>The location the device reports.</summary>
        public static void Location(double latitude, double longitude) { DeviceScreen.SetLocation(latitude, longitude); Settle(); }

        /// <summary>The file that the next file or photo picker, or the camera, returns.</summary>
        public static void Pick(string file) =>
            DeviceScreen.PickedFile = File.Exists(file) ? Path.GetFullPath(file) : throw new InvalidOperationException($"no file '{file}'");

        /// <summary>The lender's server (GARNOVEL_SERVER) pushes to all users: it keeps the notification, then Firebase delivers this title and message.</summary>
        public static void Push(string title, string message)
        {
            using (var http = new HttpClient())
                http.PostAsJsonAsync(Environment.GetEnvironmentVariable("GARNOVEL_SERVER") + "/v4/api/notification/push", new { Title = title, Message = message }).GetAwaiter().GetResult().EnsureSuccessStatusCode();
            DeviceScreen.Push(new Dictionary<string, string> { ["title"] = title, ["message"] = message });
            Settle();
        }

        /// <summary>Types into the search field and presses the keyboard's search key.</summary>
        public static void Search(string field, string text)
        {
            var bar = Input(field).View as SearchBar ?? throw new InvalidOperationException($"'{field}' is no search field");
            Type(field, text);
            ((ISearchBarController)bar).OnSearchButtonPressed();
            Settle();
        }

        /// <summary>Opens or closes the flyout menu.</summary>
        public static void Menu()
        {
            var flyout = Application.Current.MainPage as FlyoutPage ?? throw new InvalidOperationException("this page has no menu");
            flyout.IsPresented = !flyout.IsPresented;
            Settle();
        }

        /// <summary>true: finger recognised; false: not recognised; null: prompt cancelled.</summary>
        public static void Biometric(bool? recognised)
        {
            if (DeviceScreen.Biometric == null) throw new InvalidOperationException("no biometric prompt is open");
            DeviceScreen.AnswerBiometric(recognised);
            Settle();
        }

        public static void Answer(string button)
        {
            var dialog = DeviceScreen.OpenDialog ?? throw new InvalidOperationException("no alert is open");
            DeviceScreen.Answer(dialog.Buttons.FirstOrDefault(b => Same(b, button)) ?? throw new InvalidOperationException($"the alert has no button '{button}'"));
            Settle();
        }

        /// <summary>Types into the entry (or web page field) found by its placeholder or by the label before it, focusing and leaving it as a finger does.</summary>
        public static void Type(string field, string text)
        {
            var input = Input(field);
            if (input.Node is IHtmlInputElement html) { html.Value = text; return; }
            var view = (VisualElement)input.View;
            ((IElementController)view).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            if (view is DatePicker date) date.Date = DateTime.Parse(text, CultureInfo.InvariantCulture);
            else ((InputView)view).Text = text;
            ((IElementController)view).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            Settle();
        }

        /// <summary>Taps the button, menu item, toolbar item, list row, tappable label or span, map pin or web page button showing this
        /// text; "text #n" taps the n-th control showing it (when none shows all of "text #n").</summary>
        public static void Tap(string text)
        {
            var nth = Regex.Match(text, @"^(.*\S)\s+#(\d+)$");
            var spots = Touchable();
            var spot = Match(spots, text) ?? (nth.Success ? Matches(spots, nth.Groups[1].Value).Skip(int.Parse(nth.Groups[2].Value) - 1).FirstOrDefault() : null);
            Touch(spot ?? throw new InvalidOperationException(Flyout() == null ? $"nothing shows '{text}'" : $"the open menu shows no '{text}'"));
            Settle();
        }

        /// <summary>Ticks or unticks the checkbox or switch beside this label.</summary>
        public static void Check(string label)
        {
            var toggle = Match(Touchable().Where(s => s.Toggle != null), label)?.Toggle ?? throw new InvalidOperationException($"no checkbox or switch by '{label}'");
            Touch(toggle);
            Settle();
        }

        /// <summary>The screen as text: page title, its contents in tree order, the open menu, alert or biometric prompt.</summary>
        public static string Text()
        {
            var page = DeviceScreen.CurrentPage;
            var text = new StringBuilder($"== {page?.Title} [{page?.GetType().Name}] ==\n");
            Write(text, Spots(page));
            if (Flyout() is Page menu) Write(text.Append("== menu ==\n"), Spots(menu));
            lock (DeviceScreen.OpenedUris)
                foreach (var uri in DeviceScreen.OpenedUris.Skip(openedShown)) text.Append($"[opened {uri}]\n");
            lock (DeviceScreen.Notifications)
                foreach (var n in DeviceScreen.Notifications.Skip(notificationsShown)) text.Append($"[notification {n.Title}: {n.Text}]\n");
            lock (DeviceScreen.Shares)
                foreach (var share in DeviceScreen.Shares.Skip(sharesShown)) text.Append($"[shared {share.Key}] {share.Value}\n");
            (openedShown, notificationsShown, sharesShown) = (DeviceScreen.OpenedUris.Count, DeviceScreen.Notifications.Count, DeviceScreen.Shares.Count);
            if (DeviceScreen.OpenDialog is DeviceScreen.Dialog d)
                text.Append($"*** {d.Title}\n{(string.IsNullOrEmpty(d.Message) ? "" : d.Message + "\n")}{string.Concat(d.Buttons.Select(b => $"({b}) "))}\n");
            if (DeviceScreen.Biometric != null) text.Append($"*** {DeviceScreen.Biometric} (biometric ok|fail|cancel)\n");
            return text.ToString();
        }

        static Page Flyout() => Application.Current?.MainPage is FlyoutPage f && f.IsPresented && f.Navigation.ModalStack.Count == 0 ? f.Flyout : null;

        static List<Spot> Touchable()
        {
            if (DeviceScreen.OpenDialog != null) throw new InvalidOperationException("an alert is open: answer it");
            return Spots(Flyout() ?? DeviceScreen.CurrentPage);
        }

        static void Write(StringBuilder text, List<Spot> spots)
        {
            foreach (var row in spots.Where(s => !s.Joined).GroupBy(s => (object)s.Row ?? s))
                text.Append(row.First().Row == null ? row.First().Line : "- " + string.Join(" | ", row.Select(s => s.Line))).Append('\n');
        }

        static List<Spot> Spots(Page page)
        {
            var spots = new List<Spot>();
            if (page == null) return spots;
            foreach (var t in page.ToolbarItems.Where(t => !string.IsNullOrEmpty(t.Text)))
                spots.Add(new Spot { View = t, Text = t.Text, Line = $"({t.Text})" });
            Walk(page, spots, null);
            foreach (var t in spots.Where(s => s.View is CheckBox || s.View is Switch).ToList())
            {
                var i = spots.IndexOf(t);
                bool Beside(Spot s) => s.View is Label && s.View.Parent == t.View.Parent && !s.Joined;
                var label = spots.Skip(i + 1).FirstOrDefault(Beside) ?? spots.Take(i).LastOrDefault(Beside);
                if (label == null) continue;
                label.Joined = true;
                label.Toggle = t;
                t.Line = spots.IndexOf(label) > i ? $"{t.Line} {label.Line}" : $"{label.Line} {t.Line}";
            }
            return spots;
        }

        static void Walk(Element e, List<Spot> spots, Spot row)
        {
            if (e is VisualElement v && !v.IsVisible) return;
            string text = null, line = null;
            switch (e)
            {
                case Label l:
                    text = line = Clean(l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text))
                        : l.TextType == TextType.Html ? System.Net.WebUtility.HtmlDecode(Regex.Replace(l.Text ?? "", "<[^>]*>", "")) : l.Text);
                    foreach (var s in l.FormattedText?.Spans.Where(s => s.GestureRecognizers.Count > 0) ?? Enumerable.Empty<Span>())
                        spots.Add(new Spot { View = l, Span = s, Text = Clean(s.Text), Joined = true, Row = row });
                    break;
                case Button b:
                    text = Clean(b.Text);
                    if (text == "" && b.Text?.Length > 0) text = "icon " + ((int)b.Text.Trim()[0]).ToString("x");
                    line = text == "" ? "" : $"({text})" + (b.IsEnabled ? "" : " disabled");
                    break;
                case WebView w:
                    WebPage(w, spots);
                    return;
                case Map m:
                    foreach (var pin in DeviceScreen.Markers(m))
                        spots.Add(new Spot { View = m, Pin = pin, Text = pin.Title, Line = $"{Clean(pin.Title)} | {Clean(pin.Snippet)}", Row = new Spot() });
                    return;
                case SearchBar s:
                    text = Clean(s.Placeholder);
                    line = $"[{text}: {s.Text}]";
                    break;
                case InputView i:
                    text = Clean(i.Placeholder);
                    line = $"[{text}: {(i is Entry en && en.IsPassword ? new string('*', i.Text?.Length ?? 0) : i.Text)}]";
                    break;
                case DatePicker d:
                    text = Clean(d.Date.ToString(d.Format));
                    line = $"[{text}]";
                    break;
                case CheckBox c: text = ""; line = c.IsChecked ? "[x]" : "[ ]"; break;
                case Switch w: text = ""; line = w.IsToggled ? "[on]" : "[off]"; break;
                case RadioButton r:
                    text = Clean(r.ContentAsString());
                    line = (r.IsChecked ? "(o) " : "( ) ") + text;
                    break;
                case TextCell c:
                    text = line = Clean($"{c.Text} {c.Detail}");
                    break;
                case ViewCell c:
                    Walk(c.View, spots, row);
                    return;
                case ListView list:
                    var cells = list.TemplatedItems;
                    for (var n = 0; n < cells.Count; n++)
                        Walk(cells[n], spots, new Spot { List = list, Index = n, Root = cells[n] });
                    return;
                case ItemsView items:
                    foreach (var item in items.ItemsSource ?? new object[0])
                    {
                        var view = MadeRow(items, item);
                        Walk(view, spots, new Spot { Items = items, Item = item, Root = view });
                    }
                    return;
            }
            if (line != null)
            {
                if (line != "") spots.Add(new Spot { View = e, Text = text, Line = line, Row = row });
                return;
            }
            var rows = e is Layout && BindableLayout.GetItemsSource(e) != null;
            foreach (var child in ((IElementController)e).LogicalChildren.ToList())
                Walk(child, spots, rows ? new Spot { Root = child } : row);
        }

        // A web page as its view shows it: its address, then its text in blocks, its fields as entries and its buttons.
        static void WebPage(WebView view, List<Spot> spots)
        {
            var web = (Platform.GetRenderer(view) as WebViewRenderer)?.Control;
            if (web?.Error != null) spots.Add(new Spot { View = view, Text = "", Line = $"[web {web.Url}] not loaded: {web.Error.Description}" });
            if (web?.Document?.Body == null) return;
            spots.Add(new Spot { View = view, Text = "", Line = $"[web {web.Url}]" });
            var words = new StringBuilder();
            void Add(string text, string line, IElement node = null)
            {
                if (line != "") spots.Add(new Spot { View = view, Web = web, Node = node, Text = text, Line = line });
            }
            void Flush() { var t = Clean(words.ToString()); words.Clear(); Add(t, t); }
            void Visit(INode n)
            {
                switch (n)
                {
                    case IText t:
                        if (t.ParentElement?.Closest("label")?.QuerySelector("input") == null) words.Append(t.Data);
                        return;
                    case IHtmlScriptElement _:
                    case IHtmlStyleElement _:
                    case IHtmlInputElement { Type: "hidden" }:
                        return;
                    case IElement button when IsButton(button):
                        Flush();
                        var label = Clean(n is IHtmlInputElement i ? i.Value : n.TextContent);
                        Add(label, $"({label})", (IElement)n);
                        return;
                    case IHtmlInputElement field:
                        Flush();
                        var name = Clean(field.Closest("label")?.TextContent);
                        name = name == "" ? field.GetAttribute("name") : name;
                        Add(name, $"[{name}: {(field.Type == "password" ? new string('*', field.Value.Length) : field.Value)}]", field);
                        return;
                }
                var block = n is IElement e && e.LocalName is "p" or "div" or "form" or "h1" or "h2" or "h3" or "h4" or "br";
                if (block) Flush();
                foreach (var child in n.ChildNodes) Visit(child);
                if (block) Flush();
            }
            Visit(web.Document.Body);
            Flush();
        }

        static View MadeRow(ItemsView items, object item)
        {
            if (madeRows.TryGetValue((items, item), out var view)) return view;
            var template = items.ItemTemplate is DataTemplateSelector s ? s.SelectTemplate(item, items) : items.ItemTemplate;
            view = template?.CreateContent() as View ?? new Label { Text = item?.ToString() };
            view.BindingContext = item;
            items.AddLogicalChild(view);
            return madeRows[(items, item)] = view;
        }

        static void Touch(Spot spot)
        {
            if (spot.View is ToolbarItem item) { ((IMenuItemController)item).Activate(); return; }
            if (spot.Pin != null) { DeviceScreen.TapMarker((Map)spot.View, spot.Pin); return; }
            if (spot.Web != null)
            {
                var form = (spot.Node as IHtmlButtonElement)?.Form ?? (spot.Node as IHtmlInputElement)?.Form;
                if (form == null || !IsButton(spot.Node)) throw new InvalidOperationException($"'{spot.Text}' does not answer a tap");
                spot.Web.Submit(form, (IHtmlElement)spot.Node);
                return;
            }
            if (spot.Span != null) { spot.Span.GestureRecognizers.OfType<TapGestureRecognizer>().ToList().ForEach(g => g.SendTapped((View)spot.View)); return; }
            // A finger on a label lands on a button laid over the grid cell of the label or of the layout holding it (a button added after it)
            var over = spot.View as View;
            while (over is Label && over.Parent is StackLayout || over is StackLayout && over.Parent is StackLayout) over = (View)over.Parent;
            if (spot.View is Label && over?.Parent is Grid grid && grid.Children.Skip(grid.Children.IndexOf(over) + 1).OfType<Button>().FirstOrDefault(b => b.IsVisible && Covers(b, over)) is Button cover) { cover.SendClicked(); return; }
            for (var e = spot.View; e != null && !(e is Page); e = e.Parent)
            {
                if (e is VisualElement v && !v.IsEnabled) throw new InvalidOperationException($"'{spot.Text}' is disabled");
                switch (e)
                {
                    case Button b: b.SendClicked(); return;
                    case RadioButton r: r.IsChecked = true; return;
                    case CheckBox c: c.IsChecked = !c.IsChecked; return;
                    case Switch w: w.IsToggled = !w.IsToggled; return;
                }
                var taps = (e as View)?.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                if (taps?.Count > 0) { taps.ForEach(g => g.SendTapped((View)e)); return; }
                if (e != spot.Row?.Root) continue;
                if (spot.Row.List != null) { spot.Row.List.NotifyRowTapped(spot.Row.Index, (Cell)e); return; }
                if (spot.Row.Items is SelectableItemsView s && s.SelectionMode != SelectionMode.None) { s.SelectedItem = spot.Row.Item; return; }
            }
            throw new InvalidOperationException($"'{spot.Text}' does not answer a tap");
        }

        static bool Covers(View b, View v) => Grid.GetColumn(b) <= Grid.GetColumn(v) && Grid.GetColumn(v) < Grid.GetColumn(b) + Grid.GetColumnSpan(b)
                                              && Grid.GetRow(b) <= Grid.GetRow(v) && Grid.GetRow(v) < Grid.GetRow(b) + Grid.GetRowSpan(b);

        static bool IsInput(Spot s) => s.Web == null ? s.View is InputView || s.View is DatePicker : s.Node is IHtmlInputElement && !IsButton(s.Node);

        static bool IsButton(IElement e) => e is IHtmlButtonElement || e is IHtmlInputElement { Type: "submit" or "button" };

        // The entry found by its placeholder (a web field by its label), else the first one after a label with that text.
        static Spot Input(string field)
        {
            var spots = Touchable();
            var input = Match(spots.Where(IsInput), field);
            if (input != null) return input;
            var label = Match(spots.Where(s => !IsInput(s)), field) ?? throw new InvalidOperationException($"no entry '{field}' on the screen");
            return spots.Skip(spots.IndexOf(label) + 1).FirstOrDefault(IsInput) ?? throw new InvalidOperationException($"no entry after '{field}'");
        }

        static Spot Match(IEnumerable<Spot> spots, string text) => Matches(spots, text).FirstOrDefault();

        // The spots showing exactly this text, else those whose text starts with it.
        static List<Spot> Matches(IEnumerable<Spot> spots, string text)
        {
            var same = spots.Where(s => Same(s.Text, text)).ToList();
            return same.Count > 0 ? same : spots.Where(s => !string.IsNullOrEmpty(s.Text) && s.Text.StartsWith(text.Trim(), StringComparison.OrdinalIgnoreCase)).ToList();
        }

        static bool Same(string a, string b) => string.Equals(a?.Trim(), b?.Trim(), StringComparison.OrdinalIgnoreCase);

        // Icon-font glyphs (private use area) say nothing as text; line breaks become spaces.
        static string Clean(string text) =>
            string.Join(" ", new string((text ?? "").Where(c => c < '\uE000' || c > '\uF8FF').ToArray()).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(s => s.Trim())).Trim();

        /// <summary>Runs the main thread until the app rests: no work posted and no HTTP request open.</summary>
        static void Settle()
        {
            for (var i = 0; i < 50; i++)
            {
                DeviceScreen.RunUntilIdle();
                if (Requests.Open == 0 || !DeviceScreen.RunUntil(() => Requests.Open == 0, 30000)) return;
            }
        }

        // Counts the app's HTTP requests in flight, through the events .NET's HttpClient reports.
        sealed class Requests : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            public static int Open;
            public void OnNext(DiagnosticListener listener) { if (listener.Name == "HttpHandlerDiagnosticListener") listener.Subscribe(this); }
            public void OnNext(KeyValuePair<string, object> e)
            {
                if (e.Key.EndsWith("HttpRequestOut.Start")) Interlocked.Increment(ref Open);
                else if (e.Key.EndsWith("HttpRequestOut.Stop")) Interlocked.Decrement(ref Open);
            }
            public void OnCompleted() { }
            public void OnError(Exception error) { }
        }
    }
}
