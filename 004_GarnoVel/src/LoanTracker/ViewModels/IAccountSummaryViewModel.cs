/*
 * Read-only flags that an account summary view model exposes about the account's status.
 */
using GarnoVel.LoanTracker.Models;

namespace GarnoVel.LoanTracker.ViewModels
{
    public interface IAccountSummaryViewModel
    {
        bool IsActiveAccount { get; }

        bool IsNotActiveOrNotBankruptAccount { get; }

        bool IsBankruptAccount { get; }
    }
}
