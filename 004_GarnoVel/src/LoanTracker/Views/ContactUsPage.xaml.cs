/*
 * Code-behind for a XAML page derived from ExtendedContentPage; construction only builds the
 * XAML-declared content.
 */
using Xamarin.CommunityToolkit.Behaviors;
using Xamarin.Forms;

using GarnoVel.LoanTracker.Controls;

using Core.Views;
using Core.Enumerations;

using i18n = GarnoVel.LoanTracker.i18n;
using GarnoVel.LoanTracker.ViewModels;

namespace GarnoVel.LoanTracker.Views
{
    public partial class ContactUsPage : ExtendedContentPage
    {
        public ContactUsPage()
        {
            // Loads the matching XAML markup; without this call the page has no controls or
            // bindings.
            InitializeComponent();
        }
    }
}
