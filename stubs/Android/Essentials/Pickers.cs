// Stand-in for Essentials' Android MediaPicker and FilePicker and their file types: the user picks the file at DeviceScreen.PickedFile (null: cancelled).
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Android.App;

namespace Xamarin.Essentials
{
    public static class MediaPicker
    {
        public static Task<FileResult> PickPhotoAsync(MediaPickerOptions options = null) => FilePicker.Pick(t => t.StartsWith("image/"));
    }

    public class MediaPickerOptions { }

    public static class FilePicker
    {
        public static Task<FileResult> PickAsync(PickOptions options = null)
        {
            var types = options?.FileTypes?.Value;
            return Pick(t => types == null || !types.Any() || types.Contains(t));
        }

        /// <summary>The picker shows only files of the accepted types: another one cannot be picked.</summary>
        internal static Task<FileResult> Pick(System.Func<string, bool> accepted)
        {
            var path = DeviceScreen.PickedFile;
            // No picker opens and the path is not checked for a file; the preset path is the pick.
            var file = path == null ? null : new FileResult(path);
            return Task.FromResult(file != null && accepted(file.ContentType ?? "") ? file : null);
        }
    }

    public class PickOptions
    {
        public FilePickerFileType FileTypes { get; set; }
    }

    public class FilePickerFileType
    {
        readonly IDictionary<DevicePlatform, IEnumerable<string>> fileTypes;
        public FilePickerFileType(IDictionary<DevicePlatform, IEnumerable<string>> fileTypes) { this.fileTypes = fileTypes; }
        public IEnumerable<string> Value => fileTypes.TryGetValue(DevicePlatform.Android, out var types) ? types : null;
    }

    public abstract class FileBase
    {
        /// <summary>
        /// Only these eight extensions get a type in this stub; Essentials on Android gets the type
        /// from Android's MimeTypeMap, so other extensions, such as .mp4, give null only here.
        /// </summary>
        static readonly Dictionary<string, string> mimeTypes = new Dictionary<string, string>
        {
            [".jpg"] = "image/jpeg", [".jpeg"] = "image/jpeg", [".png"] = "image/png", [".gif"] = "image/gif", [".bmp"] = "image/bmp",
            [".pdf"] = "application/pdf", [".txt"] = "text/plain", [".doc"] = "application/msword",
        };

        internal FileBase(string fullPath)
        {
            FullPath = fullPath;
            FileName = Path.GetFileName(fullPath);
            ContentType = mimeTypes.TryGetValue(Path.GetExtension(fullPath).ToLowerInvariant(), out var type) ? type : null;
        }

        public string FullPath { get; }
        public string ContentType { get; set; }
        public string FileName { get; set; }
        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(FullPath));
    }

    public class FileResult : FileBase
    {
        public FileResult(string fullPath) : base(fullPath) { }
    }

    public class ReadOnlyFile : FileBase
    {
        public ReadOnlyFile(string fullPath) : base(fullPath) { }
    }
}
