/*
 * Code-behind for a page whose layout comes from XAML compiled at build time.
 */
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views {
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ResetPasswordPage : Core.Views.ExtendedContentPage {

        public ResetPasswordPage() {

            // Builds the controls declared in the page's XAML; without it the page stays empty.
            this.InitializeComponent();
        }
    }
}
