// Stand-in for Plugin.Connectivity's CrossConnectivity: the device reports a connection.
using Plugin.Connectivity.Abstractions;

namespace Plugin.Connectivity
{
    public static class CrossConnectivity
    {
        public static IConnectivity Current { get; set; } = new Connected();

        class Connected : IConnectivity
        {
            /// <summary>
            /// Always true here; the real plugin reports the device's actual connection.
            /// </summary>
            public bool IsConnected => true;
        }
    }
}

namespace Plugin.Connectivity.Abstractions
{
    public interface IConnectivity
    {
        bool IsConnected { get; }
    }
}
