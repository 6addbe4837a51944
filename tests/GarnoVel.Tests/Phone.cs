using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Android.App;
using GarnoVel.AndroidHost;
using GarnoVel.LoanApi;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarnoVel.Tests
{
    /// <summary>
    /// The server stand-in at one address for the whole run (the app's API clients keep the address of their first
    /// use), started anew with its seeded data for each test, and the app started on it as Android starts it.
    /// </summary>
    static class Phone
    {
        static readonly int port = FreePort();
        static LoanServerHandle server;

        public static string Url => $"http://127.0.0.1:{port}";
        public static Store Store => server.Store;

        [ModuleInitializer]
        internal static void PointAppAtServer() => Environment.SetEnvironmentVariable("GARNOVEL_SERVER", Url);

        /// <summary>Fresh server data, a device with nothing stored, and the app started up to its login page.</summary>
        public static void Start()
        {
            if (server != null)
            {
                // The app's open requests may need the device's main thread (this one) to end.
                var old = server;
                var stop = System.Threading.Tasks.Task.Run(old.Dispose);
                DeviceScreen.RunUntil(() => stop.IsCompleted, 30000);
            }
            server = LoanServer.Start(Url);
            DeviceScreen.Reset();
            Screen.Start();
        }

        /// <summary>Types user name and password on the login page and taps Log In.</summary>
        public static void Enter(string user, string password)
        {
            Screen.Type("Email Address", user);
            Screen.Type("Password", password);
            Screen.Tap("Log In");
        }

        /// <summary>Logs in from the login page and declines the offer of biometric login.</summary>
        public static void LogIn(string user, string password)
        {
            Enter(user, password);
            if (DeviceScreen.OpenDialog?.Title == "Biometric Login") Screen.Answer("No");
        }

        public static void LogInAnn() => LogIn("ann.borrower@example.com", "Passw0rd!");

        /// <summary>Opens the menu and taps an item (and the group above it first, when it is in a group).</summary>
        public static void OpenFromMenu(params string[] items)
        {
            Screen.Menu();
            foreach (var item in items) Screen.Tap(item);
        }

        public static void Shows(params string[] texts)
        {
            var screen = Screen.Text();
            foreach (var text in texts) Assert.Contains(text, screen);
        }

        static int FreePort()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var free = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return free;
        }
    }
}
