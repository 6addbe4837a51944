/*
 * Holds one loan's balances, payment dates and amounts, renewal data, status and the account and
 * branch ids used to fetch its messages.
 */
using System;

namespace GarnoVel.Models
{
	public class LoanSummaryModel
	{
		private string loanNumber;
		public string LoanNumber
		{
			get 
			{	
				return loanNumber;
			}
			set
			{
				// Trims surrounding spaces, so " 12 " is stored as "12"; null, empty or blank
				// input is stored unchanged.
				loanNumber = string.IsNullOrWhiteSpace(value) ? value : value.Trim();
			}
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
		/// These nullable amounts can be absent, whereas the plain decimals above read as zero when
		/// never set.
		/// </summary>
		public decimal? RenewalAmount { get; set; }
		public decimal? LatePaymentFee { get; set; }
		public decimal? PastDueAmount { get; set; }

		public AccountStatus Status { get; set; }

		public decimal MaxPaymentAmount { get; set; }
		public string AccountId { get; set; }
		public string BranchId { get; set; }
		public bool IsAccountLocked { get; set; }
	}
}
