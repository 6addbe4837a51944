/*
 * Calls the terms-of-use endpoints to check whether terms are pending, fetch pending or accepted
 * terms text, and save acceptances. Unlike the other clients, it is not a singleton. Each instance
 * copies BaseUrl and SecurityAPI.Instance.AccessToken at construction, so an instance built before
 * login, or kept across a later login, holds the token from the moment it was built.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core;
using GarnoVel.LoanTracker.Models;

namespace GarnoVel.LoanTracker.Services
{
    public class TermsOfUseApi : ApiClient
    {
        public TermsOfUseApi()
        {
            this.BaseUrl = App.Instance.AppConfig.BaseUrl;
            this.AuthToken = SecurityAPI.Instance.AccessToken;
        }

        public async Task<ApiResponse<bool>> ShowTermsOfUse()
        {
            var resource = "/api/TermsOfUse/IsAvailableToUser";
            // Returns the raw response, where Data is the server's yes or no answer and is not
            // checked further.
            return await GetAsync<bool>(resource);
        }

        public async Task<ApiResponse<TermsResponse>> GetPendingTermsText()
        {
            var resource = "/api/TermsOfUse/PendingTerms";

            var result = await GetAsync<TermsResponse>(resource);
            result.Success = result.Success && result.Data != null;
            return result;
        }

        /// <summary>
        /// Retrieves the Accepted User Terms of Use text
        /// </summary>
        /// <returns>The ApiResponse with the Accepted Terms of Use text</returns>
        public async Task<ApiResponse<TermsResponse>> GetAcceptedTermsText()
        {
            var resource = "/api/TermsOfUse/AcceptedTerms";

            var result = await GetAsync<TermsResponse>(resource);
            result.Success = result.Success && result.Data != null;
            return result;
        }

        public async Task<ApiResponse<List<UserAcceptedTermsRequest>>> SaveTerms(List<UserAcceptedTermsRequest> request)
        {
            var resource = "/api/TermsOfUse/SaveTerms";
            // Overwrites IpAddress on every item in the caller's list with the inherited IPAddress
            // before posting. The caller's objects are changed, and a null list throws here.
            request.ForEach(i => i.IpAddress = IPAddress);

            return await PostAsync<List<UserAcceptedTermsRequest>>(resource, request);
        }
    }
}
