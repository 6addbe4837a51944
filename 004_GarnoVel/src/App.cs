/*
 * Serves as the application's root and single shared instance. The constructor sets resource
 * cultures, config and analytics, registers page and view model pairs, restores the stored
 * identity and biometric flag, and starts location; it then shows a loading page until app
 * features and login-change state arrive, and only then shows the login page. AfterLogin saves the
 * token, builds the master-detail menu and registers push tags from UserInformationMobile,
 * MyBranch and LoanSummary, so those must be filled first. LogOut clears the held user and loan
 * data and rebuilds the startup page, and a resume more than five minutes after sleep triggers it.
 */
using System;
using Acr.UserDialogs;
using Core;
using Core.Logging;
using Core.Models;
using Core.Services;
using Plugin.GoogleAnalytics;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Services;
using GarnoVel.LoanTracker.ViewModels;
using GarnoVel.LoanTracker.Views;
using Xam.Forms.Labs.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Maps;
using GarnoVel.LoanTracker.Models;
using System.Collections.Generic;
using System.Linq;

namespace GarnoVel
{
	public class App : Application
	{
		/// <summary>
		/// Assigned at the start of the constructor and returned by Instance, so it is null only
		/// before the first App is built.
		/// </summary>
		static App instance;
		public MenuViewModel Menu { get; private set; }
		public IdentityModel Identity { get; private set; }

		/// <summary>
		/// Navigation page built by SetRootPage for the login flow; SetMenuPage replaces it as
		/// MainPage with the master-detail page.
		/// </summary>
		ExtendedNavigationPage Nav;
		/// <summary>
		/// Created lazily by SetMenuPage; while null the next SetMenuPage builds a fresh menu, and
		/// LogOut sets it back to null.
		/// </summary>
		public MasterDetailPage master;
		public IAnalytics Analytics;

		#region App Info

		public UserInformationModel UserInformation{ get; internal set; }

		public List<LoanSummaryModel> LoanSummary { get; internal set; }

		public List<RecentNotificationModel> Notifications { get; internal set; }

		public List<PaymentHistoryModel> Payments { get; set; }

		public BranchModel MyBranch { get; internal set; }

		public BranchInformation BranchLocation { get; internal set; }

		public UserInformationMobileModel UserInformationMobile { get; set; }

		public UserLoanFeaturesResponse UserLoanFeatures { get; set; }

		/// <summary>
		/// Loaded before the login page is shown; guests and signed-in users read it.
		/// </summary>
		public AppFeaturesResponse AppFeatures { get; set; }

		/// <summary>
		/// Starts as an empty model so it is never null while SetMainStartupPage is still awaiting
		/// the fetched value that replaces it.
		/// </summary>
		public LoginChangedModel LoginChanged { get; private set; } = new LoginChangedModel ();

		public LoanSummaryModel CurrentLoan { get; private set; }

		public List<BranchModel> MyBranches { get; set; }

		public ELoanOfferModel ELoanOffer { get; set; }

		public List<DocumentTypeResponse> DocumentTypes { get; set; }

		public LoanApplicationModel LoanApplication { get; set; }

		public TermsResponse UserTermsResponse { get; set; }

		public UserType UserType { get; set; }

		/// <summary>
		/// Offer id, or 0 when no offer is loaded, as after LogOut.
		/// </summary>
		public long Id => ELoanOffer?.Id ?? 0;

		#endregion

		public Config AppConfig => (Config)BaseConfig.Instance;

		public bool IsGuest { get; set; }

		public bool IsBiometricEnabled { get; set; }

		public List<MessageModel> Messages { get; internal set; }

		public MessageModel BannerMessage { get; internal set; }

		public static App Instance{ get { return instance; } }

		public  event EventHandler Sleeping;

