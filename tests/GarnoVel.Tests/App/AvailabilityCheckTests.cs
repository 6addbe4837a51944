using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;
using GarnoVel.LoanTracker.Models;
using GarnoVel.Tests.Core;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace GarnoVel.Tests
{
    /// <summary>The availability check's decisions, against a small server on 127.0.0.1; alerts are answered Cancel.</summary>
    [Collection("Device")]
    public class AvailabilityCheckTests
    {
        [Theory]
        [InlineData("{\"isAvailable\":true,\"isVersionAvailable\":false}", false, "Upgrade Notice")]
        [InlineData("{\"isAvailable\":true,\"isVersionAvailable\":true,\"versionMessage\":\"New version\"}", true, "Upgrade Notice")]
        [InlineData("{\"isAvailable\":false,\"isVersionAvailable\":true,\"message\":\"Down for work\"}", false, "Service Unavailable")]
        public async Task DecidesFromTheReply(string reply, bool available, string alert)
        {
            FormsTestPlatform.Init();
            var page = new ContentPage { IsPlatformEnabled = true };
            Application.Current = new Application { MainPage = page };
            var titles = new List<string>();
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (p, a) => { titles.Add(a.Title); a.SetResult(false); });

            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            _ = Task.Run(async () =>
            {
                var c = await listener.GetContextAsync();
                var bytes = Encoding.UTF8.GetBytes(reply);
                await c.Response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                c.Response.Close();
            });

            // The check reads its address from App.Instance.AppConfig when first created.
            var instance = typeof(GarnoVel.App).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static);
            if (instance.GetValue(null) == null)
            {
                instance.SetValue(null, RuntimeHelpers.GetUninitializedObject(typeof(GarnoVel.App)));
                if (global::Core.BaseConfig.Instance == null) Config.Init();
            }
            var api = AvailabilityCheckMessageApi.Instance;
            var old = api.BaseUrl;
            api.BaseUrl = $"http://127.0.0.1:{port}/api/availability/v{{0}}/{{1}}/{{2}}";
            try
            {
                Assert.Equal(available, await api.IsAvailable());
                Assert.Equal(new[] { alert }, titles);
            }
            finally
            {
                api.BaseUrl = old;
                MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            }
        }
    }
}
