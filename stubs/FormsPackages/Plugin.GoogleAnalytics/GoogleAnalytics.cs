// Stand-in for Plugin.GoogleAnalytics: a tracker that takes the settings and hits and sends nothing.
using System;

namespace Plugin.GoogleAnalytics
{
    public class GoogleAnalytics
    {
        public static GoogleAnalytics Current { get; } = new GoogleAnalytics();

        public TrackerConfig Config { get; } = new TrackerConfig();
        public Tracker Tracker { get; } = new Tracker();

        public void InitTracker() { }
    }

    public class TrackerConfig
    {
        public string TrackingId { get; set; }
        public string AppId { get; set; }
        public string AppName { get; set; }
        public string AppVersion { get; set; }
    }

    public class Tracker
    {
        /// <summary>
        /// Every tracker method here discards its arguments; the real plugin sends these hits to
        /// Google Analytics.
        /// </summary>
        public void SendEvent(string category, string action, string label = null, long value = 0) { }
        public void SendException(string description, bool isFatal) { }
        public void SendException(Exception exception, bool isFatal) { }
        public void SendView(string screenName) { }
        public void SetStartSession(bool value) { }
        public void SetEndSession(bool value) { }
    }
}
