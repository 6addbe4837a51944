/*
 * Reports the device name, OS version and API-level checks, and opens the app's system settings
 * page, for shared code.
 */
using Xam.Forms.Labs;
using Android.OS;
using Core.Services;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.DeviceInfoService))]
namespace Core.Droid.Services
{
    public class DeviceInfoService : IDeviceInformation
    {
        public string GetDeviceName() => AndroidDevice.CurrentDevice.Name;

        /// <summary>
        /// Formats the release plus the API level, e.g. "13 (Tiramisu)" on Android 13.
        /// </summary>
        public string GetOsVersion() => $"{Build.VERSION.Release} ({Build.VERSION.SdkInt})";

        /// <summary>
        /// True for every API level below 28, so it covers Oreo and all earlier releases.
        /// </summary>
        public bool IsAndroidOsOreoAndLower() => Build.VERSION.SdkInt < BuildVersionCodes.P;
        public bool IsAndroidOs33AndHigher() => Build.VERSION.SdkInt >= BuildVersionCodes.Tiramisu;

        public void OpenAppSettings() => global::Xamarin.Essentials.AppInfo.ShowSettingsUI();
    }
}
