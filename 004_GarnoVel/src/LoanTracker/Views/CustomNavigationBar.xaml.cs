/*
 * Code-behind for a XAML view whose markup is compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomNavigationBar
    {
        public CustomNavigationBar()
        {
            // Builds the XAML-declared layout; named elements stay unset until this runs.
            InitializeComponent();
        }
    }
}
