using Android.App;
using Core.Services;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.FileManager))]
namespace Core.Droid.Services
{
    public class FileManager : IFileManager
    {
        /// <summary>
        /// The app's private files folder; other apps reach its files only through a granted URI.
        /// </summary>
        public string GetLocalFolder() => Application.Context.FilesDir.AbsolutePath;

        /// <summary>
        /// Size in bytes; 0 for a file that does not exist.
        /// </summary>
        public long GetFileSize(string path) => new Java.IO.File(path).Length();
    }
}
