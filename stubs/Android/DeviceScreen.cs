// Stand-in for the device itself: the main thread, the screen (pages and their renderers, alerts, action sheets, biometric
// prompt, map pins), the app's process (start, restart, push messages) and the answers of its hardware, chosen by the host or a test.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Rg.Plugins.Popup.Pages;
using XPage = Xamarin.Forms.Page;

namespace Android.App
{
    public static class DeviceScreen
    {
        // What the device answers: set by the host or a test.
        public static bool HasBiometrics = true, BiometricsEnrolled = true, PlayServices = true, NotificationsEnabled = true;
        public static bool GrantPermissions = true, LocationOn = true;
        public static string PushToken = "fcm-token-0001";
        /// <summary>The file the user picks in the file or photo picker (a path); null: the user cancels.</summary>
        public static string PickedFile;
        public static readonly HashSet<string> Granted = new HashSet<string>(), Denied = new HashSet<string>();

        // What the app did on the device: read by the host or a test.
        public static readonly List<Uri> OpenedUris = new List<Uri>();
        public static readonly List<Notification> Notifications = new List<Notification>();
        public static readonly List<KeyValuePair<string, string[]>> PushRegistrations = new List<KeyValuePair<string, string[]>>();
        /// <summary>Texts the app shared (Essentials' Share): title, text.</summary>
        public static readonly List<KeyValuePair<string, string>> Shares = new List<KeyValuePair<string, string>>();

        /// <summary>Clears the device's stored data, records and pending main-thread work, and sets its answers back to the defaults.</summary>
        public static void Reset()
        {
            lock (AndroidX.Preference.PreferenceManager.Default.Values) AndroidX.Preference.PreferenceManager.Default.Values.Clear();
            HasBiometrics = BiometricsEnrolled = PlayServices = NotificationsEnabled = GrantPermissions = LocationOn = true;
            Granted.Clear(); Denied.Clear(); OpenedUris.Clear(); Notifications.Clear(); PushRegistrations.Clear(); dialogs.Clear(); Shares.Clear();
            Xam.Forms.Labs.Droid.Services.Geolocation.Geolocator.Current = null;
            Biometric = null;
            PickedFile = null;
            tokenGiven = null;
            looper.Clear();
        }

        // ---- Lifecycle: the host starts the activity and sends it to the background and back, as Android does.
        public static Activity Activity => Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity;
        static string tokenGiven;

        /// <summary>Starts the app as Android does: OnCreate, OnStart, OnResume; a push token the app has not had yet reaches
        /// its messaging service, as Firebase does at start. Then runs the main thread until idle.</summary>
        public static T Launch<T>() where T : Activity, new()
        {
            var activity = new T();
            activity.PerformCreate();
            if (tokenGiven != PushToken)
            {
                tokenGiven = PushToken;
                Post(() => Firebase.Messaging.FirebaseMessagingService.DeliverNewToken(typeof(T).Assembly, tokenGiven));
            }
            activity.PerformStart();
            activity.PerformResume();
            RunUntilIdle();
            return activity;
        }

        public static void Background() { Activity.PerformPause(); Activity.PerformStop(); RunUntilIdle(); }

        /// <summary>Ends the app's process as Android does (pause, stop, destroy; its pending work is dropped) and starts it
        /// again; what the app stored on the device stays.</summary>
        public static T Restart<T>() where T : Activity, new()
        {
            Activity.PerformPause();
            Activity.PerformStop();
            Activity.PerformDestroy();
            looper.Clear();
            Biometric = null;
            return Launch<T>();
        }

        /// <summary>A push message from Firebase with this data reaches the app's messaging service.</summary>
        public static void Push(IDictionary<string, string> data)
        {
            Firebase.Messaging.FirebaseMessagingService.Deliver(Activity.GetType().Assembly, data);
            RunUntilIdle(1500);
        }
        public static void Foreground() { Activity.PerformRestart(); Activity.PerformStart(); Activity.PerformResume(); RunUntilIdle(); }
        public static void Back() { Activity.OnBackPressed(); RunUntilIdle(); }

        // ---- Main thread: work posted to it runs only while the host pumps it with RunUntil/RunUntilIdle.
        static readonly MainLooper looper = new MainLooper();
        static int mainThreadId = -1;
        public static bool IsMainThread => Thread.CurrentThread.ManagedThreadId == mainThreadId;

