/*
 * Code-behind for a XAML page compiled at build time; the constructor only builds its
 * markup-defined content.
 */
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AssociateLoanMessagePage
	{
		public AssociateLoanMessagePage()
		{
			InitializeComponent();
		}
	}
}
