/*
 * Page whose code-behind only builds its layout from the XAML, compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GarnoVel.LoanTracker.ViewModels;
using GarnoVel.LoanTracker.i18n;
namespace GarnoVel.LoanTracker.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ChangeEmailPage : Core.Views.ExtendedContentPage
	{
		public ChangeEmailPage()
		{
			// Creates the XAML-defined controls, which stay unset until this call runs.
			InitializeComponent();
		}
	}
}
