/*
 * Code-behind for a Xamarin.Forms XAML page whose constructor only loads its markup.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    public partial class GetCreditReportPage
    {
        public GetCreditReportPage()
        {
            InitializeComponent();

        }
    }
}
