/*
 * Exposes a loan summary as payment form values, mixing fields of the model with user and branch
 * data read from App.Instance on each access. SetCurrent is the only way to create an instance,
 * and each call replaces the shared Current. Amounts use the format "#.00#": 12.5 gives "12.50",
 * 3.1416 gives "3.142" and 0.5 gives ".50".
 */
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.Models;

namespace GarnoVel.LoanTracker.ViewModels
{
    public class LoanViewModel
    {
        private LoanSummaryModel _loanSummary;

        private LoanViewModel(LoanSummaryModel loanSummary)
        {
            _loanSummary = loanSummary;
        }

        /// <summary>
        /// Holds the last instance made by SetCurrent, and is null until the first call.
        /// </summary>
        public static LoanViewModel Current { get; private set; }

        public static LoanViewModel SetCurrent(LoanSummaryModel model)
        {
            Current = new LoanViewModel(model);
            return Current;
        }

        public string LoanNumber
        {
            get
            {
                return _loanSummary.LoanNumber;
            }
        }

        public string LoanBalance
        {
            get
            {
                return _loanSummary.Balance.ToString("#.00#");
            }
        }

        public string AccountId
        {
            get
            {
                return _loanSummary.AccountId;
            }
        }

        public string Amount
        {
            get
            {
                // DefaultPayment must have a value, because .Value throws
                // InvalidOperationException when it is null. The same rule holds for MinPayment
                // below.
                return _loanSummary.DefaultPayment.Value.ToString("#.00#");
            }
        }

        public string CustomerId
        {
            get
            {
                return App.Instance.UserInformationMobile.PersonId;
            }
        }

        public string CustomerName
        {
            get
            {
                return App.Instance.UserInformation.FirstName + " " + App.Instance.UserInformation.LastName;
            }
        }

        public string AmountMax
        {
            get
            {
                // The remaining payable amount is the maximum less what is already pending for
                // this loan: 500 - 120 gives "380.00". AmountMaxDecimal computes the same value
                // unformatted.
                return (_loanSummary.MaxPaymentAmount - App.Instance.PendingPaymentAmount(_loanSummary.LoanNumber)).ToString("#.00#");
            }
        }

        public string AmountMin
        {
            get
            {
                return _loanSummary.MinPayment.Value.ToString("#.00#");
            }
        }

        public string BranchId
        {
            get
            {
                return _loanSummary.BranchId;
            }
        }

        public string BranchCity
        {
            get
            {
                // Null when no branch is set.
                return App.Instance.MyBranch?.City;
            }
        }

        public string Description
        {
            get
            {
                // With State TX, branch 12 and loan 345, this yields "SELRINIA-TX-12-LOAN-12345".
                // The branch id appears twice, and a missing branch leaves the state part empty,
                // as in "SELRINIA--12-LOAN-12345".
                return "SELRINIA-" + App.Instance.MyBranch?.State + "-" + _loanSummary.BranchId + "-LOAN-" + _loanSummary.BranchId + _loanSummary.LoanNumber;
            }
        }

        public decimal AmountMaxDecimal
        {
            get
            {
                return _loanSummary.MaxPaymentAmount - App.Instance.PendingPaymentAmount(_loanSummary.LoanNumber);
            }
        }

        public AccountStatus Status
        {
            // Falls back to Active when the summary is null.
            get => _loanSummary?.Status ?? AccountStatus.Active;
        }
    }
}
