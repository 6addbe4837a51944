/*
 * Page code-behind that only builds the controls declared in its compiled XAML.
 */
using Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpBranchNumberPage : ExtendedContentPage
    {
        public HelpBranchNumberPage()
        {
            // Generated from the XAML; without this call the page shows none of its content.
            InitializeComponent();
        }
    }
}
