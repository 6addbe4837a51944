/*
 * Community screen view model that sets a localized title and overrides back handling.
 */
using Xamarin.Forms;

using GarnoVel.i18n;

namespace GarnoVel.ViewModels
{
    public class CommunityViewModel : Core.CoreViewModel
    {
        public CommunityViewModel()
        {
            Title = TitleResources.Community;
        }

        public override bool HandleBackPressed(Page page)
        {
            // At the root, back opens or closes the menu and reports the press as handled.
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }
            return base.HandleBackPressed(page);
        }
    }
}