		public ExtendedNavigationPage Navigation {
			get { return Nav; }	
		}
		/// <summary>
		/// Five minutes; OnResume logs out when time spent in the background exceeds this.
		/// </summary>
		TimeSpan InactivityTimout = new TimeSpan (0, 5, 0);
		/// <summary>
		/// UTC time of the last OnSleep; null until the app first sleeps.
		/// </summary>
		public DateTime? BackgroundTime;
		private IAccountStore secureAccount;
		private IAppPropertyStore propertyStore;

		public App ()
		{
			instance = this;

			SetLocalization ();

			Config.Init ();

			InitializeAnalytics ();

			RegisterMVVM ();

			// A null result means nothing was saved yet; an empty identity replaces it so later
			// reads such as Identity.UserName work.
			Identity = AccountStore.Get<IdentityModel>(BaseConfig.Instance.UserCredsKey, BaseConfig.Instance.ServiceId);
			if (Identity == null)
				Identity = new IdentityModel ();

			IsBiometricEnabled = Instance.PropertyStore.GetBool (Constants.BiometricEnabled);

			RegisterLocation ();

			// SetMainStartupPage is async void, so the constructor returns once the loading page
			// is set, before the login page exists.
			SetMainStartupPage ();
		}
		public void RegisterLocation(){
			var locService = DependencyService.Get<ILocationService>();
			if (locService != null) {
				Logger.Trace ("I have a location object");
				locService.Init ();
				Logger.Trace(" Do I have location ? : "+(locService.IsServiceAvailable ? " YES" : " NO!"));

				// This should run each time the app starts
				// The request to use location is handled in the device dependant code
				locService.GetLocation ();


			}

		}

		void SetLocalization ()
		{
			// Set culture info for accessing button, error, lable, message resx files
			var culture= DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
			ButtonResources.Culture = culture;
			ErrorResources.Culture = culture;
			MessageResources.Culture = culture;
			TitleResources.Culture = culture;
			LabelResources.Culture = culture;
			ResourceStrings.Culture = culture;


			// Each resource manager is handed to TranslateCommon in this order after its culture
			// is set.
			TranslateCommon.AddResourceManager (ButtonResources.ResourceManager);
			TranslateCommon.AddResourceManager (ErrorResources.ResourceManager);
			TranslateCommon.AddResourceManager (MessageResources.ResourceManager);
			TranslateCommon.AddResourceManager (TitleResources.ResourceManager);
			TranslateCommon.AddResourceManager (LabelResources.ResourceManager);
			TranslateCommon.AddResourceManager(ResourceStrings.ResourceManager);
		}

		public int PendingPaymentCount(string loanNumber){
			// Counts payments for the loan whose status is pending; with no Payments list the
			// result is 0. Example: three payments on loan "A", two pending, gives 2.
			return Payments?.Where (p => p.LoanNumber == loanNumber && p.Status == Constants.PaymentPending).Count () ?? 0;
		}

		public decimal PendingPaymentAmount(string loanNumber){
			// Sums the amounts of the same pending payments; no list or no match gives 0, since
			// the sum of an empty sequence is 0.
			return Payments?.Where (p => p.LoanNumber == loanNumber && p.Status == Constants.PaymentPending).Sum(s=>s.Amount) ?? 0;
		}

		public void ToggleMenu(){
			// master is null before login and after LogOut, and the toggle does nothing then.
			if (master != null) {
				master.IsPresented = !master.IsPresented;
			}
		}

		/// <summary>
		/// Sets CurrentLoan to the given loan, else keeps the current one while it is still in
		/// LoanSummary, else takes the first loan; MyBranch follows the loan's branch.
		/// </summary>
		public LoanSummaryModel GetOrSetCurrentLoanAndMyBranch (LoanSummaryModel loan = null)
		{
			// Order of choice: the passed loan; else the loan in LoanSummary with the current
			// AccountId; else the first loan. Example: with loans A(1) and B(2) and B current, B
			// is kept; after a refresh without account 2, A is taken. With a null LoanSummary and
			// no argument the result is null.
			CurrentLoan = loan ?? LoanSummary?.FirstOrDefault (l => l.AccountId == CurrentLoan?.AccountId) ?? LoanSummary?.FirstOrDefault ();
			// The branch matching the chosen loan's BranchId, else the first branch, else null
			// when MyBranches is null.
			MyBranch = MyBranches?.FirstOrDefault (b => b.BranchId == CurrentLoan?.BranchId) ?? MyBranches?.FirstOrDefault ();
			return CurrentLoan;
		}

