/*
 * Summarizes one loan account: balance, origination, last and next payments, renewal and past-due
 * amounts, status and payment limits. Only LoanNumber has logic: it trims the value it stores.
 */
using GarnoVel.LoanTracker.Enums;
using System;

namespace GarnoVel.LoanTracker.Models
{
    public class LoanSummaryModel
    {
        private string _loanNumber;
        public string LoanNumber
        {
            get => _loanNumber;
            // A null, empty or all-whitespace value is stored unchanged. Any other value loses its
            // leading and trailing spaces, so " 10045 " is kept as "10045".
            set => _loanNumber = string.IsNullOrWhiteSpace(value) ? value : value.Trim();
        }
        public decimal Balance { get; set; }
        public DateTime OriginationDate { get; set; }
        public decimal OriginationAmount { get; set; }
        public decimal LastPaymentAmount { get; set; }
        public DateTime LastPaymentDate { get; set; }
        public decimal NextPaymentAmount { get; set; }
        public DateTime NextPaymentDate { get; set; }
        public bool CanRenew { get; set; }
        /// <summary>
        /// The renewal, late fee, past-due, default and minimum amounts are nullable, unlike
        /// MaxPaymentAmount and the payment amounts.
        /// </summary>
        public decimal? RenewalAmount { get; set; }
        public decimal? LatePaymentFee { get; set; }
        public decimal? PastDueAmount { get; set; }
        public AccountStatus Status { get; set; }
        public decimal MaxPaymentAmount { get; set; }
        public string AccountId { get; set; }
        public string BranchId { get; set; }
        public bool IsAccountLocked { get; set; }
        public decimal? DefaultPayment { get; set; }
        public decimal? MinPayment { get; set; }
        public bool IsDocumentUploadAvailableForBranch { get; set; }
    }
}
