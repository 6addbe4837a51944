using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Core;
using Xunit;

namespace GarnoVel.Tests.Core
{
    /// <summary>ApiClient against a small HTTP server on 127.0.0.1.</summary>
    public class ApiClientTests : IDisposable
    {
        class Reply { public string Name { get; set; } }

        readonly HttpListener listener = new HttpListener();
        readonly ApiClient client;
        readonly List<string> authorizations = new List<string>();

        public ApiClientTests()
        {
            // Port 0 lets the OS pick a free port. The probe is stopped so HttpListener can bind
            // that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            client = new ApiClient { BaseUrl = $"http://127.0.0.1:{port}/v4" };
            // Serve is left running unawaited. xUnit makes a new instance per test, so each test
            // gets its own listener and port.
            Task.Run(Serve);
        }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                // Dispose closes the listener, which makes GetContextAsync throw; returning here
                // ends the loop.
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                // The lock is needed because tests read this list from another thread. The entry
                // is null when no Authorization header was sent.
                lock (authorizations)
                    authorizations.Add(context.Request.Headers["Authorization"]);
                var path = context.Request.Url.AbsolutePath;
                if (path.EndsWith("/slow"))
                    await Task.Delay(3000);
                // Any other path gets a 409 with an error body; the error test relies on this.
                var (status, body) = path.EndsWith("/ok") ? (200, "{\"name\":\"Ann\"}")
                    : path.EndsWith("/text") ? (200, "https://sign.example/doc")
                    : (409, "{\"Success\":false,\"Data\":[\"LOAN_ALREADY_CLAIMED\"]}");
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.StatusCode = status;
                try
                {
                    // Writing can fail once the client has given up, as in the timeout test. The
                    // failure is swallowed so the loop keeps serving.
                    await context.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                    context.Response.Close();
                }
                catch (Exception) { }
            }
        }

        public void Dispose() => listener.Close();

        [Fact]
        public async Task SuccessReadsTheBodyAndSendsTheBearerTokenUnlessAnonymous()
        {
            client.AuthToken = "tok123";
            var result = await client.GetAsync<Reply>("/ok");
            // The trailing true sends the request without the token. The body is plain text, read
            // as a string.
            var anonymous = await client.PostFormAsync<string>("/text", new List<KeyValuePair<string, string>> { new KeyValuePair<string, string>("grant_type", "password") }, true);

            Assert.True(result.Success);
            Assert.Equal(HttpStatusCode.OK, result.StatusCode);
            Assert.Equal("Ann", result.Data.Name);
            Assert.True(anonymous.Success);
            Assert.Equal("https://sign.example/doc", anonymous.Data);
            // There is one entry per request, in order: the bearer token for the GET and null for
            // the anonymous post.
            Assert.Equal(new[] { "Bearer tok123", null }, authorizations);
        }

        [Fact]
        public async Task ErrorStatusKeepsStatusAndBody()
        {
            var result = await client.PostAsync<Reply>("/insertuserloan", new { LoanNumber = 5 });

            Assert.False(result.Success);
            Assert.Null(result.Data);
            Assert.Equal(HttpStatusCode.Conflict, result.StatusCode);
            Assert.Equal(HttpStatusCode.Conflict, result.APIException.StatusCode);
            Assert.Contains("LOAN_ALREADY_CLAIMED", result.APIException.Content);
            // CheckResult reads the kept error body again as another type.
            Assert.Equal(new List<string> { "LOAN_ALREADY_CLAIMED" }, result.CheckResult<ErrorBody>().Data);
        }

        class ErrorBody { public List<string> Data { get; set; } }

        [Fact]
        public async Task TimeoutGivesAFailedResponseInsteadOfThrowing()
        {
            // The timeout comes back as a failed response with status 408 and an exception object,
            // not as a thrown exception.
            var result = await client.GetAsync<Reply>("/slow", false, 1);

            Assert.False(result.Success);
            Assert.Equal(HttpStatusCode.RequestTimeout, result.StatusCode);
            Assert.NotNull(result.APIException);
        }
    }
}
