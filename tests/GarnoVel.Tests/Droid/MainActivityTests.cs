/*
 * Launches the Android main activity and checks that startup ends on the login page, with the
 * app's own singleton installed as the current Xamarin.Forms application. The server setting is
 * changed only for the length of the test.
 */
using System;
using Android.App;
using GarnoVel.LoanTracker.Droid;
using GarnoVel.LoanTracker.Views;
using Xunit;

namespace GarnoVel.Tests.Droid
{
    [Collection("Device")]
    public class MainActivityTests
    {
        [Fact]
        public void OnCreateEndsWithTheLoginPageShown()
        {
            var server = Environment.GetEnvironmentVariable("GARNOVEL_SERVER");
            // Keeps any server address already set; otherwise it points the app at a local
            // loopback address. The finally block puts the earlier value back, and that value is
            // null when none was set.
            Environment.SetEnvironmentVariable("GARNOVEL_SERVER", server ?? "http://127.0.0.1:9");
            try
            {
                DeviceScreen.Reset();
                DeviceScreen.Launch<MainActivity>();

                // RunUntil keeps the device loop running until the predicate holds, and the
                // assertion fails if it never does.
                Assert.True(DeviceScreen.RunUntil(() => DeviceScreen.CurrentPage is LoginPage));
                Assert.Same(App.Instance, Xamarin.Forms.Application.Current);
                DeviceScreen.Background();
            }
            finally
            {
                Environment.SetEnvironmentVariable("GARNOVEL_SERVER", server);
            }
        }
    }
}
