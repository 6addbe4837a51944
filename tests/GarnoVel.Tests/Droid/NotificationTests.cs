using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Core.Droid.Notifications;
using Core.Services;
using Firebase.Messaging;
using Notifications;
using ObnoLin.Droid.Notifications;
using Xunit;

namespace GarnoVel.Tests.Droid
{
    [Collection("Device")]
    public class NotificationTests
    {
        static void Receive(string title) =>
            new SelriniaFirebaseNotificationService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string> { { "data.title", title }, { "message", "Due Friday" } }));

        [Fact]
        public void PushGoesToTheAppInForegroundAndToTheDeviceInBackground()
        {
            TestActivity.Start();
            NotificationListener.StopListening();
            SpinWait.SpinUntil(() => !NotificationListener.Running, 3000);
            var service = new NotificationService();

            Receive("Payment");
            var queued = NotificationListener.RetreiveNotification();
            Assert.Equal(("Payment", "Due Friday"), (queued.Title, queued.Message));
            Assert.Null(NotificationListener.RetreiveNotification());

            service.AppIsInBackground = true;
            Receive("Late");
            Assert.Null(NotificationListener.RetreiveNotification());
            Assert.Equal("Late", DeviceScreen.Notifications.Single().Title);

            PushNotification handed = null;
            service.NotificationReceived += (s, p) => handed = p;
            service.InternalHandleIncomingNotification(queued);
            Assert.True(handed.ReceivedInBackground);
        }
    }
}
