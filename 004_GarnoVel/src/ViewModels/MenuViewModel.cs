/*
 * Drives the app's side menu. Item visibility comes from flags read live from App.Instance, and
 * badges come from unread counts captured at construction or pushed in through the Update methods.
 * SetMainPage turns a Pages value into the master page's Detail. It builds each page once through
 * ViewFactory, wraps it in an ExtendedNavigationPage and caches it, so later taps reuse the page
 * and refresh its view model. The constructor that takes the master page subscribes to
 * IsPresented, so every binding is re-read whenever the menu opens. Commands that leave the menu
 * finish by clearing IsPresented.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Acr.UserDialogs;
using Core;
using Plugin.GoogleAnalytics;
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.Models;
using Xam.Forms.Labs.Mvvm;
using Xamarin.Forms;
using System.Windows.Input;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class MenuViewModel : CoreViewModel
    {
        public string WelcomeMessage
        {
            get;
            set;
        }

		public bool ShowSettingsItem { get { return GetProperty<bool>(); } set { SetProperty(value); } }

		/// <summary>
		/// The three expanded flags are flipped only by ToggleSubMenu and start false.
		/// </summary>
		public bool DocumentsMenuExpanded { get { return GetProperty<bool>(); } set { SetProperty(value); } }

		public bool CommunicationsMenuExpanded { get { return GetProperty<bool>(); } set { SetProperty(value); } }

		public bool AdditionalInformationMenuExpanded { get { return GetProperty<bool>(); } set { SetProperty(value); } }

		public bool UserIsGuest => App.Instance.UserType == UserType.Guest;

		public bool UserWithLoan => App.Instance.UserType == UserType.UserWithLoan;

		/// <summary>
		/// True for any user type other than Guest and UserWithLoan.
		/// </summary>
		public bool UserWithoutLoan => !UserIsGuest && !UserWithLoan;

		/// <summary>
		/// The null-conditional chain compared with true makes a missing feature list, feature or
		/// current loan count as hidden rather than throw.
		/// </summary>
		public bool ShowDocumentUploadItem => App.Instance.AppFeatures?.DocumentUploadFeature?.IsAvailable == true && App.Instance.CurrentLoan?.IsDocumentUploadAvailableForBranch == true;

		/// <summary>
		/// Needs an offer object on the app as well as the feature flag.
		/// </summary>
		public bool ShowELoanItem => App.Instance.AppFeatures?.ELoansFeature?.IsAvailable == true && App.Instance.ELoanOffer != null;

		public bool ShowTaxesItem => App.Instance.AppFeatures?.TaxesFeature?.IsAvailable == true;

		/// <summary>
		/// Changed only by the master-page constructor and UpdateNotificationCount. The private
		/// setter raises no change itself.
		/// </summary>
		public int NotificationsCount { get; private set; }

		public int MessagesCount { get; private set; }

		/// <summary>
		/// For example, 3 unread notifications and 2 unread messages give 5, and
		/// ShowCommunicationsBadge turns true.
		/// </summary>
		public int CommunicationsCount => NotificationsCount + MessagesCount;

		public bool ShowNotificationsBadge => NotificationsCount > 0;

		public bool ShowMessagesBadge => MessagesCount > 0;

		public bool ShowCommunicationsBadge => CommunicationsCount > 0;

		/// <summary>
		/// Yields null through the ?. when DependencyService has no IBiometrics implementation to
		/// return.
		/// </summary>
		public string BiometricText => DependencyService.Get<Core.Services.IBiometrics>()?.GetBiometricName();

		/// <summary>
		/// The biometric row's switch: a change turns biometric login on or off.
		/// </summary>
		public bool ToggleStatus
		{
			get => App.Instance.IsBiometricEnabled;
			// Acts only when the bound value differs from the stored flag. OnToggled can therefore
			// flip the flag instead of assigning value and still land on the requested state, and
			// a binding that writes back the current value changes nothing.
			set { if (value != App.Instance.IsBiometricEnabled) OnToggled(); }
		}

		public ICommand TapCommand => GetCommand<Pages>(SetMainPage);

		/// <summary>
		/// The parameter is the localized menu label that ToggleSubMenu compares against.
		/// </summary>
		public ICommand ToggleSubMenuCommand => GetCommand<string>(ToggleSubMenu);

		/// <summary>
		/// The URL comes from the app features' properties, and the menu closes after the browser
		/// is asked to open it.
		/// </summary>
		public ICommand OpenCareerPageCommand => GetCommand(() => { Device.OpenUri(new Uri(App.Instance.AppFeatures.AppProperties.CareerPageUrl)); CloseMenu(); });

        /// <summary>
        /// The page whose Detail is swapped and whose IsPresented is cleared. Only the constructor
        /// taking a MasterDetailPage sets it.
        /// </summary>
        MasterDetailPage master;

        /// <summary>
        /// Sets only the title. No master page, subscription or counts are set up here.
        /// </summary>
        public MenuViewModel()
		{
            Title = "Main Menu";
		}

		public ICommand OpenSfWebsiteCommand
		{
			get
			{
				Action openGarnoVelWebsiteAction = () => openSFWebsite();
				return GetCommand(openGarnoVelWebsiteAction);
            }
		}

		//Event when hardware back button is pressed
		public override bool HandleBackPressed(Page page)
		{
			//Toggle menu visibility
			App.Instance.ToggleMenu();
			// Returning true reports the back press as handled, after the menu has been toggled.
			return true;
		}

        /// <summary>
        /// Holds one navigation page per menu entry for the life of this view model. LogOut never
        /// gets an entry because it builds no page.
        /// </summary>
        Dictionary<Pages, Page> cachedPages = new Dictionary<Pages, Page>();
		public MenuViewModel(MasterDetailPage master)
        {
			this.master = master;
			// The loan and features may have changed since the menu last showed, so it reads them again as it opens.
			master.PropertyChanged += OnMasterPropertyChanged;

			// Guests keep an empty name, so the welcome format receives an empty argument. A null
			// FirstName is also formatted as empty by string.Format.
			string firstName = string.Empty;
			if (IsRegisteredUser)
			{
				firstName = App.Instance.UserInformation?.FirstName;
			}

			WelcomeMessage = string.Format(LabelResources.WelcomeMessageFormat, firstName);

			// Counts only unread items. A null list gives 0 through the ?? fallback.
			NotificationsCount = App.Instance.Notifications?.Count(n => !n.Read) ?? 0;
			MessagesCount = App.Instance.Messages?.Count(n => !n.HasRead) ?? 0;
		}

		public bool IsRegisteredUser { get => !App.Instance.IsGuest; }

		public bool IsGuestUser { get => !IsRegisteredUser; }

        public void UpdateNotificationCount(int count)
        {
			NotificationsCount = count;
			// An empty property name is the INotifyPropertyChanged signal that every property
			// changed, so the count, badge and combined-count bindings all refresh together.
			raisePropertyChanged(string.Empty);
        }

        public void UpdateMessageCount(int count)
		{
			MessagesCount = count;
			raisePropertyChanged(string.Empty);
		}

		void ToggleSubMenu(string menu)
		{
			// The label must equal the resource string exactly. An unmatched label leaves every
			// flag unchanged.
			if (menu == LabelResources.MenuDocuments) DocumentsMenuExpanded = !DocumentsMenuExpanded;
			else if (menu == LabelResources.MenuCommunication) CommunicationsMenuExpanded = !CommunicationsMenuExpanded;
			else if (menu == LabelResources.MenuAdditionalInformation) AdditionalInformationMenuExpanded = !AdditionalInformationMenuExpanded;
		}

		void OnToggled()
		{
			// Stores the negated current value first and then flips the in-memory flag, so the
			// persisted and in-memory values agree afterwards.
			App.Instance.PropertyStore.Save<bool>(GarnoVel.Constants.BiometricEnabled, !App.Instance.IsBiometricEnabled);
			App.Instance.IsBiometricEnabled = !App.Instance.IsBiometricEnabled;
		}

		void CloseMenu()
		{
			master.IsPresented = false;
		}

		void OnMasterPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			// Only the opening of the menu triggers a refresh. Closing it is ignored.
			if (e.PropertyName == nameof(master.IsPresented) && master.IsPresented)
				raisePropertyChanged(string.Empty);
		}

	    
		public void openSFWebsite()
		{
			Analytics.SendEvent("Visit Site", "Visit GarnoVel Site");
			Device.OpenUri(new Uri(Config.GarnoVelWeb));
			CloseMenu();
		}

        public void SetMainPage(Pages menupage)
        {
			// The user type, loan and features may have changed since the menu was built.
			raisePropertyChanged(string.Empty);
			// Without a loan, My Account is the page of loan options.
			if (menupage == Pages.MyAccount && UserWithoutLoan) menupage = Pages.UserLoanOptions;
			// The offer's flow replaces or covers the offer page, so the offer is built anew each time.
			if (menupage == Pages.ELoanOffer) cachedPages.Remove(menupage);
			// A cached entry is shown as it was left.
			if(cachedPages.ContainsKey(menupage))
			{
				//go back to the cached page
				master.Detail = cachedPages[menupage];
				// Refreshes the view model of the navigation stack's current page, which may be a
				// page pushed above the root rather than the root itself.
				CoreViewModel vm = (master.Detail as ExtendedNavigationPage)?.CurrentPage?.BindingContext as CoreViewModel;

				vm?.Refresh();
				   
			}
			else
			{
				//Create a new instance of the page
				Page page = null;
				// Every case except LogOut builds its page through ViewFactory. Only
				// PaymentMethods passes a prepared view model, one targeting
				// FormPostTargets.PaymentMethods; the others pass null.
				switch (menupage)
                {
					case Pages.MyAccount:
                        page = ViewFactory.CreatePage<MyAccountViewModel>(null);
                        break;
					case Pages.Notifications:
						page = ViewFactory.CreatePage<NotificationsViewModel>(null);
                        break;
					case Pages.Messages:
						page = ViewFactory.CreatePage<MessagesViewModel>(null);
						break;
                    case Pages.Community:
                        page = ViewFactory.CreatePage<CommunityViewModel>(null);
                        break;
                    case Pages.Education:
                        page = ViewFactory.CreatePage<EducationViewModel>(null);
						break;
					case Pages.ContactUs:
						page = ViewFactory.CreatePage<ContactUsViewModel>(null);
						break;

					case Pages.Profile:
						page = ViewFactory.CreatePage<ProfileViewModel>(null);
                        break;
					case Pages.PrivacyAndTerms:
						page = ViewFactory.CreatePage<PrivacyViewModel>(null);
                        break;
					case Pages.StateDisclosures:
						page = ViewFactory.CreatePage<StateDisclosuresViewModel>(null);
                        break;
					case Pages.MyBranch:
						page = ViewFactory.CreatePage<BranchViewModel>(null);
                        break;

					case Pages.FindABranch:
						page = ViewFactory.CreatePage<FindABranchViewModel>(null);
                        break;
					case Pages.PaymentMethods: page = ViewFactory.CreatePage<FormPostViewModel>(new FormPostViewModel(FormPostTargets.PaymentMethods)); break;
					case Pages.Settings: page = ViewFactory.CreatePage<SettingsViewModel>(null); break;
					case Pages.AssociateLoanMessage: page = ViewFactory.CreatePage<AssociateLoanMessageViewModel>(null); break;
					case Pages.AssociateLoan: page = ViewFactory.CreatePage<AssociateLoanViewModel>(null); break;
					case Pages.DocumentUpload: page = ViewFactory.CreatePage<DocumentUploadViewModel>(null); break;
					case Pages.UserLoanOptions: page = ViewFactory.CreatePage<UserLoanOptionsViewModel>(null); break;
					case Pages.PendingApplications: page = ViewFactory.CreatePage<PendingApplicationsViewModel>(null); break;
					case Pages.AssociateApplication: page = ViewFactory.CreatePage<AssociateApplicationViewModel>(null); break;
					case Pages.ELoanOffer: page = ViewFactory.CreatePage<ELoanOfferViewModel>(null); break;
					case Pages.MyDocuments: page = ViewFactory.CreatePage<MyDocumentsViewModel>(null); break;
					case Pages.Taxes: page = ViewFactory.CreatePage<TaxesViewModel>(null); break;
					// Clears the biometric flag in memory only; nothing is saved to the property
					// store here. The page stays null, so nothing is cached or shown, but the menu
					// still closes.
					case Pages.LogOut:
						App.Instance.IsBiometricEnabled = false;
						App.Instance.LogOut();
                        break;
                    // An unmapped value leaves the page null, so the current Detail stays.
                    default:
                        break;
                }

                if(page != null)
                {
					// Marks the new page's view model as the root of its navigation stack.
					if (page.BindingContext is CoreViewModel)
					{
						(page.BindingContext as CoreViewModel).IsRoot = true;
					}

					ExtendedNavigationPage navPage = new ExtendedNavigationPage(page)
					{
						BarBackgroundColor = Colors.TopBarColor,
						BarTextColor = Color.White,
					};

					//Cache the page and display
					cachedPages.Add(menupage, navPage);
					// The Add just above cannot hit a duplicate key, because this branch runs only
					// when the key was absent.
					master.Detail = navPage;
				} 

			}
			// Runs on every path, including reuse, LogOut and unmapped values.
			CloseMenu();
        }
    }
}
