/*
 * A variant of the branch number help that shows five example images and keeps the base class
 * close command.
 */
using System.Collections.Generic;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class HelpAccountNumberViewModel : HelpBranchNumberViewModel
    {
        public HelpAccountNumberViewModel()
            :base()
        {
            // Replaces the four-item list already set by the base constructor. The last item,
            // LoanNumber.PNG, carries the Right-only hint.
            HelpImages = new List<HelpItem>()
            {
                new HelpItem() {
                    Image = "account.jpg",
                    Text = "Swipe Left to see more examples.",
                },
                new HelpItem() {
                    Image = "receipt.jpg",
                    Text = "Swipe Left or Right to see more examples.",
                },
                new HelpItem() {
                    Image = "BranchAccountNumber.PNG",
                    Text = "Swipe Left or Right to see more examples.",
                },
                new HelpItem() {
                    Image = "BranchLoanNumber.PNG",
                    Text = "Swipe Left or Right to see more examples.",
                },
                new HelpItem() {
                    Image = "LoanNumber.PNG",
                    Text = "Swipe Right to see more examples.",
                },
            };
        }
    }
}
