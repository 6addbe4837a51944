/*
 * Targets a form post can go to, numbered one and two.
 */
namespace GarnoVel.LoanTracker.Enums
{
    public enum FormPostTargets
    {
        PaymentMethods = 1,
        PayNow = 2
    }
}
