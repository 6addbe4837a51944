namespace GarnoVel.Models
{
	/// <summary>
	/// Device and app details sent after login.
	/// </summary>
	public class UserDeviceInfo
	{
		public string DeviceType { get; set; }
		public string DeviceOs { get; set; }
		public string DeviceName { get; set; }
		public string AppVersion { get; set; }
		public string OsVersion { get; set; }
	}
}
