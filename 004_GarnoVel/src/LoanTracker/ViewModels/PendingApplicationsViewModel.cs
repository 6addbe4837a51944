/*
 * Sets the pending applications title; on a root page the back action toggles the app menu and
 * reports the press as handled, otherwise the base class handles it.
 */
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class PendingApplicationsViewModel : Core.CoreViewModel
    {        
        public PendingApplicationsViewModel()
        {
            Title = i18n.TitleResources.PendingApplications;
        }

        public override async void InitPage()
        {
            base.InitPage();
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