		internal void LogOut ()
		{
			Analytics.SendEvent ("Application", "Log Out");

			var userId = Identity.UserName;
			// Only the user name and password carry over, so the token and its expiry are dropped;
			// the saved name is what SetMainStartupPage later passes to DidLoginChanged.
			Identity = new IdentityModel () { UserName = userId, Password = Identity.Password };
			AccountStore.Save<IdentityModel>(BaseConfig.Instance.UserCredsKey, Identity, BaseConfig.Instance.ServiceId);

			// Clearing master makes the next SetMenuPage build a new menu instead of reusing this
			// session's pages.
			Nav = null;
			master = null;
			Menu = null;

			UserInformation = null;
			LoanSummary = null;
			Notifications = null;
			Payments  = null;
			MyBranch  = null;
			BranchLocation  = null;
			UserInformationMobile = null;
			UserLoanFeatures = null;
			CurrentLoan = null;
			MyBranches = null;
			ELoanOffer = null;
			LoanApplication = null;
			UserTermsResponse = null;
			// The enum's default value stands for no user type.
			UserType = default (UserType);
			Messages = null;
			BannerMessage = null;

			// Replaces MainPage with the loading page and then the login page.
			SetMainStartupPage ();

		}

		internal void AfterLogin (string user, string pass, AuthResponse authResponse)
		{
			// A null user name means the caller chose guest access.
			if (user == null) {
				GuestLogin ();
				return;
			}

			// The identity is saved first, then the menu opens on My Account, then push is
			// registered from data already loaded by the caller.
			AfterLoginSetIdentity (user, pass, authResponse);

			SetMenuPage (Pages.MyAccount);

			AfterLoginRegisterForPush ();
		}

		public void GuestLogin ()
		{
			IsGuest = true;
			// On a newly built master, IsPresented starts false, so the toggle opens the menu.
			SetMenuPage (Pages.Community);
			this.ToggleMenu ();
		}

		public void AfterLoginSetIdentity (string user, string pass, AuthResponse authResponse)
		{
			IsGuest = false;
			Identity.UserName = user;
			Identity.Password = pass;

			Identity.AccessToken = authResponse.access_token;
			// expires_in counts seconds from now, in UTC. Example: 3600 gives an expiry one hour
			// after this call.
			Identity.TokenExpires = DateTime.UtcNow.AddSeconds (authResponse.expires_in);

			// Saved so the constructor restores this identity on the next launch.
			AccountStore.Save (BaseConfig.Instance.UserCredsKey, Identity, BaseConfig.Instance.ServiceId);
		}

		/// <summary>
		/// Stores the identity under the user's e-mail, the name later logins use.
		/// </summary>
		public void SetAccountStore (string email)
		{
			// Only the user name changes; the token, password and expiry stay as they are.
			Identity.UserName = email;
			AccountStore.Save (BaseConfig.Instance.UserCredsKey, Identity, BaseConfig.Instance.ServiceId);
		}

		public void AfterLoginRegisterForPush ()
		{
			// Register for push notifications for this device & user
			var tags = new List<string>();
			// UserInformationMobile, MyBranch and LoanSummary must be non-null here, or this
			// method throws before RegisterForPush. Example tags: the person id, "User:42", "IOS",
			// "All", "BranchId:7", "VersionV41", then each loan number.
			tags.Add (UserInformationMobile.PersonId);
			tags.Add ("User:" + UserInformationMobile.UserId);
			tags.Add (Styles.IsIOS ? "IOS" : "DROID");
			tags.Add ("All");
			tags.Add ("BranchId:" + MyBranch.BranchId);
			tags.Add ("VersionV41");

			// Tag every loan, so we get push for loan status
			foreach (var loan in LoanSummary) {
				tags.Add (loan.LoanNumber);
			}

			RegisterForPush (tags);
		}

