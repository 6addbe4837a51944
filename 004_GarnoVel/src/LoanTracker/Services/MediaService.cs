/*
 * Gets a photo or file from the device and returns it as a MediaResult holding its bytes, path,
 * name and content type. Each public method first checks the permissions it needs and asks for any
 * that are not granted. A Denied answer ends the call with a MediaResult that carries only the
 * Permission grant. A null return means the picker or camera gave nothing back or, for the camera,
 * that taking photos is unsupported. Callers must tell these three outcomes apart: null, a
 * permission-only result, or a full result.
 */
using Core.Services;
using Core.Models;
using Plugin.Media.Abstractions;
using Plugin.Media;
using System.Threading.Tasks;
using System.IO;
using System.Collections.Generic;
using Xamarin.Essentials;

namespace GarnoVel.LoanTracker.Services
{
    public class MediaService : IMediaService
    {
        public async Task<MediaResult> PickPhotoAsync()
        {
            var status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
            // Only Denied stops here; any other status returned by the request, such as
            // Restricted, still goes on to the picker.
            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.StorageRead>();
                if (status == PermissionStatus.Denied)
                {
                    return new MediaResult
                    {
                        Permission = new PermissionGrant
                        {
                            PermissionStatus = status,
                            Permission = PermissionsEnum.Storage
                        }
                    };
                }
            }

            // A null pick returns null instead of a MediaResult.
            var choosenPhoto = await MediaPicker.PickPhotoAsync();
            if (choosenPhoto == null)
                return null;

            var mediaResult = new MediaResult()
            {
                ContentType = choosenPhoto.ContentType,
                Path = choosenPhoto.FullPath,
                Name = choosenPhoto.FileName,
            };
            // The stream is disposed when the block ends, also when an exception is thrown.
            using (var stream = await choosenPhoto.OpenReadAsync())
            {
                // The buffer is sized from the stream length up front, so the stream must report
                // its length.
                mediaResult.Source = new byte[stream.Length];
                int read, offset = 0;
                // ReadAsync may return fewer bytes than asked for, so reading loops until the
                // buffer is full or a read returns 0, e.g. 10000 bytes arriving as 4096, 4096 and
                // 1808. If the stream ends early, the rest of the buffer stays zero.
                while (offset < mediaResult.Source.Length && (read = await stream.ReadAsync(mediaResult.Source, offset, mediaResult.Source.Length - offset)) > 0)
                    offset += read;
            }

            return mediaResult;
        }

        public async Task<MediaResult> TakePhotoAsync()
        {
            await CrossMedia.Current.Initialize();

            // No permission is asked for when the device has no usable camera; null is returned.
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
                return null;

            var status = await Permissions.CheckStatusAsync<Permissions.Camera>();
            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.Camera>();
                if (status == PermissionStatus.Denied)
                {
                    return new MediaResult
                    {
                        Permission = new PermissionGrant()
                        {
                            PermissionStatus = status,
                            Permission = PermissionsEnum.Camera
                        }
                    };
                }
            }
            // Storage read access is also required after the camera grant, and its denial is
            // reported as Storage.
            status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.StorageRead>();
                if (status == PermissionStatus.Denied)
                {
                    return new MediaResult
                    {
                        Permission = new PermissionGrant
                        {
                            PermissionStatus = status,
                            Permission = PermissionsEnum.Storage
                        }
                    };
                }
            }

            var media = await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions());

            if (media == null)
                return null;

            // ContentType is the fixed string "image", and the name is taken from the saved file's
            // path.
            var mediaResult = new MediaResult()
            {
                Path = media.Path,
                Name = Path.GetFileName(media.Path),
                ContentType = "image"
            };

            using (var memorySteam = new MemoryStream())
            {
                // The whole photo is copied into memory to fill Source.
                await media.GetStream().CopyToAsync(memorySteam);
                mediaResult.Source = memorySteam.ToArray();
            }

            return mediaResult;
        }

        public async Task<MediaResult> PickFileAsync(IEnumerable<string> iOsAcceptableList, IEnumerable<string> androidAcceptableList)
        {
            Core.Logging.Logger.Trace("PickFileAsync start", nameof(PickFileAsync));
            var status = await Permissions.CheckStatusAsync<Permissions.StorageRead>();
            if (status != PermissionStatus.Granted)
            {
                status = await Permissions.RequestAsync<Permissions.StorageRead>();
                if (status == PermissionStatus.Denied)
                {
                    return new MediaResult
                    {
                        Permission = new PermissionGrant
                        {
                            PermissionStatus = status,
                            Permission = PermissionsEnum.Storage
                        }
                    };
                }
            }

            Core.Logging.Logger.Trace("file picker start", nameof(PickFileAsync));
            // The acceptable file types come from the caller, one list per platform.
            var choosenFile = await FilePicker.PickAsync(new PickOptions { FileTypes = GetFileTypesList(iOsAcceptableList, androidAcceptableList) });
            Core.Logging.Logger.Trace("file picker end", nameof(PickFileAsync));
            if (choosenFile == null)
                return null;

            var mediaResult = new MediaResult()
            {
                ContentType = choosenFile.ContentType,
                Path = choosenFile.FullPath,
                Name = choosenFile.FileName,
            };
            Core.Logging.Logger.Trace("file to stream start", nameof(PickFileAsync));
            using (var stream = await choosenFile.OpenReadAsync())
            {
                mediaResult.Source = new byte[stream.Length];
                int read, offset = 0;
                // Same read loop as in PickPhotoAsync: it stops when the buffer is full or the
                // stream ends.
                while (offset < mediaResult.Source.Length && (read = await stream.ReadAsync(mediaResult.Source, offset, mediaResult.Source.Length - offset)) > 0)
                    offset += read;
                Core.Logging.Logger.Trace("file to stream end", nameof(PickFileAsync));
            }

            Core.Logging.Logger.Trace("PickFileAsync end", nameof(PickFileAsync));
            return mediaResult;
        }

        private FilePickerFileType GetFileTypesList(IEnumerable<string> iOsAcceptableList, IEnumerable<string> androidAcceptableList)
        {
            // Only iOS and Android entries are given, and each list is passed as it came in.
            return new FilePickerFileType(
                new Dictionary<DevicePlatform, IEnumerable<string>>
                {
                    {DevicePlatform.iOS, iOsAcceptableList },
                    {DevicePlatform.Android,  androidAcceptableList},
                });
        }
    }
}
