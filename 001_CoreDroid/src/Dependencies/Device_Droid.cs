/*
 * Exposes the device's model string from Android's build properties as the IDevice implementation
 * for shared code.
 */
using Android.OS;
using Core.Services;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Dependencies.Device_Droid))]
namespace Core.Droid.Dependencies
{
    public class Device_Droid : IDevice
    {
        public string DeviceName()
        {
            return Build.Model;
        }
    }
}
