/*
 * Client for a card-payment checkout service, with its base URL and app token taken from the app
 * config. A checkout request returns a form id. CardSale or CardTokenSale then puts that id in the
 * path and posts the sale fields to get a one-time-use URL. The overridden SetDefaultHeaders adds
 * a platform header, a channel header and, when a token is set, an Authorization header.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace GarnoVel.LoanTracker.Services
{
    public class RepayAPI : Core.ApiClient
    {
        private static RepayAPI instance;

        private RepayAPI()
        {
            // Both values are read once, when the singleton is created; this instance does not see
            // later config changes.
            this.BaseUrl = App.Instance.AppConfig.RepayUrl;
            this.AuthToken = App.Instance.AppConfig.RepayAppToken;
        }

        public static RepayAPI Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RepayAPI();
                }

                return instance;
            }
        }

        public override void SetDefaultHeaders(HttpClient httpClient)
        {
            var defaultHeaders = GetDefaultHeaders();
            if (defaultHeaders != null && defaultHeaders.Count > 0)
            {
                foreach (var keyValuePair in defaultHeaders)
                {
                    httpClient.DefaultRequestHeaders.Add(keyValuePair.Key, keyValuePair.Value);
                }
            }

            if (!string.IsNullOrWhiteSpace(AuthToken))
            {
                // Uses the custom scheme "apptoken", so the header reads "apptoken <token>"; an
                // empty or whitespace token sends no Authorization header.
                httpClient.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("apptoken", AuthToken);
            }
        }
        public override Dictionary<string, string> GetDefaultHeaders()
        {
            var headers = new Dictionary<string, string>();
            var platform = string.Empty;
            // Only iOS and Android are mapped; on any other platform X-APP-PLATFORM is sent with
            // an empty value.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    platform = "ios";
                    break;
                case Device.Android:
                    platform = "android";
                    break;
                default:
                    break;
            }

            headers.Add("X-APP-PLATFORM", platform);

            // The channel value is the same for every request from this client.
            headers.Add("X-CHANNEL", "user");

            return headers;
        }

        public async Task<Core.ApiResponse<CheckOutResponse>> GetFormId(CheckOutModel model)
        {
            // The returned CheckOutResponse.FormId is the value that CardSale and CardTokenSale
            // put in their paths.
            string path = "/checkout/merchant/api/v1/checkout";
            var apiResult = await PostAsync<CheckOutResponse>(path, model);
            return apiResult;
        }

        public async Task<Core.ApiResponse<CardSaleResponse>> CardSale(CardSaleModel model)
        {
            string path = $"/checkout/merchant/api/v1/checkout-forms/{model.FormId}/one-time-use-url";
            var response = await PostAsync<CardSaleResponse>(path, model);
            // A missing body is replaced with an empty CardSaleResponse, so callers can read Url
            // without a null check; Url is then null.
            if (response.Data == null)
            {
                response.Data = new CardSaleResponse();
            }
            return response;
        }

        public async Task<Core.ApiResponse<CardSaleResponse>> CardTokenSale(CardTokenSaleModel model)
        {
            // Same endpoint as CardSale; the body differs only by the card fields of
            // CardTokenSaleModel.
            string path = $"/checkout/merchant/api/v1/checkout-forms/{model.FormId}/one-time-use-url";
            var response = await PostAsync<CardSaleResponse>(path, model);
            if (response.Data == null)
            {
                response.Data = new CardSaleResponse();
            }
            return response;
        }

        public class CheckOutResponse
        {
            [JsonProperty("checkout_form_id")]
            public string FormId { get; set; }
        }

        public class CheckOutModel
        {
            [JsonProperty("payment_method")]
            public string PaymentMethod { get; set; }
        }

        public class CardSaleResponse
        {
            [JsonProperty("url")]
            public string Url { get; set; }
        }

        public class CardSaleModel
        {
            [JsonProperty("amount")]
            public string Amount { get; set; }
            [JsonProperty("customer_id")]
            public string CustomerId { get; set; }
            [JsonProperty("CustomerName")]
            public string CustomerName { get; set; }
            [JsonProperty("amount_max")]
            public string AmountMax { get; set; }
            [JsonProperty("amount_min")]
            public string AmountMin { get; set; }
            [JsonProperty("LoanNumber")]
            public string LoanNumber { get; set; }
            [JsonProperty("account_id")]
            public string AccountId { get; set; }
            [JsonProperty("BranchId")]
            public string BranchId { get; set; }
            [JsonProperty("Description")]
            public string Description { get; set; }
            /// <summary>
            /// Not serialized: it is sent only as part of the URL path.
            /// </summary>
            [JsonIgnore]
            public string FormId { get; set; }
        }

        /// <summary>
        /// Serializes every CardSaleModel field plus the stored card's token, brand and last four
        /// digits.
        /// </summary>
        public class CardTokenSaleModel : CardSaleModel
        {
            [JsonProperty("card_token")]
            public string CardToken { get; set; }
            [JsonProperty("card_brand")]
            public string CardBrand { get; set; }
            [JsonProperty("card_last_four")]
            public string CardLastFour { get; set; }
        }
    }
}
