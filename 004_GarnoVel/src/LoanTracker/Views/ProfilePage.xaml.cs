/*
 * Code-behind for a compiled XAML page whose only logic is loading its markup.
 */
using Core.Views;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ProfilePage : ExtendedContentPage
    {
        /// <summary>
        /// InitializeComponent builds the controls declared in the page's XAML.
        /// </summary>
        public ProfilePage() => InitializeComponent();
    }
}
