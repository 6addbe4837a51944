// Stand-in for Android.Content (Context, Intent, shared preferences, dialogs), Android.Content.PM and Android.Content.Res.
using System;
using System.Collections.Generic;
using Android.Content.PM;
using Android.Content.Res;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string NotificationService = "notification";

        public ContentResolver ContentResolver { get; } = new ContentResolver();
        public PackageManager PackageManager { get; } = new PackageManager();
        public string PackageName => "com.garnovel.loantracker";
        public Context ApplicationContext => Android.App.Application.Context;
        public AssetManager Assets { get; } = new AssetManager();
        public Resources Resources { get; } = new Resources();
        public Java.Util.Concurrent.IExecutor MainExecutor => AndroidX.Core.Content.ContextCompat.GetMainExecutor(this);

        public Java.IO.File FilesDir => new Java.IO.File(System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "garnovel-device", "files")).FullName);

        /// <summary>The device opens what the intent points at; DeviceScreen.OpenedUris records it.</summary>
        public void StartActivity(Intent intent)
        {
            // Android resolves and starts an activity; here an intent without Data does nothing at
            // all.
            if (intent.Data != null) lock (Android.App.DeviceScreen.OpenedUris) Android.App.DeviceScreen.OpenedUris.Add(new Uri(intent.Data.ToString()));
        }

        /// <summary>
        /// Any other service name gives null here, where Android returns that system service.
        /// </summary>
        public Java.Lang.Object GetSystemService(string name) =>
            name == NotificationService ? new Android.App.NotificationManager() : null;
    }

    public class ContentResolver : Java.Lang.Object { }

    [Flags] public enum ActivityFlags { GrantReadUriPermission = 1, NewTask = 268435456 }

    public class Intent : Java.Lang.Object
    {
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionView = "android.intent.action.VIEW";

        public Intent(Context context, Type type) { }
        public Intent(string action) { }
        public Intent(string action, Android.Net.Uri uri) { Data = uri; }
        public Android.Net.Uri Data { get; private set; }

        public Intent SetDataAndType(Android.Net.Uri data, string type) { Data = data; return this; }
        public Intent AddFlags(ActivityFlags flags) => this;
        /// <summary>
        /// Returns the target itself; Android wraps it in a new chooser intent.
        /// </summary>
        public static Intent CreateChooser(Intent target, string title) => target;
    }

    public interface ISharedPreferences
    {
        string GetString(string key, string defValue);
        bool GetBoolean(string key, bool defValue);
        int GetInt(string key, int defValue);
        float GetFloat(string key, float defValue);
        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutString(string key, string value);
        ISharedPreferencesEditor PutBoolean(string key, bool value);
        ISharedPreferencesEditor PutInt(string key, int value);
        ISharedPreferencesEditor PutFloat(string key, float value);
        ISharedPreferencesEditor Remove(string key);
        bool Commit();
    }

    /// <summary>In-memory preferences; an editor's changes show only after Commit, and a typed getter
    /// throws on a value stored with another type, as on a device.</summary>
    internal sealed class SharedPreferences : ISharedPreferences
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        T Get<T>(string key, T defValue) { lock (Values) return !Values.TryGetValue(key, out var v) ? defValue : v is T t ? t : throw new Java.Lang.ClassCastException(); }
        public string GetString(string key, string defValue) => Get(key, defValue);
        public bool GetBoolean(string key, bool defValue) => Get(key, defValue);
        public int GetInt(string key, int defValue) => Get(key, defValue);
        public float GetFloat(string key, float defValue) => Get(key, defValue);
        public ISharedPreferencesEditor Edit() => new Editor(this);

        sealed class Editor : ISharedPreferencesEditor
        {
            readonly SharedPreferences prefs;
            readonly List<Action<Dictionary<string, object>>> changes = new List<Action<Dictionary<string, object>>>();
            public Editor(SharedPreferences prefs) { this.prefs = prefs; }

            ISharedPreferencesEditor Put(string key, object value)
            {
                changes.Add(v => { if (value == null) v.Remove(key); else v[key] = value; });
                return this;
            }
            public ISharedPreferencesEditor PutString(string key, string value) => Put(key, value);
            public ISharedPreferencesEditor PutBoolean(string key, bool value) => Put(key, value);
            public ISharedPreferencesEditor PutInt(string key, int value) => Put(key, value);
            public ISharedPreferencesEditor PutFloat(string key, float value) => Put(key, value);
            public ISharedPreferencesEditor Remove(string key) => Put(key, null);

            public bool Commit()
            {
                // Applies changes in call order, whereas Android performs all removals before
                // puts. So Remove after Put on one key keeps the value on Android but drops it
                // here.
                lock (prefs.Values) changes.ForEach(c => c(prefs.Values));
                changes.Clear();
                return true;
            }
        }
    }

    public interface IDialogInterface { }

    public interface IDialogInterfaceOnClickListener
    {
        void OnClick(IDialogInterface dialog, int which);
    }
}

namespace Android.Content.PM
{
    public enum Permission { Denied = -1, Granted = 0 }
    public enum ScreenOrientation { Portrait = 1 }
    [Flags] public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }
    public enum LaunchMode { SingleTask = 2 }
    [Flags] public enum PackageInfoFlags { }

    public class PackageManager : Java.Lang.Object
    {
        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo();
    }

    public class PackageInfo : Java.Lang.Object
    {
        public string VersionName => "1.0";
        internal long LongVersionCode => 1;
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public Android.Util.DisplayMetrics DisplayMetrics { get; } = new Android.Util.DisplayMetrics();
        public int GetIdentifier(string name, string defType, string defPackage) => 0;
        /// <summary>
        /// Returns 0 for any id, where Android throws Resources.NotFoundException for an unknown
        /// one.
        /// </summary>
        public int GetDimensionPixelSize(int id) => 0;
    }

    public class AssetManager : Java.Lang.Object { }
}
