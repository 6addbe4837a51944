/*
 * Thin client for the e-loan endpoints. Each method puts its arguments into the query string or
 * body, awaits one GET or POST from the Core.ApiClient base, and returns that ApiResponse
 * unchanged. The constructor reads the base URL, the current access token and a polling timeout
 * from app-wide singletons, so those must be set before an instance is created.
 */
using GarnoVel.LoanTracker.Models;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace GarnoVel.LoanTracker.Services
{
    public class ELoanApi : Core.ApiClient
    {
        private int _pollingTimeout;

        public ELoanApi()
        {
            BaseUrl = App.Instance.AppConfig.BaseUrl;
            AuthToken = SecurityAPI.Instance.AccessToken;
            // Integer division of the configured PollingTimeout, e.g. 30000 becomes 30; any value
            // under 1000 becomes 0.
            _pollingTimeout = App.Instance.AppFeatures.ELoansFeature.PollingTimeout / 1000;
        }

        public async Task<Core.ApiResponse<string>> GetELoanPreviewDocument(int accountId, string branchId)
        {
            var response = await GetAsync<string>($"/api/ELoan/GeneratePreviewDocument?accountId={accountId}&branchId={branchId}");
            return response;
        }

        public async Task<Core.ApiResponse<string>> GetELoanDocuSignUrl(int accountId, string branchId)
        {
            var response = await GetAsync<string>($"/api/ELoan/GenerateDocuSignUrl?accountId={accountId}&branchId={branchId}");
            return response;
        }

        public async Task<Core.ApiResponse<bool>> UpdateViewedStatus(long offerId, string note = null)
        {
            var model = new
            {
                OfferId = offerId,
                Note = note
            };
            var response = await PostAsync<bool>("/api/ELoan/UpdateViewedStatus", model);
            return response;
        }

        public async Task<Core.ApiResponse<ELoanOfferModel>> GetOfferStatus(string offerCode)
        {
            var response = await GetAsync<ELoanOfferModel>($"/api/ELoan/GetOfferStatus?offerCode={offerCode}");
            return response;
        }

        public async Task<Core.ApiResponse<string>> GetDisbursementStatus(string offerCode)
        {
            // Only this call passes extra arguments to GetAsync; the third is the stored value
            // plus 5, e.g. 30 + 5 = 35.
            var response = await GetAsync<string>($"/api/ELoan/GetDisbursementStatus?offerCode={offerCode}", false, _pollingTimeout + 5);
            return response;
        }

        public async Task<Core.ApiResponse<string>> GetSignedDocument(string envelopeId)
        {
            var response = await GetAsync<string>($"/api/ELoan/GetSignedDocument?envelopeId={envelopeId}");
            return response;
        }
    }
}
