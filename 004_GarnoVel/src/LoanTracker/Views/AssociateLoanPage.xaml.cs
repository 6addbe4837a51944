/*
 * Code-behind for a compiled XAML page; its constructor just builds the markup-defined view.
 */
using GarnoVel.LoanTracker.i18n;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AssociateLoanPage
    {
        public AssociateLoanPage()
        {
            // Builds the XAML elements; named controls stay null until this runs.
            InitializeComponent();
        }
    }
}
