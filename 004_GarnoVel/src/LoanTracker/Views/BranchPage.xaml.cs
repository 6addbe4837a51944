/*
 * Code-behind for a XAML page whose markup is compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BranchPage : Core.Views.ExtendedContentPage
    {
        public BranchPage()
        {
            // Builds the controls declared in XAML; they stay null until this runs.
            InitializeComponent();
        }
    }
}
