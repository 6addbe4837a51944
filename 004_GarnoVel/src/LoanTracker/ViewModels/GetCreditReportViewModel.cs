/*
 * Backs the credit report instructions page and sets only its title from resources.
 */
using GarnoVel.LoanTracker.i18n;
using Core;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class GetCreditReportViewModel : CoreViewModel
    {
        public GetCreditReportViewModel()
            : base()
        {
            Title = TitleResources.HowToGetYourCreditReport;
        }
    }
}
