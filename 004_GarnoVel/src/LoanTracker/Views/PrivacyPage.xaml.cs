/*
 * Code-behind for a XAML page that only builds its declared layout.
 */
using Core.Views;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.Views
{
	public partial class PrivacyPage : ExtendedContentPage
	{
		public PrivacyPage ()
		{
			// Creates the controls declared in the paired XAML markup.
			InitializeComponent ();

		}
	}
}
