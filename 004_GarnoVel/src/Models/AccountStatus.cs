/*
 * Names four account states; an unset value defaults to Active.
 */
namespace GarnoVel.Models
{
    public enum AccountStatus
    {
        Active,
        PaidOut,
        Hardship,
        ChargedOff
    }
}
