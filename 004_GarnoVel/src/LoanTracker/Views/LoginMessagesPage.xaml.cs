/*
 * Builds the XAML-defined page, then hides its navigation-bar back button.
 */
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.Views
{
	public partial class LoginMessagesPage : ContentPage
    {
        public LoginMessagesPage()
        {
            InitializeComponent();

            // Only hides the button; the page stays on the navigation stack.
            NavigationPage.SetHasBackButton(this, false);
        }
    }
}
