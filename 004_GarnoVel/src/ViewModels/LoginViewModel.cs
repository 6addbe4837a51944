/*
 * Drives the sign-in screen: it fills the user name from the stored identity, may start biometric
 * authentication, and on a biometric success runs the same login path as the login button. OnLogin
 * checks service availability and calls the login API under a loading dialog. It may then ask once
 * whether to enable biometric login, load the post-login aggregate and post device details. It
 * fetches branch and messages in parallel before handing the credentials and auth data to
 * App.Instance.AfterLogin. Results are shared through App.Instance properties instead of being
 * returned.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;
using GarnoVel.Models;
using System.Threading.Tasks;
using Core;
using Core.Models;
using Core.Services;
using Newtonsoft.Json;
using Acr.UserDialogs;
using GarnoVel.i18n;
using System.Net.Http;
using Core.Logging;
using System.Linq;
using GarnoVel.Helpers;

namespace GarnoVel.ViewModels
{
    public class LoginViewModel : CoreViewModel
    {
        /// <summary>
        /// Guards InitPage so that base initialization and the biometric prompt run at most once
        /// per view model instance, even if InitPage is called again.
        /// </summary>
        bool isInitialized;
        /// <summary>
        /// Fetched as the global instance. It serves both the authentication started on load and
        /// the enrollment prompt after a password login.
        /// </summary>
        IBiometrics biometrics = DependencyService.Get<IBiometrics>(DependencyFetchTarget.GlobalInstance);
        readonly IDeviceInformation deviceInformation = DependencyService.Get<IDeviceInformation>(DependencyFetchTarget.NewInstance);

        /// <summary>
        /// Prefills the user name when the stored identity has one; InitPage may set it again once
        /// HasGoodInfo passes.
        /// </summary>
        public LoginViewModel()
        {
            if (App.Instance.Identity.UserName != null)
            {
                this.UserName = App.Instance.Identity.UserName;
            }
        }

        public ICommand RegisterCommand
        {
            get { return GetCommand(OnRegister, "RegisterCommand"); }
        }

        public ICommand LoginCommand
        {
            get { return GetCommand(OnLogin, "LoginCommand"); }
        }

        public ICommand ResetPasswordCommand
        {
            get { return GetCommand(OnResetPassword, "ResetPasswordCommand"); }
        }

        public ICommand ContinueAsGuestCommand
        {
            get { return GetCommand(ContinueAsGuest, "ContinueAsGuestCommand"); }
        }

		/// <summary>
		/// Bound to the failure handler, so cancelling the fingerprint prompt hides the panel and
		/// clears the password just as a failed scan does.
		/// </summary>
		public ICommand CancelCommand
		{
			get { return GetCommand<string>(OnBiometricFailure, "CancelCommand"); }
		}

        public override async void InitPage()
        {
            // A second call only logs a trace and returns, so biometric authentication is never
            // started twice from here.
            if (isInitialized)
            {
                Logger.Trace("No need to call this TWICE!");
                return;
            }

            isInitialized = true;

            base.InitPage();

            if (App.Instance.Identity.HasGoodInfo())
            {
                this.UserName = App.Instance.Identity.UserName;
            }

            // Biometric sign-in starts only when stored credentials are valid and the user opted
            // in. The stored password is loaded into Password so that OnBiometricSuccess can call
            // OnLogin with it unchanged.
            if (App.Instance.Identity.HasValidCredentials() && App.Instance.IsBiometricEnabled)
            {
                Logger.Trace("Calling Biometric Authentication.");
                this.UserName = App.Instance.Identity.UserName;
                this.Password = App.Instance.Identity.Password;
                Action<string> authCallback = OnBiometricFailure;

                // On Android the view shows an in-page fingerprint panel, and a failed scan goes
                // to TryAgainFingerPrintSignIn, which only updates the status text so the user can
                // scan again. Elsewhere a failure goes straight to OnBiometricFailure.
                if (Xamarin.Forms.Device.RuntimePlatform == Device.Android)
                {
                    FingerPrintSignInVisible = true;
                    StatusMessage = MessageResources.BiometricStatusMessage;
                    authCallback = TryAgainFingerPrintSignIn;
                }

                biometrics.Authenticate(OnBiometricSuccess, authCallback);
            }
        }

        public override string AnalyticsScreenName
        {
            get
            {
                return "Login";
            }
        }

        async void OnRegister()
        {
            // With retry: false, an unavailable service ends the action at once and no page is
            // pushed.
            var ok = await Models.AvailabilityCheckMessageApi.Instance.IsAvailable(retry: false);
            if (!ok)
            {
                return;
            }

            await Navigation.PushAsync<RegisterLoanViewModel>();
        }

        private async void OnResetPassword()
        {
            var ok = await Models.AvailabilityCheckMessageApi.Instance.IsAvailable(retry: false);
            if (!ok)
            {
                return;
            }

            await Navigation.PushAsync<ResetPasswordViewModel>();
        }

        public async void ContinueAsGuest()
        {
            var ok = await Models.AvailabilityCheckMessageApi.Instance.IsAvailable(retry: false);
            if (!ok)
            {
                return;
            }

            Analytics.SendEvent(Constants.Category_Authentication, Constants.AuthenticationSkipped, Constants.ContinueAsGuest);
            // Passes null for name, password and auth data, where OnLogin passes the digits-only
            // user name, the password and the login response.
            App.Instance.AfterLogin(null, null, null);
        }

        /// <summary>
        /// Resets the UI after a failed or cancelled scan: the fingerprint panel is hidden and the
        /// password prefilled from storage is cleared, so the user must type it.
        /// </summary>
        public void OnBiometricFailure(string error)
        {
            Logger.Trace("Biometric Authentication failed.");
			FingerPrintSignInVisible = false;
			this.Password = string.Empty;
			Analytics.SendEvent(Constants.Biometric_Authentication, Constants.BiometricAuthenticationFailed, Constants.LoginFailed);
		}

        public void TryAgainFingerPrintSignIn(string error)
        {
            Logger.Trace("Biometric Authentication Retry..");
            // An empty or null error yields "Try Again!. " followed by the BiometricNotRecognized
            // text. A non-empty error message is appended instead.
            StatusMessage = "Try Again!. " + (String.IsNullOrEmpty(error) ? MessageResources.BiometricNotRecognized : error);
        }

        /// <summary>
        /// Login continues with the UserName and Password that InitPage set from the stored
        /// identity.
        /// </summary>
        public void OnBiometricSuccess()
        {
            Logger.Trace("Biometric Authentication Success.");
            Analytics.SendEvent(Constants.Biometric_Authentication, Constants.BiometricAuthenticationSuccess, Constants.LoginSuccess);
            FingerPrintSignInVisible = false;
            OnLogin();
        }

        public async void OnLogin()
        {
            // Unlike the other commands, this one passes retry: true to the availability check.
            var ok = await Models.AvailabilityCheckMessageApi.Instance.IsAvailable(retry: true);
            if (!ok)
            {
                return;
            }

            // The phone value sent to the API is UserName passed through GetNumbers; AfterLogin
            // later receives the same transformed value.
            var phone = UserName.GetNumbers();

            string error = null;

            ApiResponse<AuthResponse> loginResult;
            // The loading dialog is disposed when the using block ends, so it closes before any
            // failure alert appears.
            using (UserDialogs.Instance.Loading(MessageResources.LoggingIn))
            {
                loginResult = await SecurityAPI.Instance.Login(phone, Password);
            }

            if (!loginResult.Success)
            {
                Analytics.SendEvent(Constants.Category_Authentication, Constants.AuthenticationFailed, Constants.LoginFailed);
                await DisplayAlert(ErrorResources.Failed, ErrorResources.UnableToLogIn);
                return;
            }

            // After login is successful, biometric login should be enabled.
		if (!App.Instance.PropertyStore.GetBool(Constants.BiometricReg) && biometrics.IsBiometricsOnDevice())
		{
			// BiometricReg is saved as true before the prompt, so the enable question is asked at
			// most once while that flag stays stored, whatever the answer. The answer becomes both
			// the persisted BiometricEnabled value and the in-memory flag that InitPage checks on
			// the next launch.
			App.Instance.PropertyStore.Save<bool>(Constants.BiometricReg, true);

			var bioName = biometrics.GetBiometricName();
			var bioEnabled = await DisplayAlertPrompt((string.Format("{0} Login", bioName)), string.Format("Do you want to enable {0} for you next login.", bioName));
			App.Instance.PropertyStore.Save<bool>(Constants.BiometricEnabled, bioEnabled);
			App.Instance.IsBiometricEnabled = bioEnabled;
			Analytics.SendEvent(Constants.Category_Biometric, Constants.Registration, bioEnabled ? Constants.Enabled : Constants.Disabled);
		}
		var bioEnrolled = false;


            bool failed = false;

            using (UserDialogs.Instance.Loading(MessageResources.LoadingInformation))
            {
				if (bioEnrolled) {
					Logger.Trace("Again????");
				}
				bioEnrolled = true;
                // All post-login loading runs under one loading dialog. The device-info post is
                // awaited, but its response does not affect the outcome.
                var getAccountInfo = await SecurityAPI.Instance.GetAfterLoginAggregationAsync();
                var deviceInfo = new UserDeviceInfo {
                    DeviceType = Xamarin.Forms.Device.Idiom.ToString (),
                    DeviceOs = Xamarin.Forms.Device.RuntimePlatform,
                    AppVersion = AppVersion.GetVersion (),
                    OsVersion = deviceInformation.GetOsVersion (),
                    DeviceName = deviceInformation.GetDeviceName ()
                };

                await SecurityAPI.Instance.PostAfterLoginUpdateClintInfoAsync (deviceInfo);


                // Success is narrowed here: an account whose LoanSummary is null or empty counts
                // as a failure even when the call itself succeeded.
                getAccountInfo.Success = getAccountInfo.Success && getAccountInfo.Data.LoanSummary != null && getAccountInfo.Data.LoanSummary.Count > 0;

                if (getAccountInfo.Success)
                {
                    // These App properties are set before the two tasks start, because
                    // GetBranchInformation reads App.Instance.MyBranch.
                    App.Instance.UserInformation = getAccountInfo.Data.UserInformation;
                    App.Instance.Notifications = getAccountInfo.Data.RecentNotifications;
                    App.Instance.LoanSummary = getAccountInfo.Data.LoanSummary;
                    App.Instance.Payments = getAccountInfo.Data.PaymentHistory;
                    App.Instance.MyBranch = getAccountInfo.Data.MyBranch;

					var branchTask = GetBranchInformation ();
					var messagesTask = GetMessages();
					// Both requests run concurrently, and both must finish before AfterLogin is
					// called.
					await Task.WhenAll (new [] { branchTask, messagesTask });
                    Logger.Trace("Calling AfterLogin");
                    App.Instance.AfterLogin(UserName.GetNumbers(), Password, loginResult.Data);
                    Analytics.SendEvent(Constants.Category_Authentication, Constants.AuthenticationSuccess, Constants.LoginSuccess);
                }
                else
                {
                    // Only the first error code is kept; it decides which alert appears after the
                    // dialog closes.
                    if (getAccountInfo.Errors != null && getAccountInfo.Errors.Count > 0)
                        error = getAccountInfo.Errors.FirstOrDefault();
                    failed = true;
                    Analytics.SendEvent(Constants.Category_Authentication, Constants.AuthenticationFailed, Constants.GetAccountInfoFailed);
                }
            }

            if (failed)
            {
                // A first error of "NOT_FOUND" shows the loan-not-found message. Any other
                // failure, including one with no errors, shows the generic message.
                if (!string.IsNullOrWhiteSpace(error) && error == "NOT_FOUND")
                {
                    await DisplayAlert(ErrorResources.Failed, ErrorResources.LoanNotFound);
                }
                else
                {
                    await DisplayAlert(ErrorResources.Failed, ErrorResources.UnableToGetInformation);
                }

            }
        }

        /// <summary>
        /// Looks up the user's branch by id. On success it caches the result in the property store
        /// under a key of the form "&lt;BranchId&gt;, &lt;formatted zip&gt;" and sets
        /// App.Instance.BranchLocation. On failure nothing is stored and BranchLocation keeps its
        /// previous value.
        /// </summary>
        private async Task GetBranchInformation()
        {
            var myBranch = App.Instance.MyBranch;
            #pragma warning disable RECS0165
            var formattedZip = FormatHelper.FormatZipCode(myBranch.ZipCode);
            #pragma warning restore RECS0165
            var cacheKey = $"{myBranch.BranchId}, {formattedZip}";

            BranchInformation branchLocation = null;

            var response = await SecurityAPI.Instance.SearchBranch(myBranch.BranchId);
            if (response.Success)
            {
                Logger.Trace ("info : " + response.Data.Address);
                branchLocation = response.Data;

                App.Instance.PropertyStore.SaveObject<BranchInformation>(cacheKey, branchLocation);
                App.Instance.BranchLocation = branchLocation;
            }


        }

        /// <summary>
        /// Messages is set from response.Data without looking at Success.
        /// </summary>
        private async Task GetMessages()
        {
            var response = await SecurityAPI.Instance.GetMessages();
            App.Instance.Messages = response.Data;
        }


        private async Task<bool> ValidateLoginInput()
        {
            var phone = UserName.GetNumbers();
			
			if (phone.IsNullOrWhiteSpace() || phone.Length != 10)
			{
				await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidUsernameFormat);
				return false;
			}

            if (this.Password.IsNullOrWhiteSpace())
            {
                await DisplayAlert(ErrorResources.Error, ErrorResources.InvalidPasswordFormat);
                return false;
            }

            return true;
        }

        /// <summary>
        /// After SetProperty, the setter raises a change for StatusMessage by name. InitPage and
        /// TryAgainFingerPrintSignIn update the prompt text through it.
        /// </summary>
        public string StatusMessage
        {
            get { return GetProperty<String>(); }
            set
            {
                SetProperty(value);
                raisePropertyChanged("StatusMessage");
            }
        }

        /// <summary>
        /// Set true only on Android during InitPage, and cleared on biometric success or failure.
        /// </summary>
        public bool FingerPrintSignInVisible
        {
            get { return GetProperty<bool>(); }
            set { SetProperty(value); }
        }

        public string UserName
        {
            get { return GetProperty<string>(); }
            set { SetProperty(value); }
        }

        public string Password
        {
            get { return GetProperty<string>(); }
            set { SetProperty(value); }
        }

    }
}
