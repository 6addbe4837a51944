/*
 * Bundles the user, recent notifications, loan summaries, payment history and branch that one
 * after-login request returns together.
 */
using System.Collections.Generic;

namespace GarnoVel.Models
{
	public class AggregationModel
	{
		public UserInformationModel UserInformation { get; set; }
		public List<RecentNotificationModel> RecentNotifications { get; set; }
		public List<LoanSummaryModel> LoanSummary { get; set; }
		public List<PaymentHistoryModel> PaymentHistory { get; set; }
		public BranchModel MyBranch { get; set; }
	}
}
