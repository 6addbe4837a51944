// Stand-in for Android.App: the application context, Activity (with host-callable lifecycle), Service, notifications.
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Views;

namespace Android.App
{
    public class Application : Context
    {
        public static Context Context { get; } = new Application();
    }

    public class Activity : Context
    {
        public LayoutInflater LayoutInflater { get; } = new LayoutInflater();
        public Window Window { get; } = new Window();
        public Context BaseContext => Application.Context;
        public bool IsFinishing { get; private set; }

        /// <summary>
        /// Unlike Android's Activity.OnCreate, this stub also sets CrossCurrentActivity's current
        /// activity, as OnResume does.
        /// </summary>
        protected virtual void OnCreate(Bundle savedInstanceState) => Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = this;
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() => Plugin.CurrentActivity.CrossCurrentActivity.Current.Activity = this;
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        public virtual void OnBackPressed() => Finish();
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [Android.Runtime.GeneratedEnum] Permission[] grantResults) { }
        /// <summary>
        /// Only sets IsFinishing; unlike on Android, no pause, stop or destroy callbacks follow.
        /// </summary>
        public void Finish() => IsFinishing = true;

        // The host's way to drive the lifecycle, as Android does.
        public void PerformCreate(Bundle savedInstanceState = null) => OnCreate(savedInstanceState);
        public void PerformStart() => OnStart();
        public void PerformRestart() => OnRestart();
        public void PerformResume() => OnResume();
        public void PerformPause() => OnPause();
        public void PerformStop() => OnStop();
        public void PerformDestroy() => OnDestroy();
    }

    public abstract class Service : Context { }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
        public bool MainLauncher { get; set; }
        public ConfigChanges ConfigurationChanges { get; set; }
        public LaunchMode LaunchMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ServiceAttribute : Attribute
    {
        public bool Exported { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { }
    }

    [Flags] public enum PendingIntentFlags { OneShot = 1073741824, Immutable = 67108864 }

    public class PendingIntent : Java.Lang.Object
    {
        public static PendingIntent GetActivity(Context context, int requestCode, Intent intent, PendingIntentFlags flags) => new PendingIntent();
    }

    [Flags] public enum NotificationFlags { AutoCancel = 16 }
    public enum NotificationImportance { Default = 3 }

    public class Notification : Java.Lang.Object
    {
        public string Title { get; private set; }
        public string Text { get; private set; }
        public NotificationFlags Flags { get; set; }

        public class Builder : Java.Lang.Object
        {
            readonly Notification n = new Notification();
            public Builder(Context context, string channelId) { }
            public Builder SetContentIntent(PendingIntent intent) => this;
            public Builder SetContentTitle(string title) { n.Title = title; return this; }
            public Builder SetContentText(string text) { n.Text = text; return this; }
            public Builder SetSmallIcon(int icon) => this;
            public Builder SetAutoCancel(bool autoCancel) { if (autoCancel) n.Flags |= NotificationFlags.AutoCancel; return this; }
            public Notification Build() => n;
        }
    }

    public class NotificationChannel : Java.Lang.Object
    {
        public NotificationChannel(string id, string name, NotificationImportance importance) { }
    }

    public class NotificationManager : Java.Lang.Object
    {
        /// <summary>
        /// Appends to DeviceScreen.Notifications and ignores the id. On Android, Notify with an id
        /// already shown replaces that notification, but here every call adds another.
        /// </summary>
        public void Notify(int id, Notification notification) { lock (DeviceScreen.Notifications) DeviceScreen.Notifications.Add(notification); }
        public void CreateNotificationChannel(NotificationChannel channel) { }
    }
}