        internal static void BindMainThread()
        {
            mainThreadId = Thread.CurrentThread.ManagedThreadId;
            SynchronizationContext.SetSynchronizationContext(looper);
            if (subscribed) return;
            subscribed = true;
            MessagingCenter.Subscribe<XPage, AlertArguments>(subscriber, XPage.AlertSignalName,
                (p, a) => Open(a.Title, a.Message, new[] { a.Accept, a.Cancel }, b => a.SetResult(b == a.Accept)));
            MessagingCenter.Subscribe<XPage, ActionSheetArguments>(subscriber, XPage.ActionSheetSignalName,
                (p, a) => Open(a.Title, null, new[] { a.Destruction }.Concat(a.Buttons).Concat(new[] { a.Cancel }), a.SetResult));
        }

        public static void Post(Action action) => looper.Post(_ => action(), null);

        /// <summary>Runs the main thread's work until done() holds; false if timeoutMs passed first.</summary>
        public static bool RunUntil(Func<bool> done, int timeoutMs = 10000)
        {
            var clock = Stopwatch.StartNew();
            Refresh();
            while (!done())
            {
                if (clock.ElapsedMilliseconds > timeoutMs) return false;
                if (looper.RunOne(20)) Refresh();
            }
            return true;
        }

        /// <summary>Runs the main thread's work until none has come for quietMs and no device work is running in the background.</summary>
        public static void RunUntilIdle(int quietMs = 300, int timeoutMs = 10000)
        {
            var clock = Stopwatch.StartNew();
            Refresh();
            while (clock.ElapsedMilliseconds < timeoutMs && (looper.RunOne(quietMs) || Volatile.Read(ref background) > 0)) Refresh();
        }

        static int background;

        /// <summary>Device work off the main thread (a web view's loads, its bridge calls), which RunUntilIdle waits for.</summary>
        internal static void InBackground(Func<Task> work)
        {
            Interlocked.Increment(ref background);
            Task.Run(work).ContinueWith(_ => Interlocked.Decrement(ref background));
        }

