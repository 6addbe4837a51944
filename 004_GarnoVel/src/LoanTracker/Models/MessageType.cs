/*
 * Kinds of message, given the explicit values one through four.
 */
namespace GarnoVel.LoanTracker.Models
{
    public enum MessageType
    {
        CampaignInitial = 1,
        CampaignReminder = 2,
        InstantOffer = 3,
        DisbursementFailure = 4
    }
}
