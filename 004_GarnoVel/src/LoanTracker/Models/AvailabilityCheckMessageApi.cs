/*
 * Asks a configured availability endpoint whether the service is up and whether this app version
 * is still allowed. It then either tells the user through alerts or answers silently. A lazily
 * created singleton takes its URL template from the app config, and GetCheckMessageAsync fills
 * that template with the app version. IsAvailable runs the full sequence: connectivity, request,
 * version check, optional system notice, and then the outage message.
 * IsMobileApiAvailableWithOutDialog does only the connectivity and outage test, with no dialogs
 * and no version check.
 */
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Core;
using Core.Logging;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.Models
{
    public class AvailabilityCheckMessageApi : ApiClient
    {
        public class AvailibilityCheckMessageModel
        {
            [JsonProperty("isAvailable")]
            public bool IsAvailable { get; set; }

            [JsonProperty("message")]
            public string Message { get; set; }

            [JsonProperty("isVersionAvailable")]
            public bool IsVersionAvailable { get; set; }

            [JsonProperty("versionMessage")]
            public string VersionMessage { get; set; }
        }

        private static AvailabilityCheckMessageApi _instance;

        public static AvailabilityCheckMessageApi Instance
        {
            get
            {
                // The instance is created the first time Instance is read, so
                // App.Instance.AppConfig must already be loaded by then.
                return _instance ?? (_instance = new AvailabilityCheckMessageApi());
            }
        }

        private AvailabilityCheckMessageApi()
        {
            // BaseUrl is a composite format string, not a plain address. GetCheckMessageAsync
            // fills {0} with the version, {1} with the project name and {2} with the language.
            this.BaseUrl = App.Instance.AppConfig.AvailabilityCheckUrl;
        }

        /// <summary>
        /// Returns true when the caller may go on. If askSystemNotice is true, a non-blocking
        /// notice is also shown when the service is up.
        /// </summary>
        public async Task<bool> IsAvailable(bool askSystemNotice = false)
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                await CoreViewModel.DisplayAlert("Internet Connectivity", i18n.ErrorResources.NoInternet, i18n.ButtonResources.Ok);
                return false;
            }

            ApiResponse<AvailibilityCheckMessageModel> availResponse;

            // Disposing the loading indicator at the end of the using block hides it before any
            // alert can appear.
            using (UserDialogs.Instance.Loading(string.Empty))
            {
                availResponse = await GetCheckMessageAsync();
            }

            // The upgrade prompt comes first; when it stops the flow, no maintenance or notice
            // alert follows.
            if (!(await CheckVersionForUpgrade(availResponse))) // No need to check for maintenance message if app needs to upgraded
                return false;

            // A system notice is only informational: after it is shown, the method still reaches
            // the final return true.
            if (askSystemNotice && availResponse.Success && availResponse.Data.IsAvailable && !string.IsNullOrEmpty(availResponse.Data.Message))
            {
                await CoreViewModel.DisplayAlert("System Notice", availResponse.Data.Message, i18n.ButtonResources.Ok);
            }

            // Only a successful response that reports the service as unavailable blocks the user.
            // A failed request falls through to true, so network or server errors do not lock the
            // app.
            if (availResponse.Success && !availResponse.Data.IsAvailable && !string.IsNullOrEmpty(availResponse.Data.Message))
            {
                await CoreViewModel.DisplayAlert("Service Unavailable", availResponse.Data.Message, i18n.ButtonResources.Ok);
                return false;
            }

            return true;
        }

        public async Task<bool> IsMobileApiAvailableWithOutDialog()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                return false;
            }

            // Because the version check is skipped, an outdated app still gets true here as long
            // as the service is up.
            ApiResponse<AvailibilityCheckMessageModel> availResponse = await GetCheckMessageAsync();
            if (availResponse.Success && !availResponse.Data.IsAvailable && !string.IsNullOrEmpty(availResponse.Data.Message))
            {

                return false;
            }

            return true;

        }

        private async Task<ApiResponse<AvailibilityCheckMessageModel>> GetCheckMessageAsync()
        {
            var appMajorVersion = AppVersion.MainVersion.Major;
            var appMinorVersion = AppVersion.MainVersion.Minor;

            // Major and minor are joined with no separator, so version 3.4 becomes "34", and 12.0
            // becomes "120".
            var appVersion = $"{appMajorVersion}{appMinorVersion}";

            string BundleProject = "selrinia-mobile";
            string Language = "en";

            var url = string.Format(BaseUrl, appVersion, BundleProject, Language);

            Logger.Trace($"Requesting availability with Url: {url}", nameof(GetCheckMessageAsync));
            var availResponse = await GetAsync<AvailibilityCheckMessageModel>(url);

            // When the response has no body, Data is replaced with an empty model so later code
            // can read Data without a null check. That model has IsAvailable and
            // IsVersionAvailable set to false and both messages set to null.
            if (availResponse.Data == null)
                availResponse.Data = new AvailibilityCheckMessageModel();

            return availResponse;
        }


        /// <summary>
        /// Returns false when the caller should stop. A failed request returns true. If the version
        /// is not available, the user is prompted (with the server's message or a default one), and
        /// the method returns false whether or not they choose Upgrade. If the version is available
        /// but a version message exists, the upgrade is optional, and the method returns false only
        /// when the user chooses Upgrade.
        /// </summary>
        private async Task<bool> CheckVersionForUpgrade(ApiResponse<AvailibilityCheckMessageModel> availabilityCheckMessage)
        {
            if (!availabilityCheckMessage.Success) return true;

            //API level version check
            if (!availabilityCheckMessage.Data.IsVersionAvailable)
            {
                string message = !string.IsNullOrEmpty(availabilityCheckMessage.Data.VersionMessage)
                    ? availabilityCheckMessage.Data.VersionMessage
                    : "The version of your application is out of date.  An upgrade is required to continue."; // No version message specified, use default

                bool result = await CoreViewModel.DisplayAlertPrompt("Upgrade Notice", message, i18n.ButtonResources.Upgrade, i18n.ButtonResources.Cancel);
                if (result)
                {
                    DirectToUpgrade();
                }
                return false;
            }

            if (!string.IsNullOrEmpty(availabilityCheckMessage.Data.VersionMessage))
            {
                var result = await CoreViewModel.DisplayAlertPrompt("Upgrade Notice", availabilityCheckMessage.Data.VersionMessage, i18n.ButtonResources.Upgrade, i18n.ButtonResources.Cancel);
                if (result)
                {
                    DirectToUpgrade();
                    return false;
                }
            }

            return true;
        }


        /// <summary>
        /// Opens the app store page for the current platform. Any platform other than Android or
        /// iOS does nothing. OpenAsync is not awaited, so this method returns before the launcher
        /// finishes.
        /// </summary>
        private void DirectToUpgrade()
        {
            if (Device.RuntimePlatform == "Android")
            {
                Xamarin.Essentials.Launcher.OpenAsync(new Uri(@"https://play.google.com/store/apps/details?id=com.example.loantracker&hl=en_US"));
            }

            if (Device.RuntimePlatform == "iOS")
            {
                Xamarin.Essentials.Launcher.OpenAsync(new Uri(@"https://itunes.apple.com/us/app/loan-tracker/id0000000000?mt=8"));
            }

        }

    }
}
