// Stand-in for Google Play services (Android.Gms.Common, .Tasks, .Maps), Firebase (Messaging, Analytics) and the Azure notification hub (WindowsAzure.Messaging).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Gms.Common
{
    public static class ConnectionResult
    {
        public const int Success = 0;
        public const int ServiceMissing = 1;
    }

    public class GoogleApiAvailability : Java.Lang.Object
    {
        public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability();
        public int IsGooglePlayServicesAvailable(Context context) => DeviceScreen.PlayServices ? ConnectionResult.Success : ConnectionResult.ServiceMissing;
        /// <summary>
        /// Only SERVICE_MISSING counts as resolvable in this stub, whereas Play services also
        /// treats codes such as a required update or disabled services as resolvable.
        /// </summary>
        public bool IsUserResolvableError(int errorCode) => errorCode == ConnectionResult.ServiceMissing;
        public string GetErrorString(int errorCode) => errorCode == ConnectionResult.ServiceMissing ? "SERVICE_MISSING" : "SUCCESS";
    }
}

namespace Android.Gms.Tasks
{
    public interface IOnSuccessListener
    {
        void OnSuccess(Java.Lang.Object result);
    }

    public class Task : Java.Lang.Object
    {
        readonly Func<Java.Lang.Object> result;
        internal Task(Func<Java.Lang.Object> result) { this.result = result; }

        /// <summary>The result is delivered on the main thread, as Play services does.</summary>
        public Task AddOnSuccessListener(IOnSuccessListener listener)
        {
            DeviceScreen.Post(() => listener.OnSuccess(result()));
            return this;
        }
    }
}

namespace Android.Gms.Maps
{
    using Android.Gms.Maps.Model;

    public interface IOnMapReadyCallback
    {
        void OnMapReady(GoogleMap googleMap);
    }

    public class CameraUpdate : Java.Lang.Object
    {
        internal LatLng Target;
    }

    public static class CameraUpdateFactory
    {
        /// <summary>
        /// The zoom is ignored in this stub and only the target is kept, whereas in Play services
        /// the update also sets the camera's zoom level.
        /// </summary>
        public static CameraUpdate NewLatLngZoom(LatLng latLng, float zoom) => new CameraUpdate { Target = latLng };
        public static CameraUpdate NewLatLng(LatLng latLng) => new CameraUpdate { Target = latLng };
    }

    public class MapView : Android.Views.ViewGroup
    {
        internal readonly GoogleMap Map = new GoogleMap();
        public MapView(Context context) : base(context) { }
        /// <summary>The map is handed over on the main thread once it is ready, as Play services does.</summary>
        public void GetMapAsync(IOnMapReadyCallback callback) => DeviceScreen.Post(() => callback.OnMapReady(Map));
    }

    /// <summary>Keeps its markers; a tap on one (DeviceScreen.TapMarker) opens the info window and taps it (the info-window
    /// click listener, or the InfoWindowClick event).</summary>
    public class GoogleMap : Java.Lang.Object
    {
        internal readonly List<Marker> Markers = new List<Marker>();
        Action<Marker> infoWindowClick;
        EventHandler<InfoWindowClickEventArgs> infoWindowClicked;

        public CameraPosition CameraPosition { get; private set; } = new CameraPosition(new LatLng(0, 0));
        public event EventHandler<InfoWindowClickEventArgs> InfoWindowClick
        {
            add { infoWindowClicked += value; infoWindowClick = m => infoWindowClicked?.Invoke(this, new InfoWindowClickEventArgs { Marker = m }); }
            remove => infoWindowClicked -= value;
        }

        public void AnimateCamera(CameraUpdate update) => CameraPosition = new CameraPosition(update.Target);
        public void SetOnInfoWindowClickListener(IOnInfoWindowClickListener listener) => infoWindowClick = listener == null ? null : listener.OnInfoWindowClick;
        public void Clear() => Markers.Clear();
        public Marker AddMarker(MarkerOptions options)
        {
            var marker = new Marker { Position = options.Position, Title = options.Title, Snippet = options.Snippet };
            Markers.Add(marker);
            return marker;
        }

        internal void Tap(Marker marker) => infoWindowClick?.Invoke(marker);

        public class InfoWindowClickEventArgs : EventArgs
        {
            public Marker Marker { get; set; }
        }

        public interface IInfoWindowAdapter
        {
            Android.Views.View GetInfoContents(Marker marker);
            Android.Views.View GetInfoWindow(Marker marker);
        }

