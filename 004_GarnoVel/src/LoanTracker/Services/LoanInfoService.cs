/*
 * Loads the user's account data after login and stores it on App.Instance for the rest of the app.
 * ProcessAfterLoginAggregationAsync fetches one aggregation and copies its parts into
 * App.Instance. It then fetches branch details and messages in parallel, then card info, then loan
 * features. The order matters because the later steps read App.Instance.MyBranch, which is only
 * worked out after MyBranches is assigned.
 */
using Core.Logging;
using GarnoVel.Helpers;
using GarnoVel.LoanTracker.Models;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace GarnoVel.LoanTracker.Services
{
    public class LoanInfoService
    {
        private static LoanInfoService _instance;
        public static LoanInfoService Instance => _instance ?? (_instance = new LoanInfoService());
        protected Core.IAnalytics _analytics;

        private LoanInfoService()
        {
            _analytics = Xamarin.Forms.DependencyService.Get<Core.IAnalytics>();
        }

        /// <summary>
        /// Fetches most of the user's account data.
        /// </summary>
        /// <returns>The status code of the aggregation call, or InternalServerError if no branches are returned</returns>
        public async Task<HttpStatusCode> ProcessAfterLoginAggregationAsync()
        {
            var aggregation = await SecurityAPI.Instance.GetAfterLoginAggregationAsync();

            // On failure nothing is stored and the call's own status code is returned.
            if (!aggregation.Success)
                return aggregation.StatusCode;

            // An empty branch list yields InternalServerError before any App state is changed.
            if (!aggregation.Data.MyBranches.Any())
                return HttpStatusCode.InternalServerError;

            SetUserInformationObject(aggregation);
            SetAppNotificationsObject(aggregation);
            App.Instance.LoanSummary = aggregation.Data.LoanSummary;
            App.Instance.Payments = aggregation.Data.PaymentHistory;
            App.Instance.MyBranches = aggregation.Data.MyBranches;
            App.Instance.ELoanOffer = aggregation.Data.ELoanOffer;
            // Runs after MyBranches and LoanSummary are assigned; GetBranchInformation and
            // GetUserLoanFeatures below read App.Instance.MyBranch.
            App.Instance.GetOrSetCurrentLoanAndMyBranch();
            App.Instance.AfterLoginRegisterForPush();

            var branchTask = GetBranchInformation();
            var messageTask = GetMessages();
            // Branch lookup and message fetch run concurrently, and both must finish before card
            // info is requested.
            await Task.WhenAll(branchTask, messageTask);
            var userCardInfo = await SecurityAPI.Instance.GetUserCardInfo();
            UserCardInfoModel userCardInfoModel = null;
            if (userCardInfo.Success)
            {
                userCardInfoModel = userCardInfo.Data;
            }
            // If the card-info call failed, loan features are requested with a null card token.
            await GetUserLoanFeatures(App.Instance.MyBranch.BranchId,userCardInfoModel?.CardToken);

            // The result reflects only the aggregation call, not the calls made after it.
            return aggregation.StatusCode;
           
        }

        /// <summary>
        /// This function will get the branch information and store it for later on
        /// </summary>
        /// <returns></returns>
        public async Task GetBranchInformation()
        {
            var branch = App.Instance.MyBranch;
            var formattedZip = FormatHelper.FormatZipCode(branch.ZipCode);

            // Key for the saved branch, e.g. BranchId "42" and formatted zip "12345" give "42,
            // 12345"; the search itself uses only the branch id.
            var searchParameters = $"{branch.BranchId}, {formattedZip}";

            var branchInformationResponse = await SecurityAPI.Instance.SearchBranch(branch.BranchId);
            // On failure neither the property store nor BranchLocation is updated, so earlier
            // values stay.
            if (branchInformationResponse.Success)
            {
                Logger.Trace($"info : { branchInformationResponse.Data.Address }", nameof(GetBranchInformation));
                var branchInformation = branchInformationResponse.Data;

                App.Instance.PropertyStore.SaveObject(searchParameters, branchInformation);
                App.Instance.BranchLocation = branchInformation;
            }
        }

        private void SetUserInformationObject(Core.ApiResponse<AggregationModel> aggregation)
        {
            App.Instance.UserInformation = aggregation.Data.UserInformation;
            // Reads UserInformationMobile, not the UserInformation just assigned; its user id
            // becomes the analytics user id and its email selects the account store.
            _analytics.SetUserId(App.Instance.UserInformationMobile.UserId.ToString());
            App.Instance.SetAccountStore(App.Instance.UserInformationMobile.Email);
        }
        private async Task GetUserLoanFeatures(string branchId,string cardToken)
        {
            App.Instance.UserLoanFeatures = await SecurityAPI.Instance.GetUserLoanFeatures(branchId, cardToken);
        }
        private void SetAppNotificationsObject(Core.ApiResponse<AggregationModel> aggregation)
        {
            App.Instance.Notifications = aggregation.Data.RecentNotifications;
        }
        private async Task GetMessages()
        {
            var messageResponse = await SecurityAPI.Instance.GetMessages();
            // Data is assigned whether or not the call succeeded.
            App.Instance.Messages = messageResponse.Data;
        }
    }
}
