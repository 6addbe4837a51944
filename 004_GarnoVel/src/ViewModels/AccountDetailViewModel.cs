/*
 * Builds display values for one loan, either the first entry of the app's loan summary or a loan
 * passed in, through DisplayLoanInfo. Dates become short-date text. The renewal amount shows as
 * currency only when renewal is allowed and an amount exists. Payments are filtered from the
 * app-wide list by loan number, and stay null when that list is null.
 */
using System.Linq;
using System.Net.Http;
using System.Collections.Generic;

using Core;
using Core.Logging;
using Core.Views;

using GarnoVel.Models;
using GarnoVel.i18n;

using Acr.UserDialogs;

using Xamarin.Forms;

namespace GarnoVel.ViewModels
{
    /// <summary>
    /// Account detail view model
    /// </summary>
    public class AccountDetailViewModel : CoreViewModel
    {
        GarnoVel.Models.LoanSummaryModel CurrentLoan;

		public AccountDetailViewModel()
		{
            // First() throws on an empty summary list, so this constructor needs at least one loan
            // loaded.
            CurrentLoan =  App.Instance.LoanSummary.First();

			DisplayLoanInfo();
		}

        public void DisplayLoanInfo()
        {
            Title = TitleResources.AccountDetail;
            LoanNumber = CurrentLoan.LoanNumber;
            DateLoanOpened = CurrentLoan.OriginationDate.GetDesc();
            OriginalLoanAmount = CurrentLoan.OriginationAmount;
            CurrentBalance = CurrentLoan.Balance;
            LastPaymentAmount = CurrentLoan.LastPaymentAmount;
            LastPaymentDate = CurrentLoan.LastPaymentDate.GetDesc();
            NextPaymentAmount = CurrentLoan.NextPaymentAmount;


            // A null past-due amount counts as zero, so null, 0 or a negative value leaves
            // HasPastDue false. An amount of 25.00 sets it true and makes NextDueDate the due-now
            // label instead of a date.
            HasPastDue = CurrentLoan.PastDueAmount.GetValueOrDefault() > 0;
            PastDueAmount = CurrentLoan.PastDueAmount.GetValueOrDefault();

            NextDueDate = HasPastDue ? LabelResources.DueNow : CurrentLoan.NextPaymentDate.GetDesc() ;

            CanRenew = CurrentLoan.CanRenew && CurrentLoan.RenewalAmount != null;

            if (CanRenew)
            {
                RenewalAmount = CurrentLoan.RenewalAmount.Value.ToString("C") ;
            }
            else
            {
                RenewalAmount = LabelResources.NotAvailable;
            }

			Payments = App.Instance.Payments?.Where(x => x.LoanNumber == CurrentLoan.LoanNumber).ToList();
		}

		public AccountDetailViewModel(GarnoVel.Models.LoanSummaryModel currentLoan)
		{
            CurrentLoan = currentLoan;
            DisplayLoanInfo();
		}



        public string LoanNumber { get; private set; }

        public string DateLoanOpened { get; private set; }

        public decimal OriginalLoanAmount { get; private set; }

        public decimal CurrentBalance { get; private set; }

        public decimal LastPaymentAmount { get; private set; }

        public string LastPaymentDate { get; private set; }

        public decimal NextPaymentAmount { get; private set; }

        public string NextDueDate { get; private set; }

        public string RenewalAmount { get; private set; }

        public decimal PastDueAmount { get; set; }

        public bool HasPastDue { get; set; }

        public bool CanRenew { get; set; }

		List<PaymentHistoryModel> payments;
		public List<PaymentHistoryModel> Payments
		{
			get
			{
				return payments;
			}

			set
			{
				payments = value;
				OnPropertyChanged("Payments");
			}
		}
    }
}
