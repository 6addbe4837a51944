/*
 * Code-behind for an ExtendedContentPage compiled from XAML, whose constructor only loads the
 * page's markup.
 */
using Core.Enums;
using Core.Models;
using Core.Views;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ELoanDisbursementErrorPage : ExtendedContentPage
    {
        public ELoanDisbursementErrorPage()
        {
            // Builds the controls declared in XAML; named elements stay null until this runs.
            InitializeComponent();
        }
    }
}
