/*
 * Holds the user information, recent notifications, loan summaries, payment history, branches and
 * eLoan offer that SecurityAPI.GetAfterLoginAggregationAsync reads from a single after-login GET.
 */
namespace GarnoVel.LoanTracker.Models
{
    using System.Collections.Generic;

    public class AggregationModel
    {
        public UserInformationModel UserInformation { get; set; }

        public List<RecentNotificationModel> RecentNotifications { get; set; }

        public List<LoanSummaryModel> LoanSummary { get; set; }

        public List<PaymentHistoryModel> PaymentHistory { get; set; }

        public List<BranchModel> MyBranches { get; set; }

        public ELoanOfferModel ELoanOffer { get; set; }
    }
}
