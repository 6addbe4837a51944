/*
 * Sends HTTP requests to one server and wraps each outcome in an ApiResponse. GetAsync, PostAsync
 * and PostFormAsync each build their content and pass it to SendAsync. SendAsync makes a new
 * HttpClient per call, applies SetDefaultHeaders, reads the status and body, then either fills
 * Data through Deserialize or attaches an ApiException. Exceptions inside SendAsync, timeouts
 * included, are caught, logged and turned into a failed response, so callers check Success.
 * ApiResponse.CheckResult runs the same Deserialize on the kept body, for example to read an error
 * payload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Core.Logging;
using Newtonsoft.Json;

namespace Core
{
    /// <summary>
    /// HTTP client for one server: resources are appended to BaseUrl (absolute URLs are used as they are),
    /// bodies are JSON (Newtonsoft), timeouts are in seconds. It never throws: failures come back as a
    /// response with Success false and an APIException holding the status and body.
    /// </summary>
    public class ApiClient
    {
        const int DefaultTimeout = 30;

        public string BaseUrl { get; set; }

        public string AuthToken { get; set; }

        /// <summary>
        /// First IPv4 address of this host that is not loopback, or null when there is none; it is
        /// resolved again on each read.
        /// </summary>
        public string IPAddress => Dns.GetHostAddresses(Dns.GetHostName())
            .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(a))?.ToString();

        public virtual Dictionary<string, string> GetDefaultHeaders() => new Dictionary<string, string>();

        /// <summary>
        /// SendAsync calls this on every new client. Subclasses add headers by overriding
        /// GetDefaultHeaders, and the bearer token is set only when AuthToken is non-empty.
        /// </summary>
        public virtual void SetDefaultHeaders(HttpClient httpClient)
        {
            foreach (var header in GetDefaultHeaders())
                httpClient.DefaultRequestHeaders.Add(header.Key, header.Value);
            if (!string.IsNullOrEmpty(AuthToken))
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", AuthToken);
        }

        /// <summary>anonymous: sent without the Authorization header.</summary>
        public Task<ApiResponse<T>> GetAsync<T>(string resource, bool anonymous = false, int timeoutSeconds = DefaultTimeout)
            => SendAsync<T>(HttpMethod.Get, resource, null, anonymous, timeoutSeconds);

        /// <summary>
        /// A null body is sent as empty content typed application/json, not as the text null. This
        /// method has no anonymous option, so the token header is kept.
        /// </summary>
        public Task<ApiResponse<T>> PostAsync<T>(string resource, object body = null, int timeoutSeconds = DefaultTimeout)
            => SendAsync<T>(HttpMethod.Post, resource, new StringContent(body == null ? "" : JsonConvert.SerializeObject(body), Encoding.UTF8, "application/json"), false, timeoutSeconds);

        public Task<ApiResponse<T>> PostFormAsync<T>(string resource, List<KeyValuePair<string, string>> form, bool anonymous = false, int timeoutSeconds = DefaultTimeout)
            => SendAsync<T>(HttpMethod.Post, resource, new FormUrlEncodedContent(form), anonymous, timeoutSeconds);

        async Task<ApiResponse<T>> SendAsync<T>(HttpMethod method, string resource, HttpContent content, bool anonymous, int timeoutSeconds)
        {
            var response = new ApiResponse<T>();
            var url = resource.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? resource : BaseUrl + resource;
            try
            {
                using (var client = new HttpClient { Timeout = TimeSpan.FromSeconds(timeoutSeconds) })
                {
                    SetDefaultHeaders(client);
                    // Clears only the header that SetDefaultHeaders just set, since the client
                    // lives for this one call.
                    if (anonymous)
                        client.DefaultRequestHeaders.Authorization = null;
                    using (var reply = await client.SendAsync(new HttpRequestMessage(method, url) { Content = content }))
                    {
                        response.StatusCode = reply.StatusCode;
                        response.Content = reply.Content == null ? null : await reply.Content.ReadAsStringAsync();
                        response.Success = reply.IsSuccessStatusCode;
                    }
                }
                // Data is filled only on a 2xx status. A failed status leaves Data at its default
                // and keeps the body in the exception, so status 404 with body "Not found" gives
                // the message "404 Not found".
                if (response.Success)
                    response.Data = Deserialize<T>(response.Content);
                else
                    response.APIException = new ApiException(response.StatusCode, response.Content);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex, $"{method} {url}");
                response.Success = false;
                // HttpClient reports its Timeout as a TaskCanceledException, which maps to 408
                // RequestTimeout. Any other failure, such as a refused connection, leaves
                // StatusCode at 0.
                response.StatusCode = ex is TaskCanceledException ? HttpStatusCode.RequestTimeout : default(HttpStatusCode);
                response.APIException = new ApiException(response.StatusCode, ex.Message);
            }
            return response;
        }

        /// <summary>A string result may be a JSON string or plain text.</summary>
        internal static T Deserialize<T>(string content)
        {
            // A null or empty body, as with 204 No Content, gives Data null for reference types.
            if (string.IsNullOrEmpty(content))
                return default(T);
            try
            {
                return JsonConvert.DeserializeObject<T>(content);
            }
            catch (JsonException) when (typeof(T) == typeof(string))
            {
                return (T)(object)content;
            }
            catch (JsonException ex)
            {
                // For any other T, unreadable JSON is logged and yields the default instead of
                // throwing.
                Logger.LogException(ex, "Response not readable as " + typeof(T).Name);
                return default(T);
            }
        }
    }

    public class ApiResponse
    {
        public bool Success { get; set; }

        public HttpStatusCode StatusCode { get; set; }

        public ApiException APIException { get; internal set; }

        public List<string> Errors { get; set; }

        /// <summary>
        /// Raw body of the reply; it is internal, so callers outside the assembly read it through
        /// CheckResult.
        /// </summary>
        internal string Content { get; set; }

        /// <summary>The raw body read as T, e.g. an error body.</summary>
        public T CheckResult<T>() => ApiClient.Deserialize<T>(Content);
    }

    public class ApiResponse<T> : ApiResponse
    {
        public T Data { get; set; }
    }

    public class ApiException : Exception
    {
        public ApiException(HttpStatusCode statusCode, string content) : base($"{(int)statusCode} {content}")
        {
            StatusCode = statusCode;
            Content = content;
        }

        public HttpStatusCode StatusCode { get; }

        public string Content { get; }
    }

    /// <summary>The server's result envelope.</summary>
    public class BaseApiResponse
    {
        public bool Success { get; set; }
    }
}
