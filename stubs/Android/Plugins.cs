// Stand-in for the Android parts of the plugins: Xamarin.Essentials.Platform, Plugin.CurrentActivity, UserDialogs.Init, Rg Popup, XCT.Init, XLabs' AndroidDevice and Geolocator, Plugin.Media's camera.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Xam.Forms.Labs.Services;
using Xam.Forms.Labs.Services.Geolocation;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        /// <summary>
        /// Both are empty in this stub, whereas in Xamarin.Essentials Init keeps the activity and
        /// the result completes pending permission requests.
        /// </summary>
        public static void Init(Activity activity, Bundle bundle) { }
        public static void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults) { }
    }
}

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
    }

    public static class CrossCurrentActivity
    {
        public static ICurrentActivity Current { get; } = new CurrentActivity();

        sealed class CurrentActivity : ICurrentActivity
        {
            public Activity Activity { get; set; }
        }
    }
}

namespace Acr.UserDialogs
{
    public static class UserDialogsAndroid
    {
        extension(UserDialogs)
        {
            public static void Init(Activity activity) { }
        }
    }
}

namespace Rg.Plugins.Popup
{
    public static class Popup
    {
        public static void Init(Android.Content.Context context) { }

        /// <summary>The top popup takes the back press (and closes unless it handles it); with none open the handler runs.</summary>
        public static bool SendBackPressed(Action backPressedHandler = null)
        {
            var stack = Services.PopupNavigation.Instance.PopupStack;
            if (stack.Count == 0)
            {
                backPressedHandler?.Invoke();
                return false;
            }
            if (!stack[stack.Count - 1].SendBackButtonPressed()) Services.PopupNavigation.Instance.PopAsync();
            return true;
        }
    }
}

namespace Xamarin.CommunityToolkit.Helpers
{
    public static class XCT
    {
        public static void Init() { }
    }
}

namespace Xam.Forms.Labs
{
    public class AndroidDevice : IDevice
    {
        public static IDevice CurrentDevice { get; } = new AndroidDevice();
        public IPhoneService PhoneService { get; set; }
        public IDisplay Display { get; } = new AndroidDisplay();
        public string Name => Build.Model;

        sealed class AndroidDisplay : IDisplay { }
    }
}

namespace Xam.Forms.Labs.Droid.Services.Geolocation
{
    /// <summary>Reports the fix that DeviceScreen.SetLocation gives, while location is on and permitted.</summary>
    public class Geolocator
    {
        static readonly List<Geolocator> listening = new List<Geolocator>();
        internal static Position Current;

        public double DesiredAccuracy { get; set; }
        public bool IsGeolocationAvailable => true;
        public bool IsGeolocationEnabled => DeviceScreen.LocationOn &&
            (DeviceScreen.Granted.Contains(Android.Manifest.Permission.AccessFineLocation) || DeviceScreen.Granted.Contains(Android.Manifest.Permission.AccessCoarseLocation));
        public event EventHandler<PositionEventArgs> PositionChanged;

        public void StartListening(int minTime, double minDistance)
        {
            lock (listening) listening.Add(this);
        }

        /// <summary>
        /// The timeout is ignored here and the answer is immediate, whereas the plugin waits up to
        /// that time for a fix.
        /// </summary>
        public Task<Position> GetPositionAsync(int timeoutMilliseconds) =>
            Task.FromResult(IsGeolocationEnabled ? Current : null);

        internal static void Move(Position position)
        {
            Current = position;
            List<Geolocator> all;
            lock (listening) all = new List<Geolocator>(listening);
            foreach (var g in all)
                if (g.IsGeolocationEnabled) DeviceScreen.Post(() => g.PositionChanged?.Invoke(g, new PositionEventArgs(position)));
        }
    }
}

namespace Plugin.Media
{
    /// <summary>The device's camera: the photo it takes is the file at DeviceScreen.PickedFile (null: the user cancels).</summary>
    sealed class AndroidCamera : Abstractions.IMedia
    {
        [ModuleInitializer]
        internal static void OnThisDevice() => CrossMedia.Current = new AndroidCamera();

        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;
        public Task<bool> Initialize() => Task.FromResult(true);
        public Task<Abstractions.MediaFile> TakePhotoAsync(Abstractions.StoreCameraMediaOptions options, CancellationToken token = default) =>
            Task.FromResult(DeviceScreen.PickedFile is string path ? new Abstractions.MediaFile(path, () => File.OpenRead(path)) : null);
    }
}
