/*
 * Code-behind that only loads the page's XAML layout; the page has no logic of its own.
 */
using Core.CustomAttributes;
using Core.Views;
using Microsoft.AppCenter.Analytics;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views {
	public partial class WebErrorPage : ExtendedContentPage {
		#region Constructors
		public WebErrorPage() {
			InitializeComponent();
		}
		#endregion
	}
}