		private void RegisterMVVM ()
		{

			// Each pair lets ViewFactory.CreatePage for the view model build its page;
			// SetRootPage, SetMenuPage and OpenWebView rely on the LoginViewModel, MenuViewModel
			// and WebBrowserViewModel pairs.
			ViewFactory.Register<MenuPage, MenuViewModel> ();
			ViewFactory.Register<LoginPage, LoginViewModel> ();
			ViewFactory.Register<RegisterUserPage, RegisterUserViewModel> ();
			ViewFactory.Register<ResetPasswordPage, ResetPasswordViewModel> ();
			ViewFactory.Register<MyAccountPage, MyAccountViewModel> ();
			ViewFactory.Register<AccountDetailPage, AccountDetailViewModel> ();
			ViewFactory.Register<BranchPage, BranchViewModel> ();
			ViewFactory.Register<FindABranchPage, FindABranchViewModel> ();
			ViewFactory.Register<NotificationsPage, NotificationsViewModel> ();
			ViewFactory.Register<NotificationDetailPage, NotificationDetailViewModel> ();
			ViewFactory.Register<MessagesPage, MessagesViewModel> ();
			ViewFactory.Register<CommunityPage, CommunityViewModel> ();
			ViewFactory.Register<EducationPage, EducationViewModel> ();
			ViewFactory.Register<GetCreditReportPage, GetCreditReportViewModel> ();
			ViewFactory.Register<ContactUsPage, ContactUsViewModel> ();
			ViewFactory.Register<ProfilePage, ProfileViewModel> ();
			ViewFactory.Register<ChangePasswordPage, ChangePasswordViewModel> ();
			ViewFactory.Register<ChangeEmailPage, ChangeEmailViewModel> ();
			ViewFactory.Register<PrivacyPage, PrivacyViewModel> ();
			ViewFactory.Register<StateDisclosuresPage, StateDisclosuresViewModel> ();
			ViewFactory.Register<WebBrowserPage, WebBrowserViewModel> ();
			ViewFactory.Register<HelpBranchNumberPage, HelpBranchNumberViewModel> ();
			ViewFactory.Register<HelpAccountNumberPage, HelpAccountNumberViewModel> ();
			ViewFactory.Register<MessageDetailPage, MessageDetailViewModel> ();
			ViewFactory.Register<AssociateApplicationPage, AssociateApplicationViewModel> ();
			ViewFactory.Register<AssociateLoanMessagePage, AssociateLoanMessageViewModel> ();
			ViewFactory.Register<AssociateLoanPage, AssociateLoanViewModel> ();
			ViewFactory.Register<ChooseDisbursementPage, ChooseDisbursementViewModel> ();
			ViewFactory.Register<DocumentUploadPage, DocumentUploadViewModel> ();
			ViewFactory.Register<DocusignWebViewPage, DocusignWebViewViewModel> ();
			ViewFactory.Register<ELoanDisbursementErrorPage, ELoanDisbursementErrorViewModel> ();
			ViewFactory.Register<ELoanOfferPage, ELoanOfferViewModel> ();
			ViewFactory.Register<ELoanSignPage, ELoanSignViewModel> ();
			ViewFactory.Register<ELoanThankYouPage, ELoanThankYouViewModel> ();
			ViewFactory.Register<FormPostPage, FormPostViewModel> ();
			ViewFactory.Register<HtmlPopupPage, HtmlPopupViewModel> ();
			ViewFactory.Register<LoginMessagesPage, LoginMessagesViewModel> ();
			ViewFactory.Register<MyDocumentsPage, MyDocumentsViewModel> ();
			ViewFactory.Register<PendingApplicationsPage, PendingApplicationsViewModel> ();
			ViewFactory.Register<SettingsPage, SettingsViewModel> ();
			ViewFactory.Register<ShowDisbursementTextPage, ShowDisbursementTextViewModel> ();
			ViewFactory.Register<TaxesWebView, TaxesViewModel> ();
			ViewFactory.Register<TermsOfUsePage, TermsOfUseViewModel> ();
			ViewFactory.Register<TextAlertDetailsPage, TextAlertDetailsViewModel> ();
			ViewFactory.Register<TextSetupPage, TextSetupViewModel> ();
			ViewFactory.Register<UserLoanOptionsPage, UserLoanOptionsViewModel> ();
			ViewFactory.Register<WebErrorPage, WebErrorViewModel> ();

		}

