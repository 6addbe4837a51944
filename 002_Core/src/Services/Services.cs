/*
 * Declares the contracts the shared app needs from platform code (storage, location, push,
 * biometrics, device and media access), along with the plain data classes passed through them.
 * Nothing here implements a contract. Callers obtain implementations elsewhere, as ExtendedMapView
 * does with DependencyService.Get<ILocationService>(). Inside this namespace the name Location
 * means Core.Services.Location, not the Xamarin.Essentials type of the same name.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Core.Services
{
    public interface IAppPropertyStore
    {
        void Save<T>(string key, T value);
        void SaveObject<T>(string key, T value) where T : class;
        T GetObject<T>(string key) where T : class;
        /// <summary>
        /// defaultValue is optional. When a caller omits it, it falls back to default(T), such as
        /// 0, false or null.
        /// </summary>
        T GetValueOrDefault<T>(string key, T defaultValue = default(T));
        bool GetBool(string key);
        int GetInt(string key);
        string GetString(string key);
        double GetDouble(string key);
        void Delete(string key);
    }

    public interface IAccountStore
    {
        T Get<T>(string key, string serviceId);
        void Save<T>(string key, T value, string serviceId);
    }

    public interface ILocationService
    {
        event EventHandler<Location> OnLocationUpdated;
        bool IsServiceAvailable { get; }
        Location GetLocation();
        void Init();
    }

    /// <summary>
    /// A mutable position. ILocation exposes only the two coordinates, so Accuracy is hidden when a
    /// Location is passed as an ILocation.
    /// </summary>
    public class Location : ILocation
    {
        public Location() { }

        /// <summary>
        /// Leaves Accuracy at 0, just as the parameterless constructor leaves every property at 0.
        /// </summary>
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public double Accuracy { get; set; }

        /// <summary>
        /// Interpolation uses the current culture. So new Location(1.5, 2) prints "Location 1.5, 2
        /// (accuracy 0)" where the decimal mark is a point, and 1,5 where it is a comma.
        /// </summary>
        public override string ToString() => $"Location {Latitude}, {Longitude} (accuracy {Accuracy})";
    }

    public interface ILocation
    {
        double Latitude { get; }
        double Longitude { get; }
    }

    /// <summary>
    /// The type of the items ExtendedMapView takes as its Source.
    /// </summary>
    public interface IMapLocationInfo : ILocation
    {
        string PinTitle { get; }
        string PinSubTitle { get; }
        Action OnSelected { get; }
    }

    public interface INotificationService
    {
        bool AppIsInBackground { get; set; }
        void Initialize(string appProjectNumber);
        void RegisterConfigurationData(string url, string key);
        void RegisterForAzurePush(string[] tags);
        void UnregisterForAzurePush();
        event EventHandler<PushNotification> NotificationReceived;
        event EventHandler<string> RegistrationComplete;
    }

    public class PushNotification
    {
        public PushNotification() { }

        /// <summary>From a push's data: the "title" and "message" entries.</summary>
        public PushNotification(IDictionary<string, string> data)
        {
            // A missing key leaves its property null rather than failing. A null data dictionary
            // throws NullReferenceException here.
            data.TryGetValue("title", out var title);
            data.TryGetValue("message", out var message);
            Title = title;
            Message = message;
        }

        public string Title { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Neither constructor sets this, so it stays false until a caller assigns it.
        /// </summary>
        public bool ReceivedInBackground { get; set; }
    }

    public interface IBiometrics
    {
        /// <summary>
        /// onCancel may be omitted, in which case implementations receive null for it.
        /// </summary>
        void Authenticate(Action onSuccess, Action<string> onFailure, Action onCancel = null);
        string GetBiometricName();
        bool IsBiometricsOnDevice();
    }

    public interface IDeviceInformation
    {
        string GetDeviceName();
        string GetOsVersion();
        void OpenAppSettings();
    }

    public interface IDeviceIdService
    {
        string GetUniqueDeviceId();
    }

    public interface IDevice
    {
        string DeviceName();
    }

    public interface IImageCompressionService
    {
        byte[] CompressImage(byte[] imageData, int compressionPercentage, int maxFileSizeInKb);
    }

    public interface ISQLite
    {
        /// <summary>
        /// Every caller that passes no name gets a connection for the same file name,
        /// applicationDb.db3.
        /// </summary>
        SQLite.SQLiteConnection GetConnection(string dbName = "applicationDb.db3");
    }

    public interface IMediaService
    {
        Task<MediaResult> PickPhotoAsync();
        Task<MediaResult> TakePhotoAsync();
        Task<MediaResult> PickFileAsync(IEnumerable<string> iOsAcceptableList, IEnumerable<string> androidAcceptableList);
    }

    public class MediaResult
    {
        public string ContentType { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        public byte[] Source { get; set; }
        public PermissionGrant Permission { get; set; }
    }

    public class PermissionGrant
    {
        /// <summary>
        /// PermissionStatus is the Xamarin.Essentials enum, so it carries that library's values
        /// such as Granted and Denied.
        /// </summary>
        public PermissionStatus PermissionStatus { get; set; }
        public PermissionsEnum Permission { get; set; }
    }

    public enum PermissionsEnum { Camera, Storage }

    public interface IFileManager
    {
        string GetLocalFolder();
        long GetFileSize(string path);
    }

    public interface IPreviewFile
    {
        void Preview(string fileUri, string title);
    }

    public interface ISoundService
    {
        void PlaySystemSound(eSystemSound sound);
    }

    /// <summary>
    /// Only one sound is defined, so PlaySystemSound currently has a single possible argument.
    /// </summary>
    public enum eSystemSound { Note3 }
}
