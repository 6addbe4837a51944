/*
 * Code-behind for a XAML page that only loads its compiled markup, deriving from
 * Core.Views.ExtendedContentPage.
 */
using GarnoVel.LoanTracker.i18n;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessageDetailPage : Core.Views.ExtendedContentPage
    {
        public MessageDetailPage()
        {
            // InitializeComponent builds the XAML-declared controls, so named elements stay null
            // until it runs.
            InitializeComponent();
        }
    }
}
