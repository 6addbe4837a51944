/*
 * Code-behind for a compiled XAML page that adds no behavior beyond loading its markup.
 */
using Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpAccountNumberPage : ExtendedContentPage
    {
        public HelpAccountNumberPage()
        {
            // Builds the controls declared in the paired XAML; without this call the page shows
            // nothing.
            InitializeComponent();
        }
    }
}