        sealed class MainLooper : SynchronizationContext
        {
            readonly BlockingCollection<(SendOrPostCallback, object)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
            public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));
            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread) { d(state); return; }
                using (var done = new ManualResetEventSlim())
                {
                    Post(s => { try { d(s); } finally { done.Set(); } }, state);
                    done.Wait();
                }
            }
            public override SynchronizationContext CreateCopy() => this;
            public void Clear() { while (queue.TryTake(out _)) { } }
            public bool RunOne(int waitMs)
            {
                if (!queue.TryTake(out var work, waitMs)) return false;
                work.Item1(work.Item2);
                return true;
            }
        }

        // ---- Screen: pages are marked and told they appear as a renderer would; alerts wait here for an answer.
        static List<XPage> visible = new List<XPage>();
        static bool refreshing, subscribed;
        static readonly object subscriber = new object();
        static readonly List<Dialog> dialogs = new List<Dialog>();

        /// <summary>The page on top: the last popup, else the last modal page, else the main page, down to its current page.</summary>
        public static XPage CurrentPage { get { Refresh(); return visible.LastOrDefault(); } }

        public sealed class Dialog
        {
            internal Action<string> Reply;
            public string Title { get; internal set; }
            public string Message { get; internal set; }
            public IReadOnlyList<string> Buttons { get; internal set; }
        }

        /// <summary>The alert or action sheet on top, or null.</summary>
        public static Dialog OpenDialog { get { Refresh(); return dialogs.LastOrDefault(); } }

        /// <summary>Answers the open dialog with one of its buttons and runs what the app does next.</summary>
        public static void Answer(string button)
        {
            var d = dialogs.Last();
            dialogs.Remove(d);
            d.Reply(button);
            RunUntilIdle();
        }

        static void Open(string title, string message, IEnumerable<string> buttons, Action<string> reply)
        {
            var dialog = new Dialog { Title = title, Message = message, Buttons = buttons.Where(b => b != null).ToList(), Reply = reply };
            if (IsMainThread) dialogs.Add(dialog);
            else Post(() => dialogs.Add(dialog));
        }

        internal static void Show(Xamarin.Forms.Application app)
        {
            Platform.ReleaseAllBut(new XPage[0]);
            visible.Clear();
            dialogs.Clear();
            Mark(app.MainPage);
            Post(Refresh);
        }

        internal static bool GoBack()
        {
            var main = Xamarin.Forms.Application.Current?.MainPage;
            if (main == null) return false;
            var modal = main.Navigation.ModalStack;
            if (modal.Count == 0) return main.SendBackButtonPressed();
            if (!modal[modal.Count - 1].SendBackButtonPressed()) main.Navigation.PopModalAsync();
            return true;
        }

        static IEnumerable<XPage> Inner(XPage p) => p switch
        {
            NavigationPage n => n.Navigation.NavigationStack,
            FlyoutPage f => new[] { f.Flyout, f.Detail },
            TabbedPage t => t.Children,
            _ => Enumerable.Empty<XPage>(),
        };

        static XPage Shown(XPage p) => p switch
        {
            NavigationPage n => n.CurrentPage,
            FlyoutPage f => f.Detail,
            TabbedPage t => t.CurrentPage,
            _ => null,
        };

        // Marks the page and those inside it as shown by the platform; collects them into the list when one is given.
        static void Mark(XPage p, List<XPage> into = null)
        {
            if (p == null) return;
            p.IsPlatformEnabled = true;
            into?.Add(p);
            foreach (var c in Inner(p).ToList()) Mark(c, into);
        }

        static void Chain(XPage p, List<XPage> into)
        {
            for (; p != null; p = Shown(p)) into.Add(p);
        }

        static void Refresh()
        {
            if (refreshing) return;
            refreshing = true;
            try
            {
                for (int i = 0; i < 10 && RefreshOnce(); i++) { }
            }
            finally { refreshing = false; }
        }

        static bool RefreshOnce()
        {
            var main = Xamarin.Forms.Application.Current?.MainPage;
            var now = new List<XPage>();
            var pages = new List<XPage>();
            if (main != null)
            {
                var modal = main.Navigation.ModalStack;
                Mark(main, pages);
                foreach (var m in modal) Mark(m, pages);
                Chain(modal.LastOrDefault(m => !(m is PopupPage)) ?? main, now);
                foreach (var popup in modal.OfType<PopupPage>()) Chain(popup, now);
            }
            if (now.SequenceEqual(visible)) return false;
            var gone = visible.Where(p => !now.Contains(p)).Reverse().ToList();
            visible = now;
            gone.ForEach(p => p.SendDisappearing());
            now.ForEach(p => p.SendAppearing());
            Platform.ReleaseAllBut(pages);
            now.ForEach(p => Platform.Render(p, Activity));
            return true;
        }

        // ---- Maps: the pins the app's map renderer put on a map, and a finger on one.
        public static IReadOnlyList<Android.Gms.Maps.Model.Marker> Markers(Xamarin.Forms.Maps.Map map) =>
            (Platform.GetRenderer(map) as Xamarin.Forms.Maps.Android.MapRenderer)?.Control?.Map.Markers.ToList() ?? new List<Android.Gms.Maps.Model.Marker>();

        public static void TapMarker(Xamarin.Forms.Maps.Map map, Android.Gms.Maps.Model.Marker marker)
        {
            ((Xamarin.Forms.Maps.Android.MapRenderer)Platform.GetRenderer(map)).Control.Map.Tap(marker);
            RunUntilIdle();
        }

        // ---- Biometric prompt: open until the host or a test answers it.
        static AndroidX.Biometric.BiometricPrompt.AuthenticationCallback biometricCallback;

        /// <summary>The title of the open biometric prompt, or null.</summary>
        public static string Biometric { get; private set; }

        internal static void OpenBiometric(string title, AndroidX.Biometric.BiometricPrompt.AuthenticationCallback callback)
        {
            Biometric = title;
            biometricCallback = callback;
        }

        /// <summary>true: recognised; false: not recognised (the prompt stays open); null: cancelled.</summary>
        public static void AnswerBiometric(bool? recognised)
        {
            var cb = biometricCallback;
            if (recognised != false) Biometric = null;
            Post(() =>
            {
                if (recognised == true) cb.OnAuthenticationSucceeded(new AndroidX.Biometric.BiometricPrompt.AuthenticationResult());
                else if (recognised == false) cb.OnAuthenticationFailed();
                else cb.OnAuthenticationError(13, "Cancel");
            });
            RunUntilIdle();
        }

        // ---- Location: the fix the device reports to the app's location listeners.
        public static void SetLocation(double latitude, double longitude, double accuracy = 5) =>
            Xam.Forms.Labs.Droid.Services.Geolocation.Geolocator.Move(new Xam.Forms.Labs.Services.Geolocation.Position { Latitude = latitude, Longitude = longitude, Accuracy = accuracy });
    }
}
