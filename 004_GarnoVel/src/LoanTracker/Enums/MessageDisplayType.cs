/*
 * How a message is displayed: not at all, shown, or detailed.
 */
namespace GarnoVel.LoanTracker.Enums
{
    public enum MessageDisplayType
    {
        None = 0,
        Show = 1, 
        Detail = 2
    }
}