        public interface IOnMarkerClickListener
        {
            bool OnMarkerClick(Marker marker);
        }

        public interface IOnInfoWindowClickListener
        {
            void OnInfoWindowClick(Marker marker);
        }
    }
}

namespace Android.Gms.Maps.Model
{
    public class LatLng : Java.Lang.Object
    {
        /// <summary>As on Android, the latitude is clamped to [-90, 90] and the longitude wrapped into [-180, 180).</summary>
        public LatLng(double latitude, double longitude)
        {
            Latitude = Math.Max(-90, Math.Min(90, latitude));
            Longitude = longitude >= -180 && longitude < 180 ? longitude : ((longitude + 180) % 360 + 360) % 360 - 180;
        }
        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class CameraPosition : Java.Lang.Object
    {
        public CameraPosition(LatLng target) { Target = target; }
        public LatLng Target { get; }
    }

    public class Marker : Java.Lang.Object
    {
        public LatLng Position { get; set; }
        public string Title { get; set; }
        public string Snippet { get; set; }
    }

    public class BitmapDescriptor : Java.Lang.Object { }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromResource(int resourceId) => new BitmapDescriptor();
    }

    public class MarkerOptions : Java.Lang.Object
    {
        internal LatLng Position;
        internal string Title, Snippet;
        public MarkerOptions SetPosition(LatLng position) { Position = position; return this; }
        public MarkerOptions SetTitle(string title) { Title = title; return this; }
        public MarkerOptions SetSnippet(string snippet) { Snippet = snippet; return this; }
        /// <summary>
        /// Anchor and icon are dropped here, whereas Play services draws the marker with them.
        /// </summary>
        public MarkerOptions Anchor(float u, float v) => this;
        public MarkerOptions SetIcon(BitmapDescriptor icon) => this;
    }
}

namespace Firebase.Messaging
{
    public class RemoteMessage : Java.Lang.Object
    {
        public RemoteMessage(IDictionary<string, string> data) { Data = data; }
        public IDictionary<string, string> Data { get; }
    }

    public class FirebaseMessagingService : Service
    {
        public virtual void OnMessageReceived(RemoteMessage p0) { }
        public virtual void OnNewToken(string p0) { }

        /// <summary>As Firebase does at start, gives a token the app has not had yet to the app's messaging services.</summary>
        internal static void DeliverNewToken(System.Reflection.Assembly app, string token)
        {
            foreach (var service in Services(app)) service.OnNewToken(token);
        }

        /// <summary>A data message reaches the app's messaging services, in foreground or background.</summary>
        internal static void Deliver(System.Reflection.Assembly app, IDictionary<string, string> data)
        {
            foreach (var service in Services(app)) service.OnMessageReceived(new RemoteMessage(data));
        }

        static IEnumerable<FirebaseMessagingService> Services(System.Reflection.Assembly app) =>
            app.GetTypes().Where(t => t.IsSubclassOf(typeof(FirebaseMessagingService)) && !t.IsAbstract).Select(t => (FirebaseMessagingService)Activator.CreateInstance(t));
    }

    public class FirebaseMessaging : Java.Lang.Object
    {
        public static FirebaseMessaging Instance { get; } = new FirebaseMessaging();
        public Android.Gms.Tasks.Task GetToken() => new Android.Gms.Tasks.Task(() => DeviceScreen.PushToken);
    }
}

namespace Firebase.Analytics
{
    public class FirebaseAnalytics : Java.Lang.Object
    {
        public static FirebaseAnalytics GetInstance(Context context) => new FirebaseAnalytics();
        /// <summary>
        /// These do nothing in this stub, whereas Firebase records the events, user id and
        /// properties for Analytics.
        /// </summary>
        public void LogEvent(string name, Bundle parameters) { }
        public void SetUserId(string id) { }
        public void SetUserProperty(string name, string value) { }

        public static class Param
        {
            public const string ScreenName = "screen_name";
            public const string ScreenClass = "screen_class";
        }

        public static class Event
        {
            public const string ScreenView = "screen_view";
        }
    }
}

namespace WindowsAzure.Messaging
{
    public class NotificationHub : Java.Lang.Object
    {
        public NotificationHub(string notificationHubPath, string connectionString, Context context) { }

        /// <summary>Records the registration on the device screen, where tests read it.</summary>
        public void Register(string pnsHandle, params string[] tags)
        {
            lock (DeviceScreen.PushRegistrations) DeviceScreen.PushRegistrations.Add(new KeyValuePair<string, string[]>(pnsHandle, tags));
        }
    }
}
