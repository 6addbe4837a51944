/*
 * A lazily created single client for the account, loan, message, notification and branch
 * endpoints, built on ApiClient's GetAsync, PostAsync and PostFormAsync. Login posts a
 * password-grant form and, on success, keeps the access token in AuthToken. Many methods narrow
 * response.Success so it also requires non-null Data, and several pass the reply to CheckResponse,
 * which copies a server error list into response.Errors. The password and email methods read the
 * current email from App.Instance.UserInformation, so that user must be loaded before they run.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Core;

using Xamarin.Forms;

namespace GarnoVel.Models
{
	public class SecurityAPI : ApiClient
	{
		private static SecurityAPI instance;
		private SecurityAPI()
		{
		}

		/// <summary>
		/// Created on first read and reused afterwards; the private constructor keeps other code
		/// from making further instances.
		/// </summary>
		public new static SecurityAPI Instance
		{
			get
			{
				return instance ?? (instance = new SecurityAPI());
			}
		}

		/// <summary>
		/// Builds a fresh dictionary on each call; Device.OnPlatform picks the iOS, Android or
		/// Windows Phone string for the running platform.
		/// </summary>
		public override Dictionary<string, string> GetDefaultHeaders()
		{
			return new Dictionary<string,string>()
			{
				{
					"X-APP-PLATFORM",
					Device.OnPlatform("ios", "android", "winphone")
				},
				{
					"X-CHANNEL",
					"user"
				}
			};
		}

		/// <summary>
		/// Sends username and password as an OAuth 2 password grant, posted as form fields to
		/// /auth/token.
		/// </summary>
		public async Task<ApiResponse<AuthResponse>> Login(string username, string password)
		{
			var formList = new List<KeyValuePair<string, string>>
						{
							new KeyValuePair<string, string>("grant_type", "password"),
							new KeyValuePair<string, string>("username", username),
							new KeyValuePair<string, string>("password", password)
						};

			var timestamp = @"?dc=" + System.DateTime.Now.ToFileTime();
			timestamp = string.Empty;
			var response = await PostFormAsync<AuthResponse>(@"/auth/token" + timestamp, formList, true);

			// A reply without Data counts as failure, so Data is non-null whenever Success is true
			// and the token read below cannot hit null.
			response.Success = response.Success && response.Data != null;
			
			if (response.Success)
			{
				// Only a successful login replaces AuthToken; on failure the earlier token is left
				// as it was.
				AuthToken = response.Data.access_token;
			}

			return response;
		}

        /// <summary>
        /// Sends the current email with the old, new and repeated new password; Success stays true
        /// only when the transport, Data and the server's own Success flag all agree.
        /// </summary>
        internal async Task<ApiResponse<BaseApiResponse>> ChangePassword(string currentPassword, string newPassword, string confirmPassword)
        {
            var model = new MobileResetPasswordModel
            {
                Email = App.Instance.UserInformation.Email,
                NewPassword = newPassword,
                OldPassword = currentPassword,
                VerifyNewPassword = confirmPassword
            };

            var response = await PostAsync<BaseApiResponse>(@"/api/account/changePassword", model);

            response.Success = response.Success && response.Data != null && response.Data.Success;

            return response;
        }

        /// <summary>
        /// Asks the server for a confirmation code for the new email; Errors is filled by
        /// CheckResponse, but Success is left as ApiClient set it.
        /// </summary>
        public async Task<ApiResponse<BaseApiResponse>> RequestConfirmEmailCode(string newEmail)
        {
            var model = new MobileChangePasswordModel
            {
                OldEmail = App.Instance.UserInformation.Email,
                NewEmail = newEmail
            };
            var response = await PostAsync<BaseApiResponse>(@"/api/account/requestemailcode", model);
            CheckResponse(response);
            return response;
        }

        /// <summary>
        /// Sends the same old and new email pair as RequestConfirmEmailCode plus the confirmation
        /// code; errors are copied before Success is narrowed to the server's own flag.
        /// </summary>
        internal async Task<ApiResponse<BaseApiResponse>> ChangeEmail(string newEmail, string confirmCode)
        {
            var model = new MobileChangePasswordModel
            {
                OldEmail = App.Instance.UserInformation.Email,
                NewEmail = newEmail,
                ConfirmationCode = confirmCode
            };

            var response = await PostAsync<BaseApiResponse>(@"/api/account/changeEmail", model);
            CheckResponse(response);
            response.Success = response.Success && response.Data != null && response.Data.Success;

            return response;
        }

		public async Task<ApiResponse<AggregationModel>> GetAfterLoginAggregationAsync()
		{
			var response = await GetAsync<AggregationModel>(@"/api/aggregate/afterlogin", false);
			response.Success = response.Success && response.Data != null; 
			CheckResponse(response);
			return response;
		}
		/// <summary>
		/// Sends device details and ignores the reply, so a failed update is not reported.
		/// </summary>
		public async Task PostAfterLoginUpdateClintInfoAsync(UserDeviceInfo model)
		{
			await PostAsync<UserDeviceInfo>(@"/api/userdeviceinfo/updateuserlogininfo", model);
		}
		public async Task<ApiResponse<UserCardInfoModel>> GetUserCardInfo()
		{
			var response = await GetAsync<UserCardInfoModel>(@"/api/account/usercardinformation", false);
			response.Success = response.Success && response.Data != null;
			return response;
		}
        public async Task<ApiResponse<string>> RequestRegisterCode(CreateUserModel accountInfo)
        {
            var endpoint = @"/api/account/requestcode";

            var response = await PostAsync<string>(endpoint, accountInfo);
            CheckResponse(response);
            return response;
        }
        /// <summary>
        /// The _dc query value is the current file time, so each call's URL differs from the
        /// previous one.
        /// </summary>
        public async Task<ApiResponse<string>> CreateUserAccount(CreateUserModel accountInfo)
        {
            var timestamp = DateTime.Now.ToFileTime().ToString();

			var endpoint = string.Format(@"/api/account/create?_dc={0}", timestamp);

			var response = await PostAsync<string>(endpoint, accountInfo);
			CheckResponse(response);

			return response;
		}
		/// <summary>
		/// Uses the same _dc query value as CreateUserAccount; the owner record comes back in Data,
		/// with any server errors in Errors.
		/// </summary>
		public async Task<ApiResponse<LoanOwnerInformation>> DetermineLoanOwner(GetOwnerRequest request)
		{
			var timestamp = DateTime.Now.ToFileTime().ToString();

			var endpoint = string.Format(@"/api/loan/determineowner?_dc={0}", timestamp);

			var response = await PostAsync<LoanOwnerInformation>(endpoint, request);
			CheckResponse(response);

			return response;
		}

        /// <summary>
        /// Phone and email go as an anonymous object; response.Success is not narrowed here, so the
        /// reset's own outcome is only in Data.Success.
        /// </summary>
        public async Task<ApiResponse<ResetPasswordResponse>> ResetPassword(string phoneNumber, string email)
        {
            var endpoint = @"/api/account/resetpassword";

            var request = new { PhoneNumber = phoneNumber, Email = email };

			var response = await PostAsync<ResetPasswordResponse>(endpoint, request);
            CheckResponse(response);
            return response;
        }


        public async Task<ApiResponse<List<RecentNotificationModel>>> GetNotifications()
		{
			var response = await GetAsync<List<RecentNotificationModel>>(@"/api/notification/recent", false);
			response.Success = response.Success && response.Data != null;
			return response;
		}

		public async Task<ApiResponse<List<MessageModel>>> GetMessages()
		{
			var response = await GetAsync<List<MessageModel>>(@"/api/message/GetUserMessages", false);
			response.Success = response.Success && response.Data != null;
			return response;
		}

		/// <summary>
		/// The path is built from the loan's account and branch ids, so a null loan throws before
		/// any request is sent.
		/// </summary>
		public async Task<ApiResponse<List<MessageModel>>> GetAfterPaymentMessage(LoanSummaryModel loan)
		{
			var endpoint = string.Format(@"/api/message/GetAfterPaymentMessage/{0}/{1}", loan.AccountId, loan.BranchId);
			var response = await GetAsync<List<MessageModel>>(endpoint, false);
			response.Success = response.Success && response.Data != null;
			return response;
		}

		/// <summary>
		/// Posts with no body and discards the reply, so the caller never learns whether the
		/// message was marked read.
		/// </summary>
		public async Task MarkMessageRead(long id)
		{
			var endpoint = string.Format(@"/api/message/markread/{0}", id);
			var response = await PostAsync<MarkReadModel>(endpoint, null);
		}

        /// <summary>
        /// The new remaining count travels in the path, after the id.
        /// </summary>
        public async Task UpdateMessageDisplayCount(long id, int count)
        {
            var endpoint = string.Format(@"/api/message/updateDisplayCount/{0}/{1}", id, count);
            var response = await PostAsync<MarkReadModel>(endpoint, null);
        }

		public async Task<ApiResponse<List<PaymentHistoryModel>>> GetPaymentHistory(string accountId)
		{			
			var response = await GetAsync<List<PaymentHistoryModel>>(string.Format(@"/api/loan/paymenthistory?accountid={0}", accountId), false);
			response.Success = response.Success && response.Data != null;
			return response;
		}

		/// <summary>
		/// Sends the id, converted to a string, as the body and returns nothing to the caller.
		/// </summary>
		public async Task MarkNotificationRead(int id)
		{			
			var endpoint = @"/api/notification/markread";
			var response = await PostAsync<MarkReadModel>(endpoint, id.ToString());
			response.Success = response.Success && response.Data != null;			
		}

		/// <summary>
		/// Asks the response for an ErrorResponse through CheckResult; when one is found, its Data
		/// list replaces response.Errors, otherwise Errors is left alone.
		/// </summary>
		public void CheckResponse(ApiResponse response)
		{
			var error = response.CheckResult<ErrorResponse>();
			if (error != null)
			{
				response.Errors = error.Data;
			}
		}
		
        /// <summary>
        /// Coordinate search with the radius defaulting to 50; the reply is a plain branch list.
        /// </summary>
        public async Task<ApiResponse<List<BranchInformation>>> SearchBranches(double lat, double lng
                , int radius = 50)
		{
			var request = new
			{
				Latitude = lat,
				Longitude = lng,
				Radius = radius
			};
			var response = await PostAsync<List<BranchInformation>>(@"/api/branch/SearchBranchWithLatLong", request);
			response.Success = response.Success && response.Data != null;
			return response;
		}

        /// <summary>
        /// Zip-code search with the radius defaulting to 50; the reply also carries the search
        /// center and radius in SearchBranchResults.
        /// </summary>
        public async Task<ApiResponse<SearchBranchResults>> SearchBranches(string zipCode
                , int radius = 50)
		{
			var request = new
			{
				ZipCode = zipCode,
				Radius = radius
			};
			var response = await PostAsync<SearchBranchResults>(@"/api/branch/SearchBranchWithZipCode", request);
			response.Success = response.Success && response.Data != null;
			return response;
		}

		/// <summary>
		/// Looks up one branch by id, sent in a POST body.
		/// </summary>
		public async Task<ApiResponse<BranchInformation>> SearchBranch(string branchId)
		{
			var request = new
			{
				BranchId = branchId
			};
			var response = await PostAsync<BranchInformation>(@"/api/branch/SearchBranchWithBranchId", request);
			response.Success = response.Success && response.Data != null;
			return response;
		}
	}
}
