// Stand-in for Android.Runtime, Android.Manifest, Android.Resource, Android.OS, Android.Provider and Android.Util.
using System;
using System.Collections.Generic;

namespace Android.Runtime
{
    public static class ResourceIdManager
    {
        public static void UpdateIdValues() { }
    }

    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue | AttributeTargets.Property)]
    public sealed class GeneratedEnumAttribute : Attribute { }
}

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
            public const string AccessCoarseLocation = "android.permission.ACCESS_COARSE_LOCATION";
            public const string ReadContacts = "android.permission.READ_CONTACTS";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
            public const string ReadExternalStorage = "android.permission.READ_EXTERNAL_STORAGE";
            public const string RecordAudio = "android.permission.RECORD_AUDIO";
        }
    }

    public static class Resource
    {
        public static class Drawable { }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes { Kitkat = 19, O = 26, P = 28, Tiramisu = 33 }

    public static class Build
    {
        public static string Model => "GarnoVel Device";

        public static class VERSION
        {
            public static string Release => "13";
            /// <summary>
            /// Always reports API level 33 (Tiramisu), whatever the host.
            /// </summary>
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Tiramisu;
        }
    }

    public class Bundle : Java.Lang.Object
    {
        public void PutString(string key, string value) { }
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public static class Secure
        {
            public const string AndroidId = "android_id";
            /// <summary>
            /// Gives a fixed id for AndroidId and null for every other name, unlike Android, which
            /// reads the device's settings.
            /// </summary>
            public static string GetString(Content.ContentResolver resolver, string name) => name == AndroidId ? "5e1d0a7c9b3f4a21" : null;
        }
    }

    public static class Telephony { }
}

namespace Android.Util
{
    public static class Log
    {
        /// <summary>
        /// Writes to the console instead of logcat and returns 0, where Android returns the number
        /// of bytes written.
        /// </summary>
        public static int Debug(string tag, string msg) { Console.WriteLine($"D/{tag}: {msg}"); return 0; }
    }

    public class LruCache : Java.Lang.Object
    {
        readonly int maxSize;
        readonly List<KeyValuePair<Java.Lang.Object, Java.Lang.Object>> items = new List<KeyValuePair<Java.Lang.Object, Java.Lang.Object>>();
        public LruCache(int maxSize) { this.maxSize = maxSize; }

        public Java.Lang.Object Get(Java.Lang.Object key)
        {
            var i = items.FindIndex(kv => kv.Key.Equals(key));
            if (i < 0) return null;
            var hit = items[i];
            items.RemoveAt(i);
            items.Add(hit);
            return hit.Value;
        }

        public Java.Lang.Object Put(Java.Lang.Object key, Java.Lang.Object value)
        {
            var old = Get(key);
            items.RemoveAll(kv => kv.Key.Equals(key));
            items.Add(new KeyValuePair<Java.Lang.Object, Java.Lang.Object>(key, value));
            if (items.Count > maxSize) items.RemoveAt(0);
            return old;
        }
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density { get; set; } = 2f;
    }
}
