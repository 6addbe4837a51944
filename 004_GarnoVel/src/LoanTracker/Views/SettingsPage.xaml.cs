/*
 * Page whose layout is defined in the paired XAML markup.
 */
using Core.Views;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.Views
{
	public partial class SettingsPage : ExtendedContentPage
	{
		public SettingsPage()
		{
			// Builds the controls declared in that XAML.
			InitializeComponent();
		}
	}
}
