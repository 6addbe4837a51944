/*
 * Sends analytics to Firebase, using the category as the event name and passing the action and any
 * label or parameters as string values in a Bundle. Every public SendEvent overload builds a
 * dictionary and ends in the private SendEvent, which copies each pair into the Bundle before
 * logging. Screen views, the user ID and user properties go straight to the FirebaseAnalytics
 * instance created in the constructor.
 */
using Android.OS;
using Firebase.Analytics;
using Core.Logging;
using System.Collections.Generic;
using Android.App;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Services.FirebaseAnalyticsService))]
namespace Core.Droid.Services
{
    public class FirebaseAnalyticsService : IAnalytics
    {
        const string actionProperty = "Action";
        const string paramDefault = "NoLabel";
        const string actionDefault = "NoAction";
        const string categoryDefault = "No Category";

        private FirebaseAnalytics _firebaseAnalytics;

        public FirebaseAnalyticsService()
        {
            _firebaseAnalytics = FirebaseAnalytics.GetInstance(Application.Context);
        }

        public void SendEvent(string category, string actionName, string parameterKey, string parameterValue)
        {
            // Empty inputs get placeholders. A parameterKey of "Action" would collide with the
            // action entry, and the dictionary initializer would throw ArgumentException.
            category = string.IsNullOrEmpty(category) ? categoryDefault : category;
            actionName = string.IsNullOrEmpty(actionName) ? actionDefault : actionName;
            parameterValue = string.IsNullOrEmpty(parameterValue) ? paramDefault : parameterValue;
            parameterKey = string.IsNullOrEmpty(parameterKey) ? paramDefault : parameterKey;

            SendEvent(category, new Dictionary<string, string>()
            {
                {actionProperty, actionName},
                {parameterKey, parameterValue}
            });
        }

        public void SendEvent(string category, string actionName, IDictionary<string, string> parameters)
        {
            // Adds the action to the caller's own dictionary, so the caller sees it afterwards;
            // Add throws if that key is already present.
            parameters.Add(actionProperty, actionName);
            SendEvent(category, parameters);
        }

        /// <summary>
        /// The label travels as a "Label" parameter, with the four-argument overload's placeholders.
        /// </summary>
        public void SendEvent(string category, string actionName, string label)
        {
            SendEvent(category, actionName, "Label", label);
        }

        /// <summary>
        /// Firebase tracks sessions by itself, so there is nothing to start or end here.
        /// </summary>
        public void SetStartSession(bool value)
        {
        }

        public void SetEndSession(bool value)
        {
        }

        /// <summary>
        /// No placeholders are applied here, so an empty category or action goes through unchanged.
        /// </summary>
        public void SendEvent(string category, string actionName)
        {
            SendEvent(category, new Dictionary<string, string>
            {
                {actionProperty, actionName}
            });
        }

        /// <summary>
        /// Logged as Firebase's screen_view event with the screen name and class parameters.
        /// </summary>
        public void SetCurrentScreen(string screenName, string screenClassOverride)
        {
            var bundle = new Bundle();
            bundle.PutString(FirebaseAnalytics.Param.ScreenName, screenName);
            bundle.PutString(FirebaseAnalytics.Param.ScreenClass, screenClassOverride);

            _firebaseAnalytics.LogEvent(FirebaseAnalytics.Event.ScreenView, bundle);
        }

        public void SetUserId(string userId)
        {
            _firebaseAnalytics.SetUserId(userId);
        }

        public void SetUserProperty(string name, string value)
        {
            _firebaseAnalytics.SetUserProperty(name, value);
        }

        /// <summary>
        /// Send an analytics event
        /// </summary>
        /// <param name="eventId"></param>
        /// <param name="parameters"></param>
        private void SendEvent(string eventId, IDictionary<string, string> parameters)
        {
            // A null dictionary logs the event with no parameters.
            if (parameters == null)
            {
                _firebaseAnalytics.LogEvent(eventId, null);
                return;
            }

            var bundle = new Bundle();
            foreach (var kvp in parameters)
                bundle.PutString(kvp.Key, kvp.Value);
            _firebaseAnalytics.LogEvent(eventId, bundle);
        }
    }
}
