// Stand-in for Essentials' Android Permissions: statuses and requests go through the Android stand-in's ContextCompat/ActivityCompat (DeviceScreen.GrantPermissions, Granted, Denied).
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using AndroidX.Core.App;
using AndroidX.Core.Content;

namespace Xamarin.Essentials
{
    public enum PermissionStatus { Unknown = 0, Denied = 1, Disabled = 2, Granted = 3, Restricted = 4 }

    public static class Permissions
    {
        public static Task<PermissionStatus> CheckStatusAsync<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().CheckStatusAsync();

        public static Task<PermissionStatus> RequestAsync<TPermission>() where TPermission : BasePermission, new() =>
            new TPermission().RequestAsync();

        public abstract class BasePermission
        {
            public abstract Task<PermissionStatus> CheckStatusAsync();
            public abstract Task<PermissionStatus> RequestAsync();
        }

        public class BasePlatformPermission : BasePermission
        {
            internal virtual string[] Required => new string[0];

            PermissionStatus Status() => Required.All(p => ContextCompat.CheckSelfPermission(Application.Context, p) == Android.Content.PM.Permission.Granted)
                ? PermissionStatus.Granted : PermissionStatus.Denied;

            public override Task<PermissionStatus> CheckStatusAsync() => Task.FromResult(Status());

            /// <summary>Asks the device for what is not granted yet; answers once the activity has had the result on the main thread.</summary>
            public override Task<PermissionStatus> RequestAsync()
            {
                if (Status() == PermissionStatus.Granted) return Task.FromResult(PermissionStatus.Granted);
                var answer = new TaskCompletionSource<PermissionStatus>();
                // The request code is fixed at 21 and the task settles on the next main-thread
                // turn; Essentials waits for Platform.OnRequestPermissionsResult, which the
                // activity must forward, and throws when called off the main thread.
                ActivityCompat.RequestPermissions(DeviceScreen.Activity, Required, 21);
                DeviceScreen.Post(() => answer.SetResult(Status()));
                return answer.Task;
            }
        }

        public class Camera : BasePlatformPermission
        {
            internal override string[] Required => new[] { "android.permission.CAMERA" };
        }

        public class StorageRead : BasePlatformPermission
        {
            internal override string[] Required => new[] { Android.Manifest.Permission.ReadExternalStorage };
        }

        public class StorageWrite : BasePlatformPermission
        {
            internal override string[] Required => new[] { Android.Manifest.Permission.WriteExternalStorage };
        }
    }
}
