/*
 * Shows five example images, each with a swipe hint, for locating an account or loan number,
 * reusing the branch-number help page's close behaviour.
 */
using Core;

namespace GarnoVel.ViewModels
{
	public class HelpAccountNumberViewModel : HelpBranchNumberViewModel
	{
		public HelpAccountNumberViewModel()
		{
			// The base constructor has already set its four-item list; this replaces it, and the
			// hints say left only on the first image and right only on the last.
			HelpImages = new System.Collections.Generic.List<HelpItem> {
				new HelpItem {
					Image = "account.jpg",
					Text = "Swipe Left to see more examples."
				},
				new HelpItem {
					Image = "receipt.jpg",
					Text = "Swipe Left or Right to see more examples."
				},
				new HelpItem {
					Image = "BranchAccountNumber.PNG",
					Text = "Swipe Left or Right to see more examples."
				},
				new HelpItem {
					Image = "BranchLoanNumber.PNG",
					Text = "Swipe Left or Right to see more examples."
				},
				new HelpItem {
					Image = "LoanNumber.PNG",
					Text = "Swipe Right to see more examples."
				}
			};
		}
	}

	/// <summary>
	/// One help slide: an image file name and the caption shown with it.
	/// </summary>
	public class HelpItem
	{
		public string Image { get; set; }

		public string Text { get; set; }
	}
}
