/*
 * Supplies a device identifier by reading the ANDROID_ID value from Android's secure settings.
 */
using Android.App;
using Android.Provider;
using Core.Services;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.DeviceIdService))]
namespace Core.Droid.Services
{
    public class DeviceIdService : IDeviceIdService
    {
        public string GetUniqueDeviceId()
        {
            // On Android 8.0 and later this value differs per app signing key and user, and it
            // changes after a factory reset.
            string deviceId = Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
            return deviceId;
        }
    }
}
