// Stand-in for Plugin.Media.Abstractions: the camera interface, its options and the photo it returns.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;

namespace Plugin.Media.Abstractions
{
    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        Task<bool> Initialize();
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default);
    }

    /// <summary>
    /// Holds no options here, while the plugin's class carries settings such as Directory and Name.
    /// </summary>
    public class StoreCameraMediaOptions
    {
    }

    public class MediaFile
    {
        readonly Func<Stream> streamGetter;

        public MediaFile(string path, Func<Stream> streamGetter)
        {
            Path = path;
            this.streamGetter = streamGetter;
        }

        public string Path { get; }
        public Stream GetStream() => streamGetter();
    }
}
