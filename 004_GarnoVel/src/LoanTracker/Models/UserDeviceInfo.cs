/*
 * Describes a device by its type, OS and OS version, device name, app version, and a nullable
 * push-notification flag.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class UserDeviceInfo
    {
        public string DeviceType { get; set; }
        public string DeviceOs { get; set; }
        public string DeviceName { get; set; }
        public string AppVersion { get; set; }
        public string OsVersion { get; set; }
        public bool? PushNotificationsEnabled { get; set; }
    }
}
