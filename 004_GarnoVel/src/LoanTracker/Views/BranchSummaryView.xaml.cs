/*
 * Grid-derived view whose layout is built from XAML markup.
 */
using Xamarin.Forms.Xaml;

namespace GarnoVel.LoanTracker.Views {
	public partial class BranchSummaryView : global::Xamarin.Forms.Grid {
		public BranchSummaryView(){
			// Without this call, the grid has no children.
			InitializeComponent();
		}
	}
}
