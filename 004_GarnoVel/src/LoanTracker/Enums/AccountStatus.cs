/*
 * Status values for a loan account, numbered upward from zero.
 */
namespace GarnoVel.LoanTracker.Enums
{
    public enum AccountStatus
    {
        Active=0,
        PaidOut,
        Hardship,
        ChargedOff,
        Bankrupt
    }
}
