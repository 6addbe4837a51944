/*
 * Menu page class whose constructor only builds its components.
 */
namespace GarnoVel.LoanTracker.Views
{
    using Core.Views;

    public partial class MenuPage : ExtendedContentPage
    {
        public MenuPage()
        {
            // Builds the page's declared components; the constructor does nothing else.
            InitializeComponent();
        }
    }
}
