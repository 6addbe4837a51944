// Stand-in for Essentials' Android DeviceInfo, DevicePlatform and MainThread: the Android stand-in's Build.VERSION and main thread.
using System;
using Android.App;
using Android.OS;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static Version Version => Version.TryParse(Build.VERSION.Release, out var v) ? v : new Version(int.Parse(Build.VERSION.Release), 0);
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string name;
        DevicePlatform(string name) { this.name = name; }

        /// <summary>
        /// Only Android and iOS exist in this stub; Essentials also defines UWP, macOS, tvOS,
        /// watchOS, Tizen and Unknown.
        /// </summary>
        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => string.Equals(name, other.name, StringComparison.Ordinal);
        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);
        public override int GetHashCode() => name == null ? 0 : name.GetHashCode();
        public override string ToString() => name ?? string.Empty;
    }

    public static class MainThread
    {
        public static void BeginInvokeOnMainThread(Action action)
        {
            if (DeviceScreen.IsMainThread) action();
            else DeviceScreen.Post(action);
        }
    }
}
