/*
 * Holds only the localized title for the screen that explains how to get a credit report.
 */
using Core;

using Xamarin.Forms;

using GarnoVel.i18n;

namespace GarnoVel.ViewModels
{
    public class GetCreditReportViewModel : Core.CoreViewModel
    {
        public GetCreditReportViewModel()
        {
            Title = TitleResources.HowToGetYourCreditReport;
        }
    }
}