		private void SetRootPage<T> (T vm = default(T))
			where T : ViewModel
		{
			// With no view model given, the factory creates one; otherwise the page wraps the
			// given one.
			var rootpage = vm == null ? ViewFactory.CreatePage<T> () : ViewFactory.CreatePage<T> (vm);
			// Each call builds a new navigation stack and drops the previous Nav.
			Nav = new ExtendedNavigationPage (rootpage);
			Nav.BarBackgroundColor = Colors.TopBarColor;
			Nav.BarTextColor = Color.White;
			MainPage = Nav;

		}

		public void SetMenuPage (Pages menuPage)
		{

			try {
				// The first call builds the master page, menu view model and menu page and makes
				// them MainPage; later calls only change the shown page through Menu. Exceptions
				// are logged and swallowed, leaving MainPage as it was.
				if (master == null) {
					master = new MasterDetailPage ();
					Menu = new MenuViewModel (master);
					master.Master = ViewFactory.CreatePage<MenuViewModel> (Menu);

					Menu.SetMainPage (menuPage);
					MainPage = master;
				}else{
					Menu.SetMainPage (menuPage);
				}
			} catch (Exception e) {
				Logger.LogException (e);
			}
		}

		public Page OpenWebView(string url,string pageTitle){
			// The initializer sets the URL and title on the view model; the page is returned, not
			// pushed, so the caller navigates to it.
			return  ViewFactory.CreatePage<WebBrowserViewModel>((vm,page) =>{
				vm.SourceUrl = url;
				vm.Title = pageTitle; 
			});
		}



		protected override void OnStart ()
		{

		}

		protected override void OnSleep ()
		{
			Logger.Trace ("Application SLEEP");
			// Subscribers run before the background time and notification flag are set.
			if (Sleeping != null) {Sleeping (this, new EventArgs ());}

			var notServ = DependencyService.Get<INotificationService> ();

			BackgroundTime = DateTime.UtcNow;
			if (notServ != null) {
				notServ.AppIsInBackground = true;
			}

			Analytics.SetEndSession (true);
		}

		protected override void OnResume ()
		{
			Logger.Trace ("Application RESUME");
			var notServ = DependencyService.Get<INotificationService> ();
			if (notServ != null) {
				notServ.AppIsInBackground = false;
			}

			// Check for  inactive time if longer than Timeout , send user to login
			if (BackgroundTime != null ) {
				// Example: sleep at 10:00:00 and resume at 10:05:01 gives 5:01, over the limit, so
				// the user is logged out; exactly five minutes is not.
				if (DateTime.UtcNow - BackgroundTime.Value > InactivityTimout) {
					Analytics.SendEvent ("Application", "Log Out - Inactivity");
					this.LogOut ();
				}
			}

			try {
				// Only an identity that passes HasGoodInfo triggers a refresh; any exception is
				// swallowed so the analytics session still starts.
				if (Identity.HasGoodInfo ()) {
					NotificationsViewModel.RefreshNotifications ();
				}
			} catch {
			}

			Analytics.SetStartSession (true);
		}

		public IAccountStore AccountStore {
			// Resolved on first access and cached; a null result is not cached, so the next access
			// asks the DependencyService again.
			get{ return secureAccount ?? (secureAccount = DependencyService.Get<IAccountStore> ()); }
		}
		public IAppPropertyStore PropertyStore{
			get{ return propertyStore ?? (propertyStore = DependencyService.Get<IAppPropertyStore> ()); }
		}
		public PushNotification LastPushNotification{ get; set; }


