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
    /// <summary>
    /// Builds the side menu and swaps the detail page of the MasterDetailPage. Pages are cached per
    /// menu entry, so reopening an entry reuses the same page instead of rebuilding it.
    /// </summary>
    public class MenuViewModel : CoreViewModel
    {
        public string WelcomeMessage
        {
            get;
            set;
        }

		public bool ShowSettingsItem { get { return GetProperty<bool>(); } set { SetProperty(value); } }

		public List<MenuItemModel> MenuItems { get { return GetProperty<List<MenuItemModel>>(); } set { SetProperty(value); } }

        MasterDetailPage master;

        /// <summary>
        /// This constructor leaves master null, so CloseMenu and SetMainPage would fail on an
        /// instance built this way.
        /// </summary>
        public MenuViewModel()
		{
            Title = "Main Menu";
		}

		public ICommand OpenSFWebsiteCommand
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
			// Returning true consumes the back press, so the hardware back button opens or closes
			// the menu instead of leaving the page.
			return true;
		}

        Dictionary<Pages, Page> cachedPages = new Dictionary<Pages, Page>();
		public MenuViewModel(MasterDetailPage master)
        {
			this.master = master;

			string firstName = string.Empty;
			// Guests have no user information, so the welcome text is formatted with an empty
			// name.
			if (IsRegisteredUser)
			{
				firstName = App.Instance.UserInformation.FirstName;
			}

			WelcomeMessage = string.Format(LabelResources.WelcomeMessageFormat, firstName);

			MenuItems = BuildMenuItems();
		}

		/// <summary>
		/// Builds the menu items.
		/// </summary>
		List<MenuItemModel> BuildMenuItems()
		{
			// Guests get only the public pages. The menu is built once in the constructor, so a
			// change between guest and registered user needs a new instance.
			if (IsGuestUser)
			{
				return new List<MenuItemModel>
				{
					new MenuItemModel()
					{
						Name = LabelResources.MenuFindABranch,
						TapCommand = OnTapCommand(Pages.FindABranch),
						Badge = 0
                    },
					new MenuItemModel()
					{
						Name = LabelResources.MenuEducation,
						TapCommand = OnTapCommand(Pages.Education),
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuCommunity,
						TapCommand = OnTapCommand(Pages.Community),
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuPrivacyAndTerms,
						TapCommand = OnTapCommand(Pages.PrivacyAndTerms),
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuStateDisclosures,
						TapCommand = OnTapCommand(Pages.StateDisclosures),
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuWebsite,
						TapCommand = OpenSFWebsiteCommand,
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuContactUs,
						TapCommand = OnTapCommand(Pages.ContactUs),
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuLogOut,
						TapCommand = OnTapCommand(Pages.LogOut),
						Badge = 0
					}
				};
			}
			else
			{
					// Counts are taken when the menu is built; UpdateNotificationCount and
					// UpdateMessageCount adjust them later. A null list counts as zero.
					int badgeCount = App.Instance.Notifications?.Count(n => !n.Read) ?? 0;
					int messageCount = App.Instance.Messages?.Count(n => !n.HasRead) ?? 0;

				var biometricsSrv = DependencyService.Get<Core.Services.IBiometrics>();

				return new List<MenuItemModel>
				{
					new MenuItemModel()
					{
						// The biometric toggle row also opens My Account when tapped. Its label
						// comes from the device service, so it cannot be found by name the way the
						// badge rows are.
						Name = biometricsSrv.GetBiometricName(),
						TapCommand = OnTapCommand(Pages.MyAccount),
						ToggleCommand = GetCommand(OnToggled),
						ShowToggle = biometricsSrv.IsBiometricsOnDevice(),
						ToggleStatus= App.Instance.IsBiometricEnabled,
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuMyAccount,
						TapCommand = OnTapCommand(Pages.MyAccount),
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuNotifications,
						TapCommand = OnTapCommand(Pages.Notifications),
						Badge = badgeCount
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuMessages,
						TapCommand = OnTapCommand(Pages.Messages),
						Badge = messageCount
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuMyBranch,
						TapCommand = OnTapCommand(Pages.MyBranch),
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuFindABranch,
						TapCommand = OnTapCommand(Pages.FindABranch),
						Badge = 0
                    },
					new MenuItemModel()
					 {
						Name = LabelResources.MenuEducation,
						TapCommand = OnTapCommand(Pages.Education),
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuCommunity,
						TapCommand = OnTapCommand(Pages.Community),
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuPrivacyAndTerms,
						TapCommand = OnTapCommand(Pages.PrivacyAndTerms),
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuStateDisclosures,
						TapCommand = OnTapCommand(Pages.StateDisclosures),
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuContactUs,
						TapCommand = OnTapCommand(Pages.ContactUs),
						Badge = 0
					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuWebsite,
						TapCommand = OpenSFWebsiteCommand,
						Badge = 0

					},
					new MenuItemModel()
					{
						Name = LabelResources.MenuProfile,
						TapCommand = OnTapCommand(Pages.Profile),
						Badge = 0
					},
					new MenuItemModel()

					{
						Name = LabelResources.MenuLogOut,
						TapCommand = OnTapCommand(Pages.LogOut),
						Badge = 0
					}
				};
			}
		}


		public bool IsRegisteredUser { get => !App.Instance.IsGuest; }

		public bool IsGuestUser { get => !IsRegisteredUser; }

        public void UpdateNotificationCount(int count)
        {
			// The row is found by its localized label, so it must match the Name used in
			// BuildMenuItems. Guests have no such row, and the call does nothing for them.
			var notificationMenuItem = MenuItems.FirstOrDefault(x => x.Name == LabelResources.MenuNotifications);
			if (notificationMenuItem != null)
            {
                notificationMenuItem.Badge = count;
            }
        }

        public void UpdateMessageCount(int count)
		{
            var messageMenuItem = MenuItems.FirstOrDefault(x => x.Name == LabelResources.MenuMessages);
            if (messageMenuItem != null)
			{
				messageMenuItem.Badge = count;
			}
		}

		MenuItemModel selectedItem;
		public MenuItemModel SelectedItem
		{
			get
			{
				return selectedItem;
			}
			set
			{
				// Selecting an item runs its command and then clears the selection. This lets the
				// same item be tapped again, because a ListView does not fire again for an item
				// that is already selected.
				if (value != null)
				{
					value.TapCommand.Execute(value);
				}
					 
				selectedItem = null;
				raisePropertyChanged("SelectedItem");
			}
		}


		ICommand OnTapCommand(Pages page)
		{
			Action openPageAction = () => SetMainPage(page);

			// The page name is passed with the command, presumably so each menu entry gets its own
			// command instance.
			return GetCommand(openPageAction, page.ToString());
		}


		void OnToggled()
		{
			// The saved value and the in-memory flag are both set to the opposite of the current
			// flag. The save must happen first, because it reads the flag before it is flipped.
			App.Instance.PropertyStore.Save<bool>(GarnoVel.Constants.BiometricEnabled, !App.Instance.IsBiometricEnabled);
			App.Instance.IsBiometricEnabled = !App.Instance.IsBiometricEnabled;
		}

		void CloseMenu()
		{
			master.IsPresented = false;
		}

	    
		public void openSFWebsite()
		{
			Analytics.SendEvent("Visit Site", "Visit GarnoVel Site");
			Device.OpenUri(new Uri(Config.GarnoVelWeb));
			CloseMenu();
		}

        public void SetMainPage(Pages menupage)
        {
			// A cached page is shown again as it was left, and only its top page's view model is
			// refreshed.
			if(cachedPages.ContainsKey(menupage))
			{
				//go back to the cached page
				master.Detail = cachedPages[menupage];
				CoreViewModel vm = (master.Detail as ExtendedNavigationPage)?.CurrentPage?.BindingContext as CoreViewModel;

				vm?.Refresh();
				   
			}
			else
			{
				//Create a new instance of the page
				Page page = null;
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
					case Pages.LogOut:
						// LogOut clears biometrics and builds no page. It is never cached, so the
						// menu only closes afterward.
						App.Instance.IsBiometricEnabled = false;
						App.Instance.LogOut();
                        break;
                    default:
                        break;
                }

                if(page != null)
                {
					// IsRoot is set on each menu page's view model so it is treated as the root of
					// its own navigation stack.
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
					master.Detail = navPage;
				} 

			}
			CloseMenu();
        }
    }
}
