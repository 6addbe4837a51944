/*
 * A page that adds nothing to ExtendedContentPage beyond the layout InitializeComponent loads.
 */
using Xamarin.Forms.Xaml;
using Core.Views;

namespace GarnoVel.LoanTracker.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MessagesPage : ExtendedContentPage
    {
        public MessagesPage()
        {
            InitializeComponent();
        }
    }
}
