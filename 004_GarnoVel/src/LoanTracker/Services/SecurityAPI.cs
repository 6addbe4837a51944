/*
 * Client for the main backend, used as a lazily created singleton whose base URL comes from the
 * app config. Login posts a password grant and keeps the returned access token both in the
 * inherited AuthToken and in AccessToken, which TermsOfUseApi copies when it is constructed. Most
 * other methods wrap one GET or POST to a fixed path and then narrow Success so it also requires
 * non-null Data. Some methods instead judge success by an HTTP 200 status, return a default object
 * on failure, or discard the response entirely. ChangePassword and ChangeEmail read the current
 * email from App.Instance.UserInformationMobile, so that must be loaded before they are called.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core;
using GarnoVel.LoanTracker.Models;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.Services
{
    public class SecurityAPI : ApiClient
    {
        private static SecurityAPI instance = null;

        public static SecurityAPI Instance
        {
            get
            {
                // The instance is created on first access, and from then on every caller shares
                // the same AccessToken.
                return instance ?? (instance = new SecurityAPI());
            }
        }

        /// <summary>
        /// Only a successful Login assigns this property here. TermsOfUseApi reads it once, in its
        /// constructor.
        /// </summary>
        public string AccessToken { get; set; }

        private SecurityAPI()
        {
            this.BaseUrl = App.Instance.AppConfig.BaseUrl;
        }

        /// <summary>
        /// Overrides ApiClient's default headers to send the platform name from GetHeaderString and
        /// a fixed channel value.
        /// </summary>
        public override Dictionary<string, string> GetDefaultHeaders()
        {
            return new Dictionary<string, string>
                       {
                           { "X-APP-PLATFORM", GetHeaderString() },
                           { "X-CHANNEL", "user" }
                       };
        }

        #region Authentication

        /// <summary>
        /// Returns null, not a failed response, when either credential is null or empty. Callers
        /// must check for null before reading Success.
        /// </summary>
        public async Task<ApiResponse<AuthResponse>> Login(string username, string password)
        {
            if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password))
            {
                return null;
            }

            List<KeyValuePair<string, string>> formParams = new List<KeyValuePair<string, string>>();
            formParams.Add(new KeyValuePair<string, string>("grant_type", "password"));
            formParams.Add(new KeyValuePair<string, string>("username", username));
            formParams.Add(new KeyValuePair<string, string>("password", password));
            var resource = "?dc=" + DateTime.Now.ToFileTime().ToString();
            resource = string.Empty; // temporary suspend of dc
            var result = await this.PostFormAsync<AuthResponse>("/auth/token" + resource, formParams, true, 60);
            // A reply with no body counts as a failure, so no token gets stored from it.
            result.Success = result.Success && result.Data != null;

            if (result.Success)
            {
                // The token is written to both fields. A failed login leaves any previously stored
                // token in place.
                this.AuthToken = result.Data.access_token;
                this.AccessToken = this.AuthToken;
            }

            return result;
        }

        #endregion

        #region User Actions

        internal async Task<ApiResponse<BaseApiResponse>> ChangePassword(string currentPassword, string newPassword, string confirmPassword)
        {
            // Reads the email from App.Instance.UserInformationMobile, so user info must already
            // be loaded, or this line throws.
            var account = new MobileResetPasswordModel
                              {
                                  Email = App.Instance.UserInformationMobile.Email,
                                  NewPassword = newPassword,
                                  OldPassword = currentPassword,
                                  VerifyNewPassword = confirmPassword
                              };
            var result = await this.PostAsync<BaseApiResponse>("/api/account/changePassword", account, 20);
            // Success requires the transport result, a body, and the body's own Success flag all
            // to be true.
            result.Success = result.Success && result.Data != null && result.Data.Success;
            return result;
        }

        internal async Task<ApiResponse<BaseApiResponse>> ChangeEmail(string newEmail)
        {
            var email = new MobileChangeEmailModel
                            {
                                OldEmail = App.Instance.UserInformationMobile.Email,
                                NewEmail = newEmail
                            };
            var result = await this.PostAsync<BaseApiResponse>("/api/account/changeEmail", email, 20);
            // Unlike most calls here, success depends only on an HTTP 200 status, and the body is
            // ignored.
            result.Success = result.StatusCode == System.Net.HttpStatusCode.OK;

            return result;
        }
        #endregion

        #region Aggregation Call for Getting Data after login
        public async Task<ApiResponse<AggregationModel>> GetAfterLoginAggregationAsync()
        {
            ApiResponse<AggregationModel> result = await this.GetAsync<AggregationModel>("/api/aggregate/afterlogin", false);

            result.Success = result.Success && result.Data != null;

            return result;
        }
        #endregion

        #region Aggregation Call to Update After Login Client Info
        public async Task PostAfterLoginUpdateClientInfoAsync(UserDeviceInfo model)
        {
            // The response is discarded, so callers never learn whether the update failed.
            await this.PostAsync<UserDeviceInfo>("/api/userdeviceinfo/updateuserlogininfo", model);
        }
        #endregion

        #region Reset password

        public async Task<ApiResponse<UserCardInfoModel>> GetUserCardInfo()
        {
            ApiResponse<UserCardInfoModel> result = await this.GetAsync<UserCardInfoModel>("/api/account/usercardinformation", false);
            result.Success = result.Success && result.Data != null;
            return result;
        }

        public async Task<ApiResponse<ResetPasswordResponse>> ResetPassword(string email)
        {
            var resource = "/api/account/resetpassword";
            var body = new
            {
                email = email
            };

            // Returns the raw response, without the non-null Data check that the other calls
            // apply.
            return await PostAsync<ResetPasswordResponse>(resource, body, 20);
        }

        #endregion

        #region Recent Notification List

        public async Task<ApiResponse<List<RecentNotificationModel>>> GetNotifications()
        {
            ApiResponse<List<RecentNotificationModel>> result = await this.GetAsync<List<RecentNotificationModel>>("/api/notification/recent", false);

            result.Success = result.Success && result.Data != null;

            return result;
        }
        #endregion

        #region Messages
        public async Task<ApiResponse<List<MessageModel>>> GetMessages()
        {
            var result = await this.GetAsync<List<MessageModel>>("/api/message/GetUserMessages");

            result.Success = result.Success && result.Data != null;

            return result;
        }

        public async Task<ApiResponse<List<MessageModel>>> GetAfterPaymentMessage(LoanSummaryModel loan)
        {
            // The account and branch IDs become path segments, so a null loan throws before any
            // request is made.
            var path = string.Format("/api/message/GetAfterPaymentMessage/{0}/{1}", loan.AccountId, loan.BranchId);
            var result = await this.GetAsync<List<MessageModel>>(path);

            result.Success = result.Success && result.Data != null;

            return result;
        }

        public async Task MarkMessageRead(long id)
        {
            var resource = string.Format("/api/message/markread/{0}", id);
            // The request has no body, and its result is dropped. The same applies to
            // UpdateMessageDisplayCount.
            await this.PostAsync<MarkReadModel>(resource, null);
        }

        public async Task UpdateMessageDisplayCount(long id, int count)
        {
            var resource = string.Format("/api/message/updateDisplayCount/{0}/{1}", id, count);
            await this.PostAsync<MarkReadModel>(resource, null);
        }
        #endregion

        #region Payment history

        public async Task<ApiResponse<List<PaymentHistoryModel>>> GetPaymentHistory(string accountId)
        {
            ApiResponse<List<PaymentHistoryModel>> result = await this.GetAsync<List<PaymentHistoryModel>>(string.Format("/api/loan/paymenthistory?accountid={0}", accountId), false);
            result.Success = result.Success && result.Data != null;
            return result;
        }
        #endregion

        #region Mark Notification Read

        public async Task MarkNotificationRead(int id)
        {
            var resource = string.Format("/api/notification/markread");
            // The body is the id's decimal text, for example 42 becomes "42", and the caller
            // receives no result.
            var body = id.ToString();

            var result = await this.PostAsync<MarkReadModel>(resource, body);
            result.Success = result.Success && result.Data != null;
        }

        #endregion

        #region Branches
        /// <summary>
        /// The two SearchBranches overloads are told apart by the type of the first parameter. This
        /// one sends coordinates and returns a plain list, while the zip-code overload returns
        /// SearchBranchResults. Both default to a radius of 50.
        /// </summary>
        public async Task<ApiResponse<List<BranchInformation>>> SearchBranches(double lat, double lng, int radius = 50)
        {
            var body = new
            {
                latitude = lat,
                longitude = lng,
                radius = radius
            };

            var result = await PostAsync<List<BranchInformation>>("/api/branch/SearchBranchWithLatLong", body);
            result.Success = result.Success && result.Data != null;
            return result;
        }

        public async Task<ApiResponse<SearchBranchResults>> SearchBranches(string zipCode, int radius = 50)
        {
            var body = new
            {
                zipCode = zipCode,
                radius = radius
            };

            var result = await this.PostAsync<SearchBranchResults>("/api/branch/SearchBranchWithZipCode", body);
            result.Success = result.Success && result.Data != null;
            return result;
        }

        public async Task<ApiResponse<BranchInformation>> SearchBranch(string branchId)
        {
            var body = new
            {
                branchId = branchId
            };

            var result = await this.PostAsync<BranchInformation>("/api/branch/SearchBranchWithBranchId", body);
            result.Success = result.Success && result.Data != null;
            return result;
        }
        #endregion

        #region User Loan Features

        public async Task<UserLoanFeaturesResponse> GetUserLoanFeatures(string branchId, string lastUsedCardToken)
        {
            // With no card token the path is "/api/feature/userloanfeatures/12" for branch "12".
            // With the token "abc" it becomes "/api/feature/userloanfeatures/12/abc".
            var query = String.IsNullOrEmpty(lastUsedCardToken) ?
                "/api/feature/userloanfeatures/" + branchId :
                "/api/feature/userloanfeatures/" + branchId + "/" + lastUsedCardToken;
            var result = await GetAsync<UserLoanFeaturesResponse>(query);
            result.Success = result.Success && result.Data != null;
            if (result.Success)
            {
                return result.Data;
            }
            // On failure the method returns an empty object instead of null, so callers cannot
            // tell a failed request from a reply with no features. GetAppFeatures behaves the same
            // way.
            return new UserLoanFeaturesResponse();
        }

        public async Task<AppFeaturesResponse> GetAppFeatures()
        {
            var query = "/api/feature/appfeatures";
            var result = await GetAsync<AppFeaturesResponse>(query);
            result.Success = result.Success && result.Data != null;
            if (result.Success)
            {
                return result.Data;
            }
            return new AppFeaturesResponse();
        }
        #endregion

        #region Confirmation Email

        public async Task<bool> SendConfirmationEmail()
        {
            var result = await GetAsync<ApiResponse>("/api/account/SendConfirmationEmail");

            // The response's Success is passed through unchanged.
            return result.Success;
        }
        #endregion

        #region Check if login changed

        public async Task<LoginChangedModel> DidLoginChanged(string userName)
        {
            var result = await GetAsync<LoginChangedModel>(string.Format("/api/account/loginChanged?userName={0}", userName));

            if (result.Success)
            {
                return result.Data;
            }

            // Returns a new LoginChangedModel on failure. On success it returns Data as received.
            return new LoginChangedModel();
        }

        #endregion

        #region Set UserName to Email

        public async Task<bool> SetUserNameToEmail()
        {
            ApiResponse result = await this.GetAsync<ApiResponse>("/api/account/setUserNameToEmail");
            // Success here is judged only by an HTTP 200 status, and IncrementStCardDisplayCount
            // does the same.
            return result.StatusCode == System.Net.HttpStatusCode.OK;
        }
        #endregion

        #region Current and previous installed version SC Card 3.0

        public async Task<bool> IncrementStCardDisplayCount()
        {
            ApiResponse result = await this.GetAsync<ApiResponse>("/api/account/incrementStCardDisplayCount");
            return result.StatusCode == System.Net.HttpStatusCode.OK;
        }

        public async Task MarkStCardAsDefaultType()
        {
            // The response is read into a local and then ignored, so the method cannot report
            // failure.
            ApiResponse result = await this.GetAsync<ApiResponse>("/api/account/markStCardAsDefaultType");
        }
        #endregion

        #region Text Message Alert - Get and update TextAlertOptions

        public async Task<ApiResponse<TextAlertOptions>> GetTextAlertOptions(int branchId, int accountId)
        {
            string url = string.Format("/api/MessageConsent/TextAlertStatus/{0}/{1}", branchId, accountId);
            var result = await GetAsync<TextAlertOptions>(url, false, 90);
            result.Success = result.Success && result.Data != null;
            return result;
        }

        public async Task<ApiResponse<bool>> UpdateTextAlertOptions(TextAlertOptions options)
        {
            var result = await PostAsync<bool>("/api/MessageConsent/TextAlertStatus", options, 90);
            // Data is the server's answer, so a reply of false counts as a failure even when the
            // request itself succeeded.
            result.Success = result.Success && result.Data;
            return result;
        }
        #endregion

        #region InsertUserLoan

        public async Task<ApiResponse> InsertUserLoan(LoanOwnerRequest request)
        {
            var resource = "/api/loan/insertuserloan";

            // The raw response is returned without any Success adjustment, and UploadDocuments and
            // GetAllDocuments do likewise.
            return await PostAsync<ApiResponse>(resource, request);
        }

        #endregion

        #region User Info

        public async Task<ApiResponse<UserInformationMobileModel>> GetUserInfoMobile()
        {
            ApiResponse<UserInformationMobileModel> result = await this.GetAsync<UserInformationMobileModel>("/api/account/GetUserInfoMobile", false);

            result.Success = result.Success && result.Data != null;

            return result;
        }

        #endregion

        #region Upload Document

        public async Task<ApiResponse<List<DocumentTypeResponse>>> GetDocumentTypes()
        {
            ApiResponse<List<DocumentTypeResponse>> result = await this.GetAsync<List<DocumentTypeResponse>>("/api/Documents/DocumentType");

            result.Success = result.Success && result.Data != null;

            return result;
        }

        public async Task<ApiResponse<BaseApiResponse>> UploadDocuments(DocumentRequestModel request)
        {
            return await this.PostAsync<BaseApiResponse>("/api/Documents/UploadDocument", request);
        }

        /// <summary>
        /// Checks document upload eligibility
        /// </summary>
        /// <param name="branchId">The branchId associated to the user</param>
        /// <returns>true if valid</returns>
        public async Task<ApiResponse<bool>> CheckDocumentUploadEligibility(int branchId)
        {
            return await this.GetAsync<bool>($"/api/Documents/CheckDocumentUploadEligibility?branchId={branchId}");
        }

        public async Task<ApiResponse<List<DocumentResponse>>> GetAllDocuments(string accountId, string branchId)
        {
            // Builds the query with branchId first and then accountId, inserting both values
            // exactly as given.
            var path = "/api/Documents/GetAllDocuments?branchId=" + branchId + "&accountId=" + accountId;
            return await GetAsync<List<DocumentResponse>>(path);
        }
        #endregion

        #region Header String for Device Platform
        /// <summary>
        /// Any platform other than iOS or Android is reported as "winphone".
        /// </summary>
        private string GetHeaderString()
        {
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    return "ios";
                case Device.Android:
                    return "android";
                default:
                    return "winphone";
            }
        }
        #endregion
    }
}
