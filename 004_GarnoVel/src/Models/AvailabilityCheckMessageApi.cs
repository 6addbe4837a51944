/*
 * Asks a remote availability service whether the app may be used, and shows any upgrade or notice
 * dialogs that the answer calls for. A single lazily created instance serves every caller.
 * IsAvailable shows a loading dialog while GetCheckMessageAsync fills the configured URL template
 * with the app version, app type and language and fetches the answer. It then runs
 * CheckVersionForUpgrade before the availability checks. It returns false only when an upgrade is
 * required or chosen, or when the service reports itself unavailable with a message.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Xamarin.Forms;
using i18n = GarnoVel.i18n;
using Core;
using Core.Logging;

namespace GarnoVel.Models
{
	public class AvailabilityCheckMessageApi: ApiClient
	{
		static AvailabilityCheckMessageApi _instance = null;

		/// <summary>
		/// The instance is created on first access and reused afterwards, so BaseUrl is read from
		/// configuration only once.
		/// </summary>
		public static AvailabilityCheckMessageApi Instance
		{
			get { return _instance ?? ( _instance = new AvailabilityCheckMessageApi()); }
		}	

		AvailabilityCheckMessageApi ()
		{
			// BaseUrl is a format template: GetCheckMessageAsync fills placeholders {0}, {1} and
			// {2} with the version, app type and language.
			BaseUrl = BaseConfig.Instance.AvailibilityCheckUrl;
		}

		public async Task<bool> IsAvailable(bool askSystemNotice = false){
			using (UserDialogs.Instance.Loading(i18n.MessageResources.PleaseWait)) {
				var availResponse = await GetCheckMessageAsync ();
				// The version check runs first, so when it blocks, no system notice or
				// unavailability alert is shown.
				if (!await CheckVersionForUpgrade (availResponse)) {
					return false;
				}

				// A failed request skips both notices and falls through to return true, so a
				// failed check never blocks the user.
				if (askSystemNotice && availResponse.Success && availResponse.Data.IsAvailable && !string.IsNullOrEmpty (availResponse.Data.Message)) {
					await CoreViewModel.DisplayAlert ("System Notice", availResponse.Data.Message, i18n.ButtonResources.Ok);
				}

				// An unavailable answer with an empty message still returns true; blocking needs
				// both the flag and a message.
				if (availResponse.Success && !availResponse.Data.IsAvailable && !string.IsNullOrEmpty (availResponse.Data.Message)) {
					await CoreViewModel.DisplayAlert ("Service Unavailable", availResponse.Data.Message, i18n.ButtonResources.Ok);
					return false;
				} else {
					return true;
				}
			}

		}

		async Task<Core.ApiResponse<AvailibilityCheckMessageModel>> GetCheckMessageAsync(){
			var mjver = AppVersion.MainVersion.Major;
			var mnver = AppVersion.MainVersion.Minor;
			// Major and minor are concatenated without a separator, for example version 2.5 gives
			// "25".
			var mobileOS = $"{mjver}{mnver}";
			string appType = "selrinia-mobile", lang = "en";
			string reqUrl = string.Format (this.BaseUrl, mobileOS, appType, lang);

            Logger.Trace(string.Format("Requesting availability with Url: {0}", reqUrl));
			var response = await GetAsync<AvailibilityCheckMessageModel>(reqUrl, false);
			// A null payload is replaced with a default model, whose boolean flags are false, so
			// callers can read Data without null checks.
			if (response.Data == null) {
				response.Data = new AvailibilityCheckMessageModel ();
			}
			return response;
		}

		async Task<bool> CheckVersionForUpgrade(Core.ApiResponse<AvailibilityCheckMessageModel> availabilityCheckMessage){
			if (!availabilityCheckMessage.Success) {
				return true;
			}

			// An unsupported version always returns false, whether or not the user picks Upgrade.
			if (!availabilityCheckMessage.Data.IsVersionAvailable) {
				var versionmsg = !string.IsNullOrEmpty(availabilityCheckMessage.Data.VersionMessage)?availabilityCheckMessage.Data.VersionMessage: "The version of your application is out of date.  An upgrade is required to continue.";
				if (await CoreViewModel.DisplayAlertPrompt ("Upgrade Notice",versionmsg,i18n.ButtonResources.Upgrade,i18n.ButtonResources.Cancel)) {
					DirectToUpgrade ();
				}
				return false;
			} else {
				// A supported version with a message offers an optional upgrade; it returns false
				// only if the user accepts.
				if (!string.IsNullOrEmpty (availabilityCheckMessage.Data.VersionMessage)) {
					if (await CoreViewModel.DisplayAlertPrompt ("Upgrade Notice",availabilityCheckMessage.Data.VersionMessage,i18n.ButtonResources.Upgrade,i18n.ButtonResources.Cancel)) {
						DirectToUpgrade ();
						return false;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Opens the store page for Android or iOS; on any other platform nothing happens.
		/// </summary>
		void DirectToUpgrade(){
			if (Device.RuntimePlatform == Device.Android) {
				Device.OpenUri (new Uri ("https://play.google.com/store/apps/details?id=com.garnovel.loantracker&hl=en_US"));
			}
			if (Device.RuntimePlatform == Device.iOS) {
				Device.OpenUri(new Uri("https://itunes.apple.com/us/app/loan-tracker/idYOUR_APP_STORE_ID?mt=8"));
			}
		}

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
	}
}
