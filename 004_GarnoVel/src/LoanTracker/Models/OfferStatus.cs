namespace GarnoVel.LoanTracker.Models
{
    /// <summary>
    /// States 1 to 9 are listed in lifecycle order; 100 and above are separate error states outside
    /// that sequence.
    /// </summary>
    public enum OfferStatus
    {
        // Created offer via sieve
        Pending = 1,
        
        // Sent via notifications
        Sent = 2,
        
        // Viewed Offer Screen on mobile
        Viewed = 3,
        
        // Select Disbursement Method
        FundingSelected = 4,

        // E-Signed
        Signed = 5,

        // Funded
        Funded = 6,

        // Approved
        Approved = 7,

        // Active
        Active = 8,

        // Expired
        Expired = 9,

        // Failed to deliver Email / text / push
        DeliveryError = 100,

        // Identified as fraud
        Locked = 101
    }
}
