/*
 * Shows the community screen; at the root page, back toggles the side menu and returns true,
 * otherwise the base handler decides.
 */
using GarnoVel.LoanTracker.i18n;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class CommunityViewModel : Core.CoreViewModel
    {
        public CommunityViewModel()
        {
            Title = TitleResources.Community;
        }

        public override bool HandleBackPressed(Page page)
        {
            if (IsRoot)
            {
                App.Instance.ToggleMenu();
                return true;
            }

            return base.HandleBackPressed(page);
        }
    }
}
