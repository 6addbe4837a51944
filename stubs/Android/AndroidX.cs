// Stand-in for the AndroidX libraries the code calls: core (permissions, executor, notifications, version), preference, fragment, appcompat, biometric.
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Java.Util.Concurrent;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) =>
            DeviceScreen.Granted.Contains(permission) ? Permission.Granted : Permission.Denied;

        public static IExecutor GetMainExecutor(Context context) => MainExecutor.Instance;

        sealed class MainExecutor : Java.Lang.Object, IExecutor
        {
            public static readonly MainExecutor Instance = new MainExecutor();
        }
    }
}

namespace AndroidX.Core.Content.PM
{
    public static class PackageInfoCompat
    {
        public static long GetLongVersionCode(PackageInfo info) => info.LongVersionCode;
    }
}

namespace AndroidX.Core.App
{
    public static class ActivityCompat
    {
        /// <summary>The device answers as DeviceScreen.GrantPermissions says, then tells the activity on the main thread.</summary>
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode)
        {
            var grant = DeviceScreen.GrantPermissions;
            foreach (var p in permissions) (grant ? DeviceScreen.Granted : DeviceScreen.Denied).Add(p);
            var results = permissions.Select(p => AndroidX.Core.Content.ContextCompat.CheckSelfPermission(activity, p)).ToArray();
            DeviceScreen.Post(() => activity.OnRequestPermissionsResult(requestCode, permissions, results));
        }

        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) =>
            DeviceScreen.Denied.Contains(permission) && !DeviceScreen.Granted.Contains(permission);
    }

    public class NotificationManagerCompat : Java.Lang.Object
    {
        public static NotificationManagerCompat From(Context context) => new NotificationManagerCompat();
        public bool AreNotificationsEnabled() => DeviceScreen.NotificationsEnabled;
    }
}

namespace AndroidX.Preference
{
    public static class PreferenceManager
    {
        internal static readonly SharedPreferences Default = new SharedPreferences();
        public static ISharedPreferences GetDefaultSharedPreferences(Context context) => Default;
    }
}

namespace AndroidX.Fragment.App
{
    public class FragmentActivity : Activity { }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity { }
}

// Namespaces the code imports without using: internal placeholders, so their names cannot clash.
namespace AndroidX.AppCompat.Widget
{
    internal static class NamespaceHolder { }
}

namespace AndroidX.Core.Graphics
{
    internal static class NamespaceHolder { }
}

namespace AndroidX.Core.Graphics.Drawable
{
    internal static class NamespaceHolder { }
}

namespace AndroidX.Core.Hardware.Fingerprint
{
    public class FingerprintManagerCompat : Java.Lang.Object
    {
        public static FingerprintManagerCompat From(Context context) => new FingerprintManagerCompat();
        public bool HasEnrolledFingerprints => DeviceScreen.BiometricsEnrolled;
    }
}

namespace AndroidX.Biometric
{
    public class BiometricManager : Java.Lang.Object
    {
        public const int BiometricSuccess = 0;
        public const int BiometricErrorNoneEnrolled = 11;
        public const int BiometricErrorUnsupported = -2;

        public static class Authenticators
        {
            public const int BiometricStrong = 15;
            public const int BiometricWeak = 255;
        }

        public static BiometricManager From(Context context) => new BiometricManager();

        /// <summary>
        /// The authenticators argument is ignored, so strong and weak requests get the same answer.
        /// AndroidX answers according to the class of biometrics requested.
        /// </summary>
        public int CanAuthenticate(int authenticators) =>
            !DeviceScreen.HasBiometrics ? BiometricErrorUnsupported : DeviceScreen.BiometricsEnrolled ? BiometricSuccess : BiometricErrorNoneEnrolled;
    }

    public class BiometricPrompt : Java.Lang.Object
    {
        readonly AuthenticationCallback callback;

        public BiometricPrompt(AndroidX.Fragment.App.FragmentActivity activity, IExecutor executor, AuthenticationCallback callback) { this.callback = callback; }

        /// <summary>Opens the prompt on the device screen; the host or a test answers it there.</summary>
        public void Authenticate(PromptInfo info) => DeviceScreen.OpenBiometric(info.Title, callback);

        public abstract class AuthenticationCallback : Java.Lang.Object
        {
            public virtual void OnAuthenticationSucceeded(AuthenticationResult result) { }
            public virtual void OnAuthenticationFailed() { }
            public virtual void OnAuthenticationError(int errorCode, Java.Lang.ICharSequence errString) { }
            public void OnAuthenticationError(int errorCode, string errString) => OnAuthenticationError(errorCode, (Java.Lang.ICharSequence)(Java.Lang.Object)errString);
        }

        public class AuthenticationResult : Java.Lang.Object { }

        public class PromptInfo : Java.Lang.Object
        {
            internal string Title;

            public class Builder : Java.Lang.Object
            {
                readonly PromptInfo info = new PromptInfo();
                public Builder SetTitle(string title) { info.Title = title; return this; }
                /// <summary>
                /// Subtitle, description and negative button text are dropped.
                /// </summary>
                public Builder SetSubtitle(string subtitle) => this;
                public Builder SetDescription(string description) => this;
                public Builder SetNegativeButtonText(string text) => this;
                /// <summary>
                /// Builds even with no title or negative button text, where AndroidX's Build throws
                /// unless both are set and non-empty.
                /// </summary>
                public PromptInfo Build() => info;
            }
        }
    }
}
