// The phone's screen as a person meets it: the page shown as text, and typing, taps, dialog answers, back, pause and resume.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using GarnoVel.LoanTracker.Droid;
using Xamarin.Forms;
using Application = Xamarin.Forms.Application;
using Switch = Xamarin.Forms.Switch;

namespace GarnoVel.AndroidHost
{
    public static class Screen
    {
        // One thing shown: a label, button, entry, toggle, toolbar item or list row (Row holds the row's list and place).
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
        }

        static readonly Dictionary<(ItemsView, object), View> madeRows = new Dictionary<(ItemsView, object), View>();
        static bool watching;

        /// <summary>Creates MainActivity, runs OnCreate, OnStart and OnResume, and waits until the app's first page shows.</summary>
        public static void Start()
        {
            if (!watching) DiagnosticListener.AllListeners.Subscribe(new Requests());
            watching = true;
            DeviceScreen.Launch<MainActivity>();
            Settle();
        }

        /// <summary>Sends the app to the background and ends it as Android does: OnPause, OnStop.</summary>
        public static void Stop() => DeviceScreen.Background();

        public static void Pause() => DeviceScreen.Background();

        public static void Resume() { DeviceScreen.Foreground(); Settle(); }

        public static void Back() { DeviceScreen.Back(); Settle(); }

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

        /// <summary>Types into the entry found by its placeholder or by the label before it, focusing and leaving it as a finger does.</summary>
        public static void Type(string field, string text)
        {
            var spots = Touchable();
            var input = Match(spots.Where(s => IsInput(s.View)), field);
            if (input == null)
            {
                var label = Match(spots.Where(s => !IsInput(s.View)), field) ?? throw new InvalidOperationException($"no entry '{field}' on the screen");
                input = spots.Skip(spots.IndexOf(label) + 1).FirstOrDefault(s => IsInput(s.View)) ?? throw new InvalidOperationException($"no entry after '{field}'");
            }
            var view = (VisualElement)input.View;
            ((IElementController)view).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            if (view is DatePicker date) date.Date = DateTime.Parse(text, CultureInfo.InvariantCulture);
            else ((InputView)view).Text = text;
            ((IElementController)view).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            Settle();
        }

        /// <summary>Taps the button, menu item, toolbar item, list row or tappable label showing this text.</summary>
        public static void Tap(string text)
        {
            var spot = Match(Touchable(), text) ?? throw new InvalidOperationException(Flyout() == null ? $"nothing shows '{text}'" : $"the open menu shows no '{text}'");
            Touch(spot);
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
                    text = line = Clean(l.FormattedText != null ? string.Concat(l.FormattedText.Spans.Select(s => s.Text)) : l.Text);
                    break;
                case Button b:
                    text = Clean(b.Text);
                    line = text == "" ? "" : $"({text})" + (b.IsEnabled ? "" : " disabled");
                    break;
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
            if (spot.View is Label label && label.FormattedText != null)
            {
                var spans = label.FormattedText.Spans.SelectMany(s => s.GestureRecognizers).OfType<TapGestureRecognizer>().ToList();
                if (spans.Count > 0) { spans.ForEach(g => g.SendTapped(label)); return; }
            }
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

        static bool IsInput(Element e) => e is InputView || e is DatePicker;

        static Spot Match(IEnumerable<Spot> spots, string text) =>
            spots.FirstOrDefault(s => Same(s.Text, text)) ?? spots.FirstOrDefault(s => !string.IsNullOrEmpty(s.Text) && s.Text.StartsWith(text.Trim(), StringComparison.OrdinalIgnoreCase));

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
