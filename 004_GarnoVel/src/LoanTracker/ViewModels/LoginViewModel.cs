using System;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using Core;
using Core.Helpers;
using Core.Logging;
using Core.Services;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using GarnoVel.LoanTracker.Services;
using GarnoVel.LoanTracker.Views;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
	/// <summary>
	/// View model for Login.xaml
	/// </summary>
	public class LoginViewModel : CoreViewModel
	{
		private bool isInitialized = false;

		/// <summary>
		/// The biometric object that is injected
		/// </summary>
		private IBiometrics biometrics = DependencyService.Get<IBiometrics>(DependencyFetchTarget.NewInstance);

		/// <summary>
		/// A reference to an instance of the device information
		/// </summary>
		private readonly IDeviceInformation deviceInformation = DependencyService.Get<IDeviceInformation>();

		/// <summary>
		/// Initializes a new instance of the <see cref="LoginViewModel"/> class.
		/// </summary>
		public LoginViewModel()
		{
			//Retrieve the email if available from the credentials.
			if (App.Instance.Identity.UserName != null)
			{
				this.UserName = App.Instance.Identity.UserName;
			}

			this.ResetBiometricControls();
		}

		#region Commands
		/// <summary>
		/// Gets the register command.
		/// </summary>
		public ICommand RegisterCommand => GetCommand(this.OnRegister);

		/// <summary>
		/// The Login command.
		/// </summary>
		public ICommand LoginCommand => GetCommand(this.OnLogin);

		/// <summary>
		/// The reset password command.
		/// </summary>
		public ICommand ResetPasswordCommand => GetCommand(OnResetPassword);

		public ICommand ContinueAsGuestCommand => GetCommand(ContinueAsGuest);

		/// <summary>
		/// The cancel biometric command.
		/// </summary>
		public ICommand CancelCommand => GetCommand<string>(this.OnBiometricFailure);

		/// <summary>
		/// The biometric command.
		/// </summary>
		public ICommand BiometricCommand => GetCommand(this.BiometricLogin);

		/// <summary>
		/// Only flips the view model value; nothing is saved until a successful login reads it in
		/// OnLogin.
		/// </summary>
		public ICommand EnableBiometricCommand => GetCommand(() => EnableBiometric = !EnableBiometric);

		/// <summary>
		/// EnsureSingle wraps the call, presumably so that repeated taps do not push the page
		/// twice.
		/// </summary>
		public ICommand ContinueWithApplicationIdCommand => GetCommand(() => EnsureSingle(ContinueWithApplicationId));

		#endregion

		/// <summary>
		/// Methods to start, note that like constructors, inheritor does not call base InitPage
		/// </summary>
		public override void InitPage()
		{
			//if already initialized, do nothing
			if (isInitialized)
			{
				Logger.Trace("No need to call this TWICE!");
				return;
			}

			isInitialized = true;
			base.InitPage();

			//Attempt to log in with biometric authentication.
			this.BiometricLogin();
		}

		/// <summary>
		/// Biometrics the login.
		/// </summary>
		public void BiometricLogin()
		{
			// Returning here skips both the biometric prompt and the button setup, so after a
			// credential change no biometric sign-in is offered until a password login succeeds
			// and clears LoginChanged.
			if (!this.biometrics.IsBiometricsOnDevice() || App.Instance.LoginChanged.LoginChanged)
			{
				this.ResetBiometricControls();
				return;
			}

			if (App.Instance.Identity.HasValidCredentials() && App.Instance.IsBiometricEnabled)
			{
				Logger.Trace("Calling Biometric Authentication.");

				//Set credentials for biometrics to use
				this.UserName = App.Instance.Identity.UserName;
				// The fields are filled before prompting so that OnLogin can use them once the
				// success callback fires.
				this.Password = App.Instance.Identity.Password;

				System.Action<string> failureCallback = this.OnBiometricFailure;

				this.biometrics.Authenticate(this.OnBiometricSuccess, failureCallback);
			}

			//Handle the UI elements
			if (App.Instance.PropertyStore.GetBool(Constants.PropertyStore.BiometricReg))
			{
				if (!App.Instance.PropertyStore.GetBool(Constants.PropertyStore.BiometricEnabled))
				{
					BiometricDisabledButtonText = "Set up " + this.biometrics.GetBiometricName();
					IsEnableBiometricControls = true;
				}
				else
				{
					// Reloads the in-memory flag from the stored setting so later checks in this
					// session agree with it.
					App.Instance.IsBiometricEnabled = true;
					IsBiometricButtonEnabled = true;
					BiometricEnabledButtonText = "Sign in with " + this.biometrics.GetBiometricName();
				}
			}
		}

		/// <summary>
		/// Called when page appearing
		/// </summary>
		public async void OnAppearing()
		{
			// Only applies when biometrics were enabled and stored credentials exist, since only
			// then would a biometric prompt have used outdated values.
			bool isInvalidLogin = App.Instance.LoginChanged.LoginChanged && App.Instance.Identity.HasValidCredentials();
			if (isInvalidLogin && App.Instance.IsBiometricEnabled)
			{
				// The user name is kept unless the email itself changed, so the user only needs to
				// retype the password.
				if (App.Instance.LoginChanged.EmailChanged)
				{
					UserName = string.Empty;
				}
				Password = string.Empty;

				await DisplayAlert(MessageResources.LoginChanged, MessageResources.LoginChangedMessage, ButtonResources.Ok, true);
			}
		}

		/// <summary>
		/// Continues into the app as a guest.
		/// </summary>
		public async void ContinueAsGuest()
		{
			var supportedVersionCheckApi = AvailabilityCheckMessageApi.Instance;
			if (!await supportedVersionCheckApi.IsAvailable(false)) return;

			App.Instance.UserType = UserType.Guest;
			Analytics.SendEvent("Authentication", "Authentication Skipped", "Message", "Continue as Guest Selected");
			App.Instance.GuestLogin();
		}

		/// <summary>
		/// The biometric callback
		/// </summary>
		public void OnBiometricFailure(string error)
		{
			Logger.Trace("Biometric Authentication failed.");

			this.FingerPrintSignInVisible = false;

			// Clears the password copied from stored credentials so it is not left in the bound
			// field after a failure.
			this.Password = string.Empty;

			Analytics.SendEvent("Biometric", "Biometric Authentication Failed", "Message", "Login Failed");
		}

		/// <summary>
		/// The callback method for successful biometric authentication.
		/// </summary>
		public async void OnBiometricSuccess()
		{
			Logger.Trace("Biometric Authentication Success.");

			Analytics.SendEvent("Biometric", "Biometric Authentication Success", "Message", "Login Succeeded");

			this.FingerPrintSignInVisible = false;

			// The password is restored from stored credentials because a failed attempt clears it;
			// OnLogin then runs the same validation and server login as a manual sign-in.
			this.Password = App.Instance.Identity.Password;

			await this.OnLogin();
		}

		/// <summary>
		/// Ons the login.
		/// </summary>
		public async Task OnLogin()
		{
			if (!await ValidateLoginInput())
			{
				return;
			}

			// Stored before the availability check, so the typed name persists even if the service
			// is unavailable or the login fails.
			App.Instance.Identity.UserName = this.UserName;

			var supportedVersionCheckApi = AvailabilityCheckMessageApi.Instance;
			// Unlike the guest, register and reset paths, login passes true to the availability
			// check.
			if (!await supportedVersionCheckApi.IsAvailable(true)) return;

			IProgressDialog progressDialog = UserDialogs.Instance.Loading(string.Empty);
			ApiResponse<AuthResponse> loginResult;
			try
			{
				loginResult = await SecurityAPI.Instance.Login(this.UserName, this.Password);
			}
			finally
			{
				progressDialog?.Dispose();
			}

			// Handle success
			if (loginResult != null && loginResult.Success)
			{
				//Clear login changed settings.
				App.Instance.LoginChanged.LoginChanged = false;
				App.Instance.UserType = UserType.UserWithLoan;

				//Register user for biometric login
				if (!App.Instance.PropertyStore.GetBool(Constants.PropertyStore.BiometricReg) && this.biometrics.IsBiometricsOnDevice())
				{
					App.Instance.PropertyStore.Save(Constants.PropertyStore.BiometricReg, true);
					var biometricName = this.biometrics.GetBiometricName();

					var enabled = await DisplayAlertPrompt(biometricName + " Login", "Do you want to enable " + biometricName + " for your next login?", "Yes", "No");

					App.Instance.PropertyStore.Save(Constants.PropertyStore.BiometricEnabled, enabled);
					App.Instance.IsBiometricEnabled = enabled;

					Analytics.SendEvent("Biometric", "Biometric Registration", "Message", (enabled ? "Enabled" : "Disabled"));
				}
				else if (this.IsEnableBiometricControls && this.EnableBiometric)
				{
					// Toggles rather than sets: the stored flag and the in-memory flag flip
					// together, so they must stay in step or a later login would flip them the
					// wrong way.
					App.Instance.PropertyStore.Save(Constants.PropertyStore.BiometricEnabled, !App.Instance.IsBiometricEnabled);
					App.Instance.IsBiometricEnabled = !App.Instance.IsBiometricEnabled;
				}

				// Identity is set before the terms and user info requests, which need the
				// signed-in session.
				App.Instance.AfterLoginSetIdentity(this.UserName, this.Password, loginResult.Data);

				Analytics.SendEvent("Authentication", "Authentication Success", "Message", "Login Succeeded");

				// Reassigning the dialog means the finally below disposes only this second loader;
				// the first one was already disposed after the login call.
				progressDialog = UserDialogs.Instance.Loading(string.Empty);
				try
				{
					var terms = await new TermsOfUseApi().ShowTermsOfUse();
					// When no terms are pending, the loader from this step is disposed in the
					// finally only after ContinueLogin returns, while ContinueLogin also shows its
					// own loader.
					if (!terms.Data)
					{
						await ContinueLogin();
						return;
					}

					var pendingTerms = await new TermsOfUseApi().GetPendingTermsText();
					// The loader is hidden before any alert or popup so it does not cover them;
					// the finally still disposes it, and the ContinueLogin path relies on that
					// disposal instead.
					progressDialog.Hide();
					if (!pendingTerms.Success)
					{
						await DisplayAlert(string.Empty, ErrorResources.SomethingWentWrongText, ButtonResources.Ok, true);
						App.Instance.LogOut();
						return;
					}

					App.Instance.UserTermsResponse = pendingTerms.Data;
					var nav = await Navigation.DisplayPopup(new TermsOfUseViewModel());
					// Any popup result that is not a bool leaves the user signed in without
					// continuing or logging out.
					if (nav is bool result)
					{
						if (!result)
						{
							App.Instance.LogOut();
						}
						else
						{
							await ContinueLogin();
						}
					}
				}
				finally
				{
					progressDialog?.Dispose();
				}
			}
			else
			{
				Analytics.SendEvent("Authentication", "Authentication Failed", "Message", "Login Failed");
				await DisplayAlert(ErrorResources.Failed, ErrorResources.UnableToLogIn, ButtonResources.Ok, true);
			}
		}

		/// <summary>
		/// async void: exceptions from the availability check or navigation are not observed by the
		/// caller.
		/// </summary>
		private async void OnRegister()
		{
			var supportedVersionCheckApi = AvailabilityCheckMessageApi.Instance;
			if (!await supportedVersionCheckApi.IsAvailable(false)) return;

			await Navigation.PushAsync<RegisterUserViewModel>();
		}

		private async void OnResetPassword()
		{
			var supportedVersionCheckApi = AvailabilityCheckMessageApi.Instance;
			if (!await supportedVersionCheckApi.IsAvailable(false)) return;

			await Navigation.PushAsync<ResetPasswordViewModel>();
		}

		private void ResetBiometricControls()
		{
			this.BiometricEnabledButtonText = this.BiometricDisabledButtonText = string.Empty;
			// EnableBiometric is cleared too, so a user's choice does not carry over when the
			// controls are hidden.
			this.IsEnableBiometricControls = this.EnableBiometric = this.IsBiometricButtonEnabled = false;
		}

		private async Task ContinueLogin()
		{
			IProgressDialog progressDialog = UserDialogs.Instance.Loading(string.Empty);
			ApiResponse<UserInformationMobileModel> userInfoResult;
			try
			{
				userInfoResult = await SecurityAPI.Instance.GetUserInfoMobile();
			}
			finally
			{
				progressDialog?.Dispose();
			}

			// Handle success
			if (userInfoResult.Success)
			{
				App.Instance.UserInformationMobile = userInfoResult.Data;

				// If user has not confirmed email or has no email username then we transition them to an email username.
				if (!App.Instance.UserInformationMobile.EmailConfirmed || !EmailAsUserName)
				{
					var loginMessageVM = new LoginMessagesViewModel(EmailAsUserName);
					await loginMessageVM.TransitionUserIdToEmail();
					await Navigation.PushAsync(loginMessageVM);
					return;
				}

				progressDialog = UserDialogs.Instance.Loading(string.Empty);
				HttpStatusCode aggregateLoadResult;
				try
				{
					// We are now going to grab all of their loans, keeping in mind that the registration of a new user and existing loan does not
					// Create a LoanInfo management
					// therefore on the initial login we want to call an endpoint to set this information up and then on the check
					// if we get a 404 on GetAllLoans we know that the user is a new registration.
					aggregateLoadResult = await LoanInfoService.Instance.ProcessAfterLoginAggregationAsync();
				}
				finally
				{
					progressDialog?.Dispose();
				}

				// A 200 means loans exist. A 404 means a newly registered user with no linked
				// application. Any other status is reported as an error.
				if (aggregateLoadResult == HttpStatusCode.OK)
				{
					App.Instance.LoanApplication = null;

					// Document types are fetched only once per app session. A failed fetch stores
					// an empty list, so it is retried at the next login.
					if (App.Instance.DocumentTypes == null || !App.Instance.DocumentTypes.Any())
					{
						ApiResponse<System.Collections.Generic.List<DocumentTypeResponse>> docTypeResult = await SecurityAPI.Instance.GetDocumentTypes();
						App.Instance.DocumentTypes = docTypeResult.Success ? docTypeResult.Data : new System.Collections.Generic.List<DocumentTypeResponse>();
					}

					//We have loans, go to the my account view
					App.Instance.SetMenuPage(Pages.MyAccount);
				}
				else if (aggregateLoadResult == HttpStatusCode.NotFound)
				{
					//This is a new registration without an application that is associated.
					if (App.Instance.AppFeatures != null && App.Instance.AppFeatures.LoginWithoutLoanFeature.IsAvailable)
					{
						App.Instance.UserType = UserType.UserWithoutLoan;

						App.Instance.SetMenuPage(Pages.UserLoanOptions);
					}
					else
					{
						await Navigation.PushAsync(new AssociateLoanMessageViewModel());
					}
				}
				else
				{
					Analytics.SendEvent("Authentication", "Authentication Failed", "Message", "Getting Account Information Failed");
					await DisplayAlert(ErrorResources.Failed, ErrorResources.UnableToGetInformation, ButtonResources.Ok, true);
				}
			}
			else
			{
				Analytics.SendEvent("Authentication", "Authentication Failed", "Message", "Getting Account Information Failed");
				await DisplayAlert(ErrorResources.Failed, ErrorResources.UnableToGetInformation, ButtonResources.Ok, true);
			}
		}

		/// <summary>
		/// Order of checks: user name present, then format, then password, so only the first
		/// problem is reported.
		/// </summary>
		private async Task<bool> ValidateLoginInput()
		{
			if (this.UserName.IsNullOrWhiteSpace())
			{
				await DisplayAlert(ErrorResources.Error, ErrorResources.EmailRequiredAtLogin, ButtonResources.Ok, true);
				return false;
			}

			// Could be account number or username
			if (RegexHelper.IsAllNumbers(this.UserName))
			{
				if (this.UserName.Length != 10)
				{
					await DisplayAlert(ErrorResources.Error, ErrorResources.EmailAddressNoMatchAtLogin, ButtonResources.Ok, true);
					return false;
				}
			}
			else if (!RegexHelper.IsValidEmail(this.UserName))
			{
				await DisplayAlert(ErrorResources.Error, ErrorResources.EmailAddressNoMatchAtLogin, ButtonResources.Ok, true);
				return false;
			}

			if (this.Password.IsNullOrWhiteSpace())
			{
				await DisplayAlert(ErrorResources.Error, ErrorResources.PasswordRequiredAtLogin, ButtonResources.Ok, true);
				return false;
			}

			return true;
		}

		public async Task ContinueWithApplicationId()
		{
			var supportedVersionCheckApi = AvailabilityCheckMessageApi.Instance;
			if (!await supportedVersionCheckApi.IsAvailable(false)) return;

			App.Instance.UserType = UserType.UserWithApplication;
			Analytics.SendEvent("Authentication", "Authentication Skipped", "Message", "Login With ApplicationId Selected");
			await Navigation.PushAsync<AssociateApplicationViewModel>();
		}

		#region View model properties

		/// <summary>
		/// Gets or sets the status message.
		/// </summary>
		public string StatusMessage
		{
			get
			{
				return GetProperty<string>();
			}

			set
			{
				SetProperty(value);
				this.raisePropertyChanged("StatusMessage");
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether ths finger print sign in is visible.
		/// </summary>
		public bool FingerPrintSignInVisible
		{
			get
			{
				return GetProperty<bool>();
			}

			set
			{
				SetProperty(value);
			}
		}

		/// <summary>
		/// Gets or sets the user username.
		/// </summary>
		public string UserName
		{
			get
			{
				return GetProperty<string>();
			}

			set
			{
				SetProperty(value);
			}
		}

		/// <summary>
		/// Gets or sets the user password.
		/// </summary>
		public string Password
		{
			get
			{
				return GetProperty<string>();
			}

			set
			{
				SetProperty(value);
			}
		}

		public bool EmailAsUserName
		{
			get
			{
				if (RegexHelper.IsValidEmail(this.UserName))
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public bool IsBiometricButtonEnabled
		{
			get
			{
				return GetProperty<bool>();
			}

			set
			{
				SetProperty(value);
			}
		}

		/// <summary>
		/// Gets or sets the biometric button text.
		/// </summary>
		public string BiometricEnabledButtonText
		{
			get
			{
				return GetProperty<string>();
			}

			set
			{
				SetProperty(value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the biometric set up controls are shown.
		/// </summary>
		public bool IsEnableBiometricControls
		{
			get
			{
				return GetProperty<bool>();
			}

			set
			{
				SetProperty(value);
			}
		}

		/// <summary>
		/// Gets or sets the biometric button text.
		/// </summary>
		public string BiometricDisabledButtonText
		{
			get
			{
				return GetProperty<string>();
			}

			set
			{
				SetProperty(value);
			}
		}

		/// <summary>
		/// Gets or sets if biometrics are enabled
		/// </summary>
		public bool EnableBiometric
		{
			get
			{
				return GetProperty<bool>();
			}

			set
			{
				SetProperty(value);
			}
		}

		public bool LoanApplicationButtonIsVisible
		{
			get
			{
				return App.Instance.AppFeatures != null &&
					   App.Instance.AppFeatures.DocumentUploadFeature != null &&
					   App.Instance.AppFeatures.DocumentUploadFeature.IsAvailable &&
					   App.Instance.AppFeatures.DocumentUploadFeature.AnonymousLoanApplicationViewFeature != null &&
					   App.Instance.AppFeatures.DocumentUploadFeature.AnonymousLoanApplicationViewFeature.IsAvailable;
			}
		}

		/// <summary>
		/// Returns the main version in the format
		/// Version MainVersion
		/// </summary>
		/// <value>The application version.</value>
		public string AppVersion
		{
			get
			{
				return string.Format("Version {0}", Core.AppVersion.MainVersion);
			}
		}

		/// <summary>
		/// Gets the screen name for analytics
		/// </summary>
		/// <value>The name of the analytics screen.</value>
		public override string AnalyticsScreenName => "Login";

		#endregion
	}
}
