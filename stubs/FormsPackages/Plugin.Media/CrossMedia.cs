// Stand-in for Plugin.Media's CrossMedia: no camera, until the platform (the Android stand-in) gives its own.
using System.Threading;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; set; } = new NoCamera();

        class NoCamera : IMedia
        {
            public bool IsCameraAvailable => false;
            public bool IsTakePhotoSupported => false;
            public Task<bool> Initialize() => Task.FromResult(true);
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options, CancellationToken token = default) =>
                Task.FromResult<MediaFile>(null);
        }
    }
}
