/*
 * Code-behind for a XAML page built on the extended content page, with its markup compiled at
 * build time.
 */
using GarnoVel.LoanTracker.i18n;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MyDocumentsPage : Core.Views.ExtendedContentPage
    {
        public MyDocumentsPage()
        {
            // Builds the controls declared in the page's XAML markup.
            InitializeComponent();
        }
    }
}
