/*
 * Pairs a help image file name with the hint text shown for it.
 */
namespace GarnoVel.LoanTracker.ViewModels
{
    public class HelpItem
    {
        public string Image { get; set; }
        public string Text { get; set; }
    }
}
