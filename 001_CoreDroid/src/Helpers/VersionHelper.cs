/*
 * Reads this app's own package info and passes its version name and long version code to
 * AppVersion.SetVersion.
 */
using AApp = Android.App.Application;
using APkg = Android.Content.PM.PackageManager;
using AInfo = Android.Content.PM.PackageInfo;
using AFlags = Android.Content.PM.PackageInfoFlags;
using AVers = AndroidX.Core.Content.PM.PackageInfoCompat;
using Core.Droid.Renderers;

namespace Core.Droid.Helpers
{
    public static class VersionHelper
    {
        public static void SetVersion()
        {
            AInfo info = AApp.Context.PackageManager.GetPackageInfo(AApp.Context.PackageName, 0);
            string name = info.VersionName;
            // PackageInfoCompat yields the version code as a long on every API level instead of
            // the int versionCode field.
            long code = AVers.GetLongVersionCode(info);

            AppVersion.SetVersion(name, code);
        }
    }
}
