/*
 * Kinds of app user, numbered from zero in declared order.
 */
namespace GarnoVel.LoanTracker.Enums
{
    public enum UserType
    {
        UserWithLoan,
        Guest,
        UserWithApplication,
        UserWithoutLoan
    }
}
