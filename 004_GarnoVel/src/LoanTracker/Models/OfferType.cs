/*
 * Kinds of loan offer, numbered explicitly from one to three.
 */
namespace GarnoVel.LoanTracker.Models
{
    public enum OfferType
    {
        FormerBorrower = 1,
        Renewal = 2,
        NewLead = 3
    }
}
