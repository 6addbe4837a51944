// Stand-in for Xamarin.Forms.Platform.Android's start-up: ExportRenderer, Forms.SetFlags/Init and the platform services Forms runs on.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    public static class Forms
    {
        public static void SetFlags(params string[] flags) => Device.SetFlags(flags);

        /// <summary>Makes the calling thread the main thread, gives every thread the device's locale (the invariant culture
        /// where .NET knows no culture of that name), makes the app's files folder its Personal folder (as Android does),
        /// loads the app's assemblies and registers their
        /// [assembly: Dependency] types afresh for each interface they implement (as a new process would find them),
        /// and sets up Device as the Android platform does.</summary>
        public static void Init(global::Android.Content.Context activity, global::Android.OS.Bundle bundle)
        {
            global::Android.App.DeviceScreen.BindMainThread();
            try
            {
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(Java.Util.Locale.Default.ToString().Replace('_', '-'));
            }
            catch (CultureNotFoundException)
            {
                CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = CultureInfo.InvariantCulture;
            }
            Environment.SetEnvironmentVariable("XDG_DOCUMENTS_DIR", activity.FilesDir.AbsolutePath);
            foreach (var name in activity.GetType().Assembly.GetReferencedAssemblies())
                Assembly.Load(name);
            var register = typeof(DependencyService).GetMethods().First(m => m.Name == "Register" && m.GetGenericArguments().Length == 2);
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
                foreach (var d in a.GetCustomAttributesData().Where(d => d.AttributeType == typeof(DependencyAttribute)))
                    foreach (var type in ((Type)d.ConstructorArguments[0].Value).GetInterfaces())
                        register.MakeGenericMethod(type, (Type)d.ConstructorArguments[0].Value).Invoke(null, null);
            Device.PlatformServices = new PlatformServices();
            Device.Info = new ScreenInfo();
            // Fixed to Phone here; Forms on Android picks Phone, Tablet or TV from the screen
            // width and UI mode.
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
        }

        sealed class SystemResourcesProvider : ISystemResourcesProvider
        {
            /// <summary>
            /// Empty here, so Device.Styles keys such as TitleStyle find nothing; Forms on Android
            /// fills them with the platform's text styles.
            /// </summary>
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }

        sealed class ScreenInfo : DeviceInfo
        {
            /// <summary>
            /// A fixed 720 by 1280 screen at scale 2; Forms on Android reads these from the display
            /// metrics.
            /// </summary>
            public override Size PixelScreenSize => new Size(720, 1280);
            public override Size ScaledScreenSize => new Size(360, 640);
            public override double ScalingFactor => 2;
        }

        /// <summary>No animation frames on this screen: animations end at once.</summary>
        sealed class NoTicker : Ticker
        {
            public override bool SystemEnabled => false;
            protected override void EnableTimer() { }
            protected override void DisableTimer() { }
        }

        sealed class PlatformServices : IPlatformServices
        {
            public bool IsInvokeRequired => !global::Android.App.DeviceScreen.IsMainThread;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;
            public string RuntimePlatform => Device.Android;
            public void BeginInvokeOnMainThread(Action action) => global::Android.App.DeviceScreen.Post(action);
            public Ticker CreateTicker() => new NoTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);
            public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new HttpClient().GetStreamAsync(uri, cancellationToken);
            public IIsolatedStorageFile GetUserStoreForApplication() => new Storage();

            // The app's own storage (UriImageSource keeps its image cache there): a folder in the temp directory.
            sealed class Storage : IIsolatedStorageFile
            {
                static string At(string path) => Path.Combine(Path.GetTempPath(), "garnovel-app", path);
                public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(At(path)));
                public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(At(path)));
                public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(At(path)));
                public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTimeUtc(At(path)));
                public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => Task.FromResult<Stream>(File.Open(At(path), mode, access));
                public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => Task.FromResult<Stream>(File.Open(At(path), mode, access, share));
            }
            /// <summary>
            /// Only recorded here; Forms on Android starts an ACTION_VIEW activity for the URI.
            /// </summary>
            public void OpenUriAction(Uri uri) { lock (global::Android.App.DeviceScreen.OpenedUris) global::Android.App.DeviceScreen.OpenedUris.Add(uri); }
            public void QuitApplication() => Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity?.Finish();
            /// <summary>
            /// No view is measured: each size is 40 high and as wide as the constraint, or 100 when
            /// unbounded; Forms on Android measures the renderer's native view.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) =>
                new SizeRequest(new Size(double.IsInfinity(widthConstraint) ? 100 : widthConstraint, 40));

            /// <summary>
            /// Ignores the element type and useOldSizes, which Forms on Android uses to choose
            /// sizes.
            /// </summary>
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => size switch
            {
                NamedSize.Micro => 10, NamedSize.Small => 12, NamedSize.Medium => 16, NamedSize.Large => 20,
                NamedSize.Header => 24, NamedSize.Title => 22, NamedSize.Subtitle => 18, NamedSize.Caption => 12,
                _ => 14,
            };

            /// <summary>The callback runs on the main thread after each interval until it returns false.</summary>
            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => global::Android.App.DeviceScreen.Post(() =>
                {
                    if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else timer.Dispose();
                }), null, interval, Timeout.InfiniteTimeSpan);
            }
        }
    }
}
