/*
 * Client for a payment checkout service, reached through a single lazily created instance built
 * from the configured URL and app token. Every request carries platform and channel headers. When
 * a token is set, it is sent under the "apptoken" authorization scheme. GetFormId posts a checkout
 * to obtain a form id. That id is put into CardSaleModel.FormId, and CardSale or CardTokenSale
 * posts the sale to that form's one-time-use endpoint, whose response holds a URL.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Xamarin.Forms;
using GarnoVel.Models;
using Acr.UserDialogs;

namespace GarnoVel.Models
{
	public  class RepayAPI: Core.ApiClient
	{
		private static RepayAPI instance;

        private RepayAPI()
        {
			BaseUrl = Core.BaseConfig.Instance.RepayUrl;
			AuthToken = Core.BaseConfig.Instance.RepayAppToken;
        }


        public static RepayAPI Instance
		{
			get
			{
				return instance ?? ( instance = new RepayAPI());
			}
		}	

		/// <summary>
		/// The headers from GetDefaultHeaders are added first; Authorization is set only when
		/// AuthToken is not blank or whitespace.
		/// </summary>
		public override void SetDefaultHeaders(HttpClient httpClient)
        {
            var defaultHeaders = GetDefaultHeaders();
            if (defaultHeaders != null && defaultHeaders.Count > 0)
            {
                foreach (var pair in defaultHeaders)
                {
                    httpClient.DefaultRequestHeaders.Add(pair.Key, pair.Value);
                }
            }
            if (!string.IsNullOrWhiteSpace(AuthToken))
            {
				httpClient.DefaultRequestHeaders.Authorization =  new AuthenticationHeaderValue("apptoken", AuthToken);
            }
        }

        public override Dictionary<string, string> GetDefaultHeaders()
        {
			var header = new Dictionary<string, string> ();
			// Platforms other than iOS and Android send an empty X-APP-PLATFORM value.
			string platform = string.Empty;
			switch (Device.RuntimePlatform) {
			case Device.iOS:
				platform = "ios";
				break;
			case Device.Android:
				platform = "android";
				break;
			}
			header.Add ("X-APP-PLATFORM", platform);
			header.Add ("X-CHANNEL", "user");

			return header;
        }

		public async Task<Core.ApiResponse<CheckOutResponse>> GetFormId(CheckOutModel model)
		{
			// Unlike the sale methods, a null Data is not replaced here, so callers must check it
			// before reading FormId.
			var result = await PostAsync<CheckOutResponse> ("/checkout/merchant/api/v1/checkout", model);
			return result;
		}

		public async Task<Core.ApiResponse<CardSaleResponse>> CardSale(CardSaleModel model)
		{
			// FormId goes into the path, for example "abc" gives
			// "/checkout/merchant/api/v1/checkout-forms/abc/one-time-use-url".
			var url = string.Format ("/checkout/merchant/api/v1/checkout-forms/{0}/one-time-use-url", model.FormId);
			var result = await PostAsync<CardSaleResponse> (url, model);
			if (result.Data == null) {
				result.Data = new CardSaleResponse ();
			}
			return result;
		}

		public async Task<Core.ApiResponse<CardSaleResponse>> CardTokenSale(CardTokenSaleModel model)
		{
			// Posts to the same endpoint as CardSale; the derived model adds the card token, brand
			// and last four digits to the body.
			var url = string.Format ("/checkout/merchant/api/v1/checkout-forms/{0}/one-time-use-url", model.FormId);
			var result = await PostAsync<CardSaleResponse> (url, model);
			if (result.Data == null) {
				result.Data = new CardSaleResponse ();
			}
			return result;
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
			public string Amount{ get; set; }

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
			/// Excluded from the JSON body because it is only used to build the request path.
			/// </summary>
			[JsonIgnore]
			public string FormId { get; set; }
		}

		/// <summary>
		/// Serialization includes the inherited sale fields, so the body holds the amount and
		/// customer data plus the card fields.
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



	/// <summary>
	/// Has no JSON attributes, so Newtonsoft serializes its properties under their C# names.
	/// </summary>
	public  class UserCardInfoModel
	{
		public string CardToken { get; set; }
		public string CardBrand { get; set; }
		public string CardLast4 { get; set; }
	}
}
