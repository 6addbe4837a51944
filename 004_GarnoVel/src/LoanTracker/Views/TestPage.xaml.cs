/*
 * Code-behind for a Xamarin.Forms page built on ExtendedContentPage, whose XAML markup is compiled
 * at build time.
 */
using i18n = GarnoVel.LoanTracker.i18n.LabelResources;
using err = GarnoVel.LoanTracker.i18n.ErrorResources;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Core.Views;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TestPage : ExtendedContentPage
    {
        public TestPage()
        {
            // Builds the controls declared in the page's XAML, so elements named there are null
            // until this call runs.
            InitializeComponent();
        }
    }
}
