/*
 * Supplies an ordered list of example images with swipe hints, plus a command that dismisses the
 * page by popping the top modal page.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Core;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class HelpBranchNumberViewModel : CoreViewModel
    {
        public HelpBranchNumberViewModel()
            :base()
        {
            // Items are shown in this order. The first hint says only Left and the last says only
            // Right, so adding or reordering items means updating the neighbouring hint texts.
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
                    Image = "BranchNumber.PNG",
                    Text = "Swipe Right to see more examples.",
                },

            };
        }

        public List<HelpItem> HelpImages { get; set; }

        public ICommand CloseCommand
        {
            get
            {
                // Builds the command from close, which pops the top modal page without animation.
                return GetCommand(close);
            }
        }

        async void close()
        {
            await Navigation.PopModalAsync(false);
        }
    }
}
