/*
 * Code-behind for a Xamarin.Forms page whose constructor just builds its XAML-declared layout.
 */
using Xamarin.Forms;
using Core.Views;
using GarnoVel.LoanTracker.i18n;

namespace GarnoVel.LoanTracker.Views
{
    public partial class AccountDetailPage : ExtendedContentPage
    {
		public AccountDetailPage()
		{
			InitializeComponent();
		}
    }
}
