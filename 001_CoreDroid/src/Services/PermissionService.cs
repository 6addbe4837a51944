/*
 * Asks Android for runtime permissions, grouped by the app's ePermission values.
 * RequestPermissions collects each group that is neither granted nor due a rationale, expands it
 * into Android permission strings and requests them all together from the current activity. The
 * answer arrives later through the activity's permission-result callback, not as a return value.
 * Checks on a group look only at its first Android permission.
 */
using System.Collections.Generic;
using Android;
using Android.App;
using Android.Content;
using Android.Content.PM;
using AndroidX.Core.App;
using Plugin.CurrentActivity;
using System.Linq;
using Logger = Core.Logging.Logger;
using Core.Helpers;
using AndroidX.Core.Content;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.PermissionService))]
namespace Core.Droid.Services
{
    public class PermissionService : IPermissionService
    {
        public PermissionService()
        {

        }

        public bool RequestPermissions(params ePermission[] permissions)
        {
            var toAsk = new List<ePermission>();
            foreach (var p in permissions)
            {
                // ShouldShowRequestPermissionRationale is true only after an earlier denial
                // without "don't ask again", so such groups are skipped, while never-asked and
                // permanently denied groups reach the grant check.
                if (HasRequestedBefore(p) == false)
                {
                    if (HasPermission(p) == false)
                    {
                        toAsk.Add(p);
                    }
                }
            }

            // False means nothing was requested, e.g. when Location is already granted and Storage
            // was denied once.
            if (toAsk.Count == 0)
            {
                //User has to choose to explictly refuse twice before we get thrown out
                return false;
            }

            var p2 = new List<string>();
            foreach (var t in toAsk)
            {
                p2.AddRange(GetPermissionsStrings(t));
            }

            // 14 is the request code the activity receives along with the result.
            ActivityCompat.RequestPermissions(CrossCurrentActivity.Current.Activity, p2.ToArray(), 14);

            //Return true if you ask for some permissions
            return true;
        }

        public bool HasRequestedBefore(ePermission permission)
        {
            var perms = GetPermissionsStrings(permission);
            // Only the first string is checked: fine location for Location, write storage for
            // Storage.
            return ActivityCompat.ShouldShowRequestPermissionRationale(CrossCurrentActivity.Current.Activity, perms.First());
        }

        public bool HasPermission(ePermission permission)
        {
            var perms = GetPermissionsStrings(permission);

            return ContextCompat.CheckSelfPermission(Application.Context, perms.First()) == Permission.Granted;
        }

        /// <summary>
        /// Enum values without a case return null.
        /// </summary>
        private List<string> GetPermissionsStrings(ePermission permission)
        {
            switch (permission)
            {
                case ePermission.Location:
                    return new List<string>() { Manifest.Permission.AccessFineLocation, Manifest.Permission.AccessCoarseLocation };

                case ePermission.Contacts:
                    return new List<string>() { Manifest.Permission.ReadContacts };

                case ePermission.Storage:
                    return new List<string>() { Manifest.Permission.WriteExternalStorage, Manifest.Permission.ReadExternalStorage };

                case ePermission.Microphone:
                    return new List<string>() { Manifest.Permission.RecordAudio };

                default:
                    return null;
            }
        }

        /// <summary>
        /// If fine location is not granted and no rationale is due, requests fine and coarse
        /// location with the same request code 14.
        /// </summary>
        private void RequestLocationServices()
        {
            if (ContextCompat.CheckSelfPermission(Application.Context, Manifest.Permission.AccessFineLocation) != Permission.Granted)
            {
                Logger.Trace("I have been DENIED location access");
                if (ActivityCompat.ShouldShowRequestPermissionRationale(CrossCurrentActivity.Current.Activity, Manifest.Permission.AccessFineLocation))
                {
                    return;
                }

                Logger.Trace("asking for access");

                var permissions = new string[] { Manifest.Permission.AccessFineLocation, Manifest.Permission.AccessCoarseLocation };
                ActivityCompat.RequestPermissions(CrossCurrentActivity.Current.Activity, permissions, 14);
            }
        }
    }
}
