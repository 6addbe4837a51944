/*
 * Creates new user accounts through a lazily created singleton that points at the main backend
 * URL. Unlike SecurityAPI, it stores no token.
 */
using System;
using System.Threading.Tasks;
using Core;
using GarnoVel.LoanTracker.Models;

namespace GarnoVel.LoanTracker.Services
{
    public class UserRegistrationApi : ApiClient
    {
        private static UserRegistrationApi instance = null;

        private UserRegistrationApi()
        {
            this.BaseUrl = App.Instance.AppConfig.BaseUrl;
        }

        public static UserRegistrationApi Instance
        {
            get
            {
                return instance ?? (instance = new UserRegistrationApi());
            }
        }

        public async Task<ApiResponse<string>> CreateUserAccount(CreateUserModel accountInfo)
        {
            // The current local time in file-time ticks is appended as _dc, so each call sends a
            // different URL.
            var timestamp = DateTime.Now.ToFileTime().ToString();
            var method = $"/api/account/create?_dc={timestamp}";

            return await PostAsync<string>(method, accountInfo);
        }
    }
}
