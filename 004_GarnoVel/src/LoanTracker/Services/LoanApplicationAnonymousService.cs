/*
 * Lazily created shared client for loan-application calls, with its base URL taken from the app
 * config; GetLoanApplication sets no token of its own.
 */
using System.Net.Http.Headers;
using System.Threading.Tasks;
using GarnoVel.LoanTracker.Models;
using Models = GarnoVel.LoanTracker.Models;

namespace GarnoVel.LoanTracker.Services
{
  public class LoanApplicationAnonymousService : Core.ApiClient
  {
    private static LoanApplicationAnonymousService _instance;
    public static LoanApplicationAnonymousService Instance
        => _instance ?? (_instance = new LoanApplicationAnonymousService());

    public LoanApplicationAnonymousService()
    {
      BaseUrl = App.Instance.AppConfig.BaseUrl;
    }

    public async Task<Core.ApiResponse<LoanApplicationModel>> GetLoanApplication(LoanApplicationRequest request)
    {
      var path = "/api/loanapplication/getuserapplicationbyid";
      return await PostAsync<LoanApplicationModel>(path, request);
    }


    public async Task<Core.ApiResponse<Core.BaseApiResponse>> UploadDocuments(DocumentRequestModel request, string accessToken)
    {
      // The token is stored on the instance itself, so when called through the shared Instance it
      // stays set for any later call made through it.
      AuthToken = accessToken;
      return await PostAsync<Core.BaseApiResponse>("/api/LoanApplication/UploadDocument", request);
    }

  }

}
