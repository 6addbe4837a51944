/*
 * Code-behind for the community page that only loads its XAML layout.
 */
using Xamarin.Forms;

using Core.Views;
using GarnoVel.LoanTracker.ViewModels;

namespace GarnoVel.LoanTracker.Views {
    public partial class CommunityPage : ExtendedContentPage {
        public CommunityPage() {
            InitializeComponent();
        }
    }
}
