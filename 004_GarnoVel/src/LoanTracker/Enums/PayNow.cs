namespace GarnoVel.LoanTracker.Enums
{
    /// <summary>
    /// Starts at 1, so a default (zero) value is not a member.
    /// </summary>
    public enum PayNow
    {
        /// <summary>
        /// LOBT branch options. 
        /// </summary>
        Default = 1, 
        Hpg = 2,
        CallToPay = 3
    }
}
