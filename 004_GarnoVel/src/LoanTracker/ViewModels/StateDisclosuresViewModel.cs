/*
 * Lists two state disclosure entries and opens the chosen state's disclosure page in the in-app
 * browser. Each menu item carries its own command. The SelectedItem setter runs that command and
 * then clears the selection, so the list acts as a set of buttons.
 */
namespace GarnoVel.LoanTracker.ViewModels
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using Core;
    using Core.Logging;
    using i18n;
    using Models;
    using Xamarin.Forms;

    public class StateDisclosuresViewModel : CoreViewModel
    {
        private static string newMexicoStateDisclosureUrl = "https://www.lender.example/state-disclosures/nm";
        private static string southCarolinaStateDisclosureUrl = "https://www.lender.example/state-disclosures/sc";

        private MenuItemModel selectedItem;

        private const string newMexico = "New Mexico";
        private const string southCarolina = "South Carolina";

        public StateDisclosuresViewModel()
        {
            this.Title = LabelResources.MenuStateDisclosures;
            // Badge is 0 on both entries, and each entry's name is also the title of the browser
            // page it opens.
            this.MenuItems = new List<MenuItemModel>()
            {
                new MenuItemModel()
                {
                    Name = newMexico,
                    TapCommand = GetCommand(() => EnsureSingle(OpenNmStateDisclosure), newMexico),
                    Badge = 0
                },
                new MenuItemModel()
                {
                    Name = southCarolina,
                    TapCommand = GetCommand(() => EnsureSingle(OpenScStateDisclosure), southCarolina),
                    Badge = 0
                }
            };
        }

        public List<MenuItemModel> MenuItems { get; set; }

        /// <summary>
        /// At the root of navigation, back toggles the menu and counts as handled; elsewhere the
        /// base handling decides.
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

        private async Task OpenNmStateDisclosure()
        {
            await Navigation.PushAsync<WebBrowserViewModel>(new WebBrowserViewModel { SourceUrl = newMexicoStateDisclosureUrl, Title = newMexico });
            // The trace is written only after the push completes.
            Logger.Trace($"Open New Mexico State Disclosure Page", nameof(OpenNmStateDisclosure));
        }

        private async Task OpenScStateDisclosure()
        {
            await Navigation.PushAsync<WebBrowserViewModel>(new WebBrowserViewModel { SourceUrl = southCarolinaStateDisclosureUrl, Title = southCarolina });
            Logger.Trace($"Open South Carolina State Disclosure Page", nameof(OpenScStateDisclosure));
        }

        public MenuItemModel SelectedItem
        {
            get => this.selectedItem;
            // Any non-null value runs its TapCommand at once. The backing field is then always
            // left null and a change is raised, so the bound list shows no selection and tapping
            // the same row again sets a non-null value again.
            set
            {
                if (value != null)
                {
                    value.TapCommand.Execute(value);
                }

                this.selectedItem = null;
                this.raisePropertyChanged(nameof(this.SelectedItem));
            }
        }
    }
}
