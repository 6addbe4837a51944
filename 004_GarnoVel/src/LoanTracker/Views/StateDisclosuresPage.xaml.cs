/*
 * Shows a page whose content comes entirely from its compiled XAML, with no code-behind logic.
 */
using Core.Views;
using GarnoVel.LoanTracker.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StateDisclosuresPage : ExtendedContentPage
    {
        public StateDisclosuresPage ()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
