/*
 * Reports to shared code whether the user currently allows this app's notifications on Android.
 * The assembly attribute below registers the class with Xamarin.Forms DependencyService.
 */
using Android.App;
using AndroidX.Core.App;
using GarnoVel.LoanTracker.Interfaces;
using GarnoVel.LoanTracker.Droid.Notifications;

[assembly: Xamarin.Forms.Dependency(typeof(GarnoVel.LoanTracker.Droid.Notifications.NotificationsInterface))]
namespace GarnoVel.LoanTracker.Droid.Notifications
{
    public class NotificationsInterface : INotificationsInterface
    {
        public bool registeredForNotifications()
        {
            // Reads the setting fresh on every call, so a change made in system settings shows up
            // at the next check.
            return NotificationManagerCompat.From(Application.Context).AreNotificationsEnabled();
        }
    }
}
