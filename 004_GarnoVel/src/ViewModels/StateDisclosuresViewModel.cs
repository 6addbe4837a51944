/*
 * Lists two state disclosure entries as menu items; tapping one pushes a web browser page with
 * that state's disclosure address and title, then logs the visit. Setting SelectedItem runs the
 * item's tap command at once and then clears the selection, so the same item can be chosen again.
 * When this page is the navigation root, back toggles the app menu instead of leaving.
 */
using Xamarin.Forms;
using System.Collections.Generic;
using System.Windows;
using Core;
using Core.Logging;
using GarnoVel.i18n;

namespace GarnoVel.ViewModels
{
	public class StateDisclosuresViewModel : CoreViewModel
	{
		public List<MenuItemModel> MenuItems { get; set; }
		private static string newMexicoStateDisclosureUrl = "https://www.lender.example/state-disclosures/nm";
		private static string southCarolinaStateDisclosureUrl = "https://www.lender.example/state-disclosures/sc";
		private const string newMexico = "New Mexico";
		private const string southCarolina = "South Carolina";

		public StateDisclosuresViewModel()
		{
			Title = LabelResources.MenuStateDisclosures;
			MenuItems = new List<MenuItemModel>
			{
                new MenuItemModel()
                {
                    Name = newMexico,
                    TapCommand = GetCommand(OpenNmStateDisclosure, newMexico),
                    Badge = 0
                },
                new MenuItemModel()
                {
                    Name = southCarolina,
                    TapCommand = GetCommand(OpenScStateDisclosure, southCarolina),
                    Badge = 0
                }
            };
		}

		/// <summary>
		/// At the navigation root there is no page to return to, so back toggles the app menu and
		/// counts as handled; otherwise the base handling applies.
		/// </summary>
		public override bool HandleBackPressed(Page page)
		{
			if (IsRoot)
			{
				App.Instance.ToggleMenu();
				return true;
			}

			return base.HandleBackPressed(page);
		}

		/// <summary>
		/// The push is awaited before logging, so the trace is written only after the browser page
		/// is on the stack.
		/// </summary>
		private async void OpenNmStateDisclosure()
		{
            await Navigation.PushAsync(new WebBrowserViewModel
            {
                SourceUrl = newMexicoStateDisclosureUrl,
                Title = newMexico
            });
			Logger.Trace("Open New Mexico State Disclosure Page", "OpenNmStateDisclosure");
		}

		private async void OpenScStateDisclosure()
		{
            await Navigation.PushAsync(new WebBrowserViewModel
            {
                SourceUrl = southCarolinaStateDisclosureUrl,
                Title = southCarolina
            });
			Logger.Trace("Open South Carolina State Disclosure Page", "OpenScStateDisclosure");
		}

		private MenuItemModel selectedItem;
		public MenuItemModel SelectedItem
		{
			get { return selectedItem; }
			// The item's command runs with the item as its parameter before the field resets;
			// raising the change with null lets bindings clear the highlighted row so a repeat tap
			// selects again.
			set
			{
				if (value != null)
				{
					value.TapCommand.Execute(value);
				}
				
				selectedItem = null;
				raisePropertyChanged("SelectedItem");
			}
		}
	}
}