		async void SetMainStartupPage ()
		{
			// The login page reads the app features and the login-changed state as it is built, so
			// both are loaded first behind the splash page.
			MainPage = new LoadingPage ();
			AppFeatures = await SecurityAPI.Instance.GetAppFeatures ();
			LoginChanged = await SecurityAPI.Instance.DidLoginChanged (Identity.UserName);
			SetRootPage<LoginViewModel> ();
		}

		/// <summary>
		/// These wrappers let other code run the protected lifecycle handlers directly.
		/// </summary>
		public void CallSleep () => OnSleep ();

		public void CallResume () => OnResume ();

		public void GoToNotification ()
		{
		}

		public void RegisterForPush(List<string>tags){
			Logger.Trace ("Registering for push!");
			try{
				var notService = DependencyService.Get<INotificationService>();
				if (notService != null ) {
					notService.RegisterConfigurationData (BaseConfig.Instance.AzureServiceUrl , BaseConfig.Instance.AzureServiceKey);

					// Removing before adding leaves one subscription per handler even when each
					// login calls this again; removing an absent handler does nothing.
					notService.NotificationReceived -= HandleNotificationReceived;
					notService.RegistrationComplete -= PushRegistered;

					notService.NotificationReceived += HandleNotificationReceived;
					notService.RegistrationComplete += PushRegistered;

					Logger.Trace ("Push Tags = "+string.Join(" || ", tags));
					notService.RegisterForAzurePush (tags.ToArray ());

				}else{
					Logger.Trace(" !!!!***   !!!!***   !!!!***   NO NOTIFICATION SERVICE !!!!***   !!!!***   !!!!***");
				}

			}catch(Exception e){
				Logger.LogException (e);
			}

	}

		void HandleNotificationReceived (object sender, Core.Services.PushNotification e)
		{
			try{
			Logger.Trace("I got a push notification!!!!");
			// Notifications received in the background return here, with no sound, alert or
			// refresh.
			if(e.ReceivedInBackground){ return;}
				var notificationService = DependencyService.Get<ISoundService> ();
				if (notificationService != null) {
					notificationService.PlaySystemSound (eSystemSound.Note3);
				}
				// The alert is shown first, then the notification list is refreshed.
				UserDialogs.Instance.Alert(e.Message, "Notification", null);
				NotificationsViewModel.RefreshNotifications();

			}catch(Exception ex){
				Logger.LogException (ex);
			}
		}

		void PushRegistered(object sender, string pushToken)
		{
			Logger.Trace ("Push Registered! " + pushToken);
			var notService = DependencyService.Get<INotificationService> ();
			if (notService != null) {
				// The handler removes itself after the first completion; the next RegisterForPush
				// adds it back.
				notService.RegistrationComplete -= PushRegistered;
			}
		}
	
		void InitializeAnalytics ()
		{
			try {
				Logger.Trace ("Initializing Google Analytics", "InitializeAnalytics");
				Analytics = DependencyService.Get<IAnalytics> ();
				// The tracker is configured before InitTracker; if any step throws, the remaining
				// steps, including the launch event, are skipped and the exception is logged.
				GoogleAnalytics.Current.Config.TrackingId = Config.GAKey;
				GoogleAnalytics.Current.Config.AppId = "LoanTracker";
				GoogleAnalytics.Current.Config.AppName = "LoanTracker";
				GoogleAnalytics.Current.Config.AppVersion = AppVersion.GetVersion ();
				GoogleAnalytics.Current.InitTracker ();
				Analytics.SendEvent ("Application", "AppLaunch", AppVersion.GetVersion ());
				Analytics.SetStartSession (true);
			} catch (Exception e) {
				Logger.LogException (e);
			}
		}
	
		void CheckServiceAvailability(){}
	}
}
