/*
 * Turns one loan summary into display-ready strings and flags for an account detail screen, and
 * picks that loan's entries out of the app-wide payment list. Both constructors set CurrentLoan
 * before calling DisplayLoanInfo, which reads it without a null check. The parameterless one takes
 * the first entry of App.Instance.LoanSummary, and First() throws if that list is empty. Of the
 * properties, only Payments raises a change notification itself.
 */
using Core;
using Core.CustomAttributes;
using Core.Enums;
using Core.Extensions;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Newtonsoft.Json;
using GarnoVel.LoanTracker.Models;
using System.Collections.Generic;
using System.Linq;
using Xamarin.CommunityToolkit.ObjectModel;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.ViewModels {
	public class AccountDetailViewModel : CoreViewModel {
		#region Properties
		
		public string LoanNumber { get; private set; }
		public string DateLoanOpened { get; private set; }
		public decimal OriginalLoanAmount { get; private set; }
		public string CurrentBalance { get; private set; }
		public decimal LastPaymentAmount { get; private set; }
		public string LastPaymentDate { get; private set; }
		public string NextDueDate { get; private set; }
		public string RenewalAmount { get; private set; }
		public string PastDueAmount { get; set; }
		public bool HasPastDue { get; set; }
		public bool CanRenew { get; set; }
		public List<PaymentHistoryModel> Payments {
			get { return payments; }
			set {
				payments = value;
				OnPropertyChanged(nameof(Payments));
			}
		}
		private LoanSummaryModel CurrentLoan;
		private List<PaymentHistoryModel> payments;

		#endregion

		#region Constructor

		public AccountDetailViewModel() {
			// Bind data to model.
			CurrentLoan = App.Instance.LoanSummary.First();
			DisplayLoanInfo();		
		}

		#endregion

		#region Methods
		public void DisplayLoanInfo() {
			Title = i18n.TitleResources.AccountDetail;
			LoanNumber = CurrentLoan.LoanNumber;
			DateLoanOpened = DateTimeFormatHelper.GetDesc( CurrentLoan.OriginationDate);
			OriginalLoanAmount = CurrentLoan.OriginationAmount;
			LastPaymentAmount = CurrentLoan.LastPaymentAmount;
			LastPaymentDate = DateTimeFormatHelper.GetDesc(CurrentLoan.LastPaymentDate);
			// A null past-due amount counts as zero, so only a positive amount sets HasPastDue.
			HasPastDue = CurrentLoan.PastDueAmount.GetValueOrDefault() > 0;
			// Renewal needs both the flag and an amount; the RenewalAmount.Value read below
			// depends on the amount check.
			CanRenew = CurrentLoan.CanRenew && CurrentLoan.RenewalAmount.HasValue;

			// For a bankrupt account, the balance, past-due amount and next due date all show the
			// call-office text instead of figures.
			if (CurrentLoan.Status == Enums.AccountStatus.Bankrupt) {
				CurrentBalance = i18n.ButtonResources.CallOffice;
				PastDueAmount = i18n.ButtonResources.CallOffice;
				NextDueDate = i18n.ButtonResources.CallOffice;
			} else {
				CurrentBalance = CurrentLoan.Balance.ToString("C");
				PastDueAmount = CurrentLoan.PastDueAmount.GetValueOrDefault().ToString("C");
				// When anything is past due, the label text replaces the next payment date.
				NextDueDate = HasPastDue
					? i18n.LabelResources.DueNow
					: DateTimeFormatHelper.GetDesc(CurrentLoan.NextPaymentDate);
			}

			if (CanRenew) {
				RenewalAmount = CurrentLoan.RenewalAmount.Value.ToString("C");
			} else {
				RenewalAmount = i18n.LabelResources.NotAvailable;
			}

            // Payments is null when App.Instance.Payments is null; otherwise it is a new list
            // matched on loan number.
            Payments = App.Instance.Payments?.Where(x => x.LoanNumber == CurrentLoan.LoanNumber).ToList();
        }

        public AccountDetailViewModel(LoanSummaryModel currentLoan) {
			CurrentLoan = currentLoan;
			DisplayLoanInfo();

        }
		#endregion
	}
}
