using Android.App;
using GarnoVel.AndroidHost;
using Xunit;

namespace GarnoVel.Tests.Droid
{
    [Collection("Device")]
    public class NotificationTests
    {
        [Fact]
        public void PushGoesToTheAppInForeground()
        {
            Phone.Start();
            Phone.LogInAnn();
            Screen.Push("Payment", "Due Friday");
            Phone.Shows("*** Notification", "Due Friday");
            Assert.Empty(DeviceScreen.Notifications);
        }
    }
}
