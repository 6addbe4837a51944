/*
 * View model that adds only a settable page title to its base.
 */
namespace GarnoVel.LoanTracker.ViewModels
{
    public class WebBrowserViewModel : BrowserBaseViewModel
    {
        public string PageTitle { get; set; }
    }
}
