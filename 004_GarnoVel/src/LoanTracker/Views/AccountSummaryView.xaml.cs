/*
 * Grid subclass with no logic; its layout comes from XAML.
 */
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.Views
{
	public partial class AccountSummaryView : Grid
    {
		public AccountSummaryView ()
		{
			// Loads the XAML-declared children.
			InitializeComponent ();
		}
	}
}
