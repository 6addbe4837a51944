using System.Threading;
using Android;
using Android.App;
using Android.OS;
using Core.Droid.Services;
using Xunit;

namespace GarnoVel.Tests.Droid
{
    /// <summary>An activity of this assembly: Forms.Init then finds the Android projects' services.</summary>
    class TestActivity : Activity
    {
        public static void Start()
        {
            // Reset clears device state left by earlier tests before the activity is created.
            DeviceScreen.Reset();
            new TestActivity().PerformCreate();
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            // Forms.Init runs in OnCreate so the Android services can be found before any test
            // uses them.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);
        }
    }

    /// <summary>Rules of the Android device services, on the stand-in device.</summary>
    [Collection("Device")]
    public class DeviceServicesTests
    {

        class Identity { public string UserName { get; set; } public string Token { get; set; } }

        /// <summary>
        /// xUnit makes a new instance per test, so every test starts from a reset device and a new
        /// activity.
        /// </summary>
        public DeviceServicesTests() => TestActivity.Start();

        [Fact]
        public void PropertyStoreKeepsObjectsAndReadsAnotherTypeAsTheDefault()
        {
            var store = new AppPropertyStore();
            store.SaveObject("id", new Identity { UserName = "ann" });
            // The value is stored as a string, so reading it as an int gives the default 7 instead
            // of throwing.
            store.Save("count", "three");

            Assert.Equal("ann", store.GetObject<Identity>("id").UserName);
            Assert.Equal(7, store.GetValueOrDefault("count", 7));
            store.Delete("id");
            Assert.Null(store.GetObject<Identity>("id"));
        }

        [Fact]
        public void AccountStoreKeepsEachServicesIdentityApart()
        {
            var accounts = new AccountStore();
            accounts.Save("creds", new Identity { UserName = "ann", Token = "t1" }, "svc");

            // A second AccountStore reads what the first one saved, so entries live on the device,
            // not in the instance.
            var back = new AccountStore().Get<Identity>("creds", "svc");
            Assert.Equal(("ann", "t1"), (back.UserName, back.Token));
            // The same key under another service name finds nothing.
            Assert.Null(accounts.Get<Identity>("creds", "other"));
        }

        [Fact]
        public void LocationServiceTakesGoodFixesOnceLocationIsPermitted()
        {
            // Permission is refused, so the service starts unavailable and records its request in
            // Denied.
            DeviceScreen.GrantPermissions = false;
            var service = new LocationService();
            DeviceScreen.SetLocation(40.1, -75.2);
            Assert.False(service.IsServiceAvailable);
            Assert.Contains(Manifest.Permission.AccessFineLocation, DeviceScreen.Denied);

            DeviceScreen.Granted.Add(Manifest.Permission.AccessFineLocation);
            // Permission is checked again only after ResetPermissions.
            service.ResetPermissions();
            Assert.True(service.IsServiceAvailable);
            // The first fix arrives asynchronously, so the test waits up to 5 s.
            Assert.True(SpinWait.SpinUntil(() => service.GetLocation().Latitude == 40.1, 5000));

            // A fix with accuracy 80 is ignored, so the earlier latitude stays.
            DeviceScreen.SetLocation(41, -75, accuracy: 80);
            DeviceScreen.RunUntilIdle(100);
            Assert.Equal(40.1, service.GetLocation().Latitude);
            DeviceScreen.SetLocation(41, -75);
            DeviceScreen.RunUntilIdle(100);
            Assert.Equal(41, service.GetLocation().Latitude);
        }
    }
}
