/*
 * Posts an Android status-bar notification built from a PushNotification. Subclasses supply the
 * activity to open, the icon and the context. SendLocalNotification wraps the intent in a
 * one-shot, immutable PendingIntent, builds the notification on the shared CHANNEL_ID channel, and
 * hands it to the system NotificationManager.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Core.Services;
using System;

namespace Core.Droid.Notifications
{
    public abstract class LocalNotificationBase : ILocalNotification
    {

        protected abstract Intent GetOpeningActionIntent();

        protected abstract int GetIconResource();

        protected abstract Context GetContext();

        public void SendLocalNotification(PushNotification push)
        {
            var intent = GetOpeningActionIntent();

            var ctx = GetContext();
            // OneShot lets the tap intent fire once. Immutable stops other apps from altering the
            // wrapped intent.
            var pendingIntent = PendingIntent.GetActivity(ctx, 0, intent, PendingIntentFlags.OneShot | PendingIntentFlags.Immutable);

            var appIcon = GetIconResource();

            var builder = new Notification.Builder(ctx, Constants.CHANNEL_ID)
                .SetContentIntent(pendingIntent)
                .SetContentTitle(push.Title)
                .SetContentText(push.Message)
                .SetSmallIcon(appIcon)
                .SetAutoCancel(true);
            var notification = builder.Build();
            notification.Flags = NotificationFlags.AutoCancel;

            using (var manager = Application.Context.GetSystemService(Context.NotificationService) as NotificationManager)
            {
                // Every notification is posted with id 0, so a new one replaces the one already
                // shown instead of stacking beside it.
                manager.Notify(0, notification);
            }
        }
    }
}
