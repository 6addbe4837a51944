/*
 * Code-behind for a page whose constructor only loads its XAML-defined layout.
 */
using Core.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
	public partial class UserLoanOptionsPage : ExtendedContentPage
	{
		public UserLoanOptionsPage ()
		{
			InitializeComponent ();
		}
	}
}
