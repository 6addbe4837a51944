/*
 * Code-behind for a Xamarin.Forms page whose content is declared in its paired XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Core.Views;
using GarnoVel.LoanTracker.i18n;
using Xamarin.Essentials;

namespace GarnoVel.LoanTracker.Views
{
    public partial class ShowDisbursementTextPage : ExtendedContentPage
    {
        public ShowDisbursementTextPage()
        {
            // Builds the XAML-declared elements, which are null until this call runs.
            InitializeComponent();
        }
    }
}
