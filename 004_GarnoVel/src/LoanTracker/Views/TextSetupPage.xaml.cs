/*
 * Code-behind for a compiled-XAML page that tells the bound TextSetupViewModel when the phone
 * entry loses focus; a null binding context skips the call, and any other type throws.
 */
using Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TextSetupPage : ExtendedContentPage
    {
        public TextSetupPage()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Phone entry unfocused
        /// </summary>
        void PhoneNumberEntry_Unfocused(object sender, FocusEventArgs e)
        {
            ((ViewModels.TextSetupViewModel)BindingContext)?.PhoneNumberUnfocused();
        }
    }
}
