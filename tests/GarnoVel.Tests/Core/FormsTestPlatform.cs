using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GarnoVel.Tests.Core
{
    /// <summary>The least platform Forms needs to create an Application and navigate, for the Core tests.</summary>
    sealed class FormsTestPlatform : IPlatformServices, ISystemResourcesProvider
    {
        /// <summary>
        /// Call this before any Application or page is created; Forms reads Device.PlatformServices
        /// when it builds them.
        /// </summary>
        public static void Init()
        {
            Device.PlatformServices = new FormsTestPlatform();
            DependencyService.RegisterSingleton<ISystemResourcesProvider>(new FormsTestPlatform());
        }

        /// <summary>
        /// Main-thread work runs inline, so navigation has finished when the awaited call returns.
        /// </summary>
        public bool IsInvokeRequired => false;
        public OSAppTheme RequestedTheme => OSAppTheme.Light;
        public string RuntimePlatform => Device.Android;
        public void BeginInvokeOnMainThread(Action action) => action();
        /// <summary>
        /// A test that needs a ticker, a web stream or isolated storage fails here with
        /// NotSupportedException.
        /// </summary>
        public Ticker CreateTicker() => throw new NotSupportedException();
        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
        public string GetHash(string input) => input;
        public string GetMD5Hash(string input) => input;
        public Color GetNamedColor(string name) => Color.Default;
        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
        /// <summary>
        /// Every view measures as 100 by 40, so layout sizes in these tests are not real.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 40));
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        public void OpenUriAction(Uri uri) { }
        public void QuitApplication() { }
        /// <summary>
        /// Timers never fire.
        /// </summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback) { }
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
