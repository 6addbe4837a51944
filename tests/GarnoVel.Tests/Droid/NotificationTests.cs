/*
 * Checks that a push whose keys carry a "data." prefix is read under the plain keys. The message
 * text appears in an in-app notification dialog and no system notification is left behind.
 */
using System.Collections.Generic;
using Android.App;
using Xunit;

namespace GarnoVel.Tests.Droid
{
    [Collection("Device")]
    public class NotificationTests
    {
        [Fact]
        public void PushKeysSentWithTheDataPrefixAreReadWithoutIt()
        {
            Phone.Start();
            Phone.LogInAnn();
            DeviceScreen.Push(new Dictionary<string, string> { ["data.title"] = "Payment", ["data.message"] = "Due Friday" });
            DeviceScreen.RunUntil(() => DeviceScreen.OpenDialog != null);
            Phone.Shows("*** Notification", "Due Friday");
            // The push ends up as the open dialog only, so the device's notification list must
            // stay empty.
            Assert.Empty(DeviceScreen.Notifications);
        }
    }
}
