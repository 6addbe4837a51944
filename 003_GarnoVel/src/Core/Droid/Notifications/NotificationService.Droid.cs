/*
 * Links the Android app to Firebase tokens and an Azure Notification Hub, and sends incoming
 * pushes into the shared Forms code. The constructor publishes a static Instance, which the static
 * handlers, the Firebase service and NotificationListener use to reach the live object.
 * Registration reads the stored Firebase token and registers it with the hub together with the
 * device tags. It then raises RegistrationComplete. Incoming pushes are queued through
 * NotificationListener and, when the app is in the background or no instance exists, also shown as
 * local notifications. The background flag is stored in the app property store, not in a field.
 */
using Android.App;
using Android.Content;
using Android.Gms.Common;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Core.Services;
using Core.Logging;
using Android.OS;
using Plugin.CurrentActivity;
using ObnoLin.Droid.Notifications;

[assembly: Xamarin.Forms.Dependency(typeof(Core.Droid.Notifications.NotificationService))]
namespace Core.Droid.Notifications
{
    public class NotificationService : INotificationService
    {
        private static string appProjectNbr = "";
        /// <summary>
        /// Set only while RegisterForAzurePush runs its synchronous part, so a call made during
        /// that time returns at once.
        /// </summary>
        private static bool working = false;
        private static IAppPropertyStore appProperties;

        public static NotificationService Instance;

        public static IAppPropertyStore AppProperties
        {
            // Resolved from DependencyService on first access and cached in the static field
            // afterwards.
            get => appProperties ?? (appProperties = DependencyService.Get<IAppPropertyStore>());
        }

        /// <summary>
        /// Makes sure DataManager exists, publishes this object as the static Instance, and stores
        /// the background flag as false.
        /// </summary>
        public NotificationService()
        {
            GarnoVel.Droid.Notifications.DroidDataManager.Init();
            Instance = this;
            AppIsInBackground = false;
        }

        public bool AppIsInBackground
        {
            get => AppProperties.GetBool(Constants.AppBackgroundStatusKey);
            set => AppProperties.Save(Constants.AppBackgroundStatusKey, value);
        }

        public static bool isInitialized = false;

        public void Initialize(string appProjectNumber)
        {
            appProjectNbr = appProjectNumber;

            isInitialized = true;
        }

        private string serviceUrl;
        private string serviceKey;
        private string[] deviceTags;

        public void RegisterConfigurationData(string url, string key)
        {
            serviceKey = key;
            serviceUrl = url;
        }

        public event EventHandler<PushNotification> NotificationReceived;
        public event EventHandler<string> RegistrationComplete;

        /// <summary>
        /// The tags are kept in a field because SendToAzureRegistration reads them later, possibly
        /// on a thread-pool thread.
        /// </summary>
        public void RegisterForAzurePush(string[] deviceTags)
        {
            if (working)
                return;

            working = true;
            try
            {
                this.deviceTags = deviceTags;
                Logger.Trace("Start!", "RegisterForAzurePush");

                var prjNbr = appProjectNbr;
                // The token comes from the property store, where the Firebase service saves it in
                // OnNewToken and in its success listener.
                var registrationId = global::Notifications.SelriniaFirebaseNotificationService.FirebaseRegistrationToken;

                // With Play services available, registration runs as a background task with
                // whatever token is stored. Otherwise it runs on the calling thread, and only when
                // a token is present.
                if (IsPlayServicesAvailable())
                {
                    Logger.Trace("First Time!", "RegisterForAzurePush");

                    Task.Run(() => {
                        try
                        {
                            SendToAzureRegistration(registrationId);
                        }
                        catch (Exception ex)
                        {
                            Logger.LogException(ex);
                        }
                    });
                }
                else if(!string.IsNullOrWhiteSpace(registrationId))
                {
                    SendToAzureRegistration(registrationId);
                }

            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
            // The flag is cleared once the task is queued, not when the background registration
            // finishes.
            working = false;
        }

        /// <summary>
        /// Returns true only for ConnectionResult.Success. A user-resolvable error and an
        /// unsupported device are both only logged, and both give false.
        /// </summary>
        public bool IsPlayServicesAvailable()
        {
            int resultCode = GoogleApiAvailability.Instance.IsGooglePlayServicesAvailable(Android.App.Application.Context);
            if (resultCode != ConnectionResult.Success)
            {
                if (GoogleApiAvailability.Instance.IsUserResolvableError(resultCode))
                {
                    Logger.Trace($"Error is {GoogleApiAvailability.Instance.GetErrorString(resultCode)}", "IsPlayServicesAvailable");
                }
                else
                {
                    Logger.Trace("This device is not supported", "IsPlayServicesAvailable");
                }
                return false;
            }
            else
            {
                Logger.Trace("Google Play Services is available.", "IsPlayServicesAvailable");
                return true;
            }
        }

        /// <summary>
        /// Runs on a task. It does nothing when no registration ID is stored; otherwise it deletes
        /// the stored ID.
        /// </summary>
        public void UnregisterForAzurePush()
        {
            Task.Run(() => {
                try
                {
                    Logger.Trace("Unregistering for push notifications, meh.", "UnregisterForAzurePush");

                    if (String.IsNullOrWhiteSpace(AppProperties.GetString(Constants.AppRegistrationIDKey)))
                    {
                        Logger.Trace("Could not unregister for push because we cannot find our registration key!", "UnregisterForAzurePush");
                        return;
                    }

                    AppProperties.Delete(Constants.AppRegistrationIDKey);

                    var currentActivity = Plugin.CurrentActivity.CrossCurrentActivity.Current;
                    var mainActivity = currentActivity.Activity;
                    var hub = new WindowsAzure.Messaging.NotificationHub(GarnoVel.App.Instance.AppConfig.NotificationHubPath, GarnoVel.App.Instance.AppConfig.NotificationHubConnectionString, mainActivity);
                }
                catch (Exception ex)
                {
                    Logger.LogException(ex);
                }
            });
        }

        /// <summary>
        /// Called by the NotificationListener polling loop. It stamps the push with the current
        /// stored background flag. Without subscribers, the push is dropped.
        /// </summary>
        public void InternalHandleIncomingNotification(PushNotification push)
        {
            push.ReceivedInBackground = this.AppIsInBackground;

            if (NotificationReceived != null)
                NotificationReceived(this, push);
        }

        /// <summary>
        /// Any failure is logged and swallowed, so RegistrationComplete is raised only after
        /// hub.Register succeeds.
        /// </summary>
        private void SendToAzureRegistration(String deviceId)
        {
            try
            {
                Logger.Trace("Start (" + deviceId + ")", "SendToAzureRegistration");

                var currentActivity = Plugin.CurrentActivity.CrossCurrentActivity.Current;
                var mainActivity = currentActivity.Activity;
                var hub = new WindowsAzure.Messaging.NotificationHub(GarnoVel.App.Instance.AppConfig.NotificationHubPath, GarnoVel.App.Instance.AppConfig.NotificationHubConnectionString, mainActivity);
                hub.Register(deviceId, deviceTags);
                Logger.Trace("DONE", "SendToAzureRegistration");
                RegisterCompleted(deviceId);
            }
            catch (Exception ex)
            {
                Logger.LogException(ex);
            }
        }

        /// <summary>
        /// Static so that it can run without a service object. DroidDataManager.Init does nothing
        /// once an instance is set. The event fires only when Instance exists and has subscribers.
        /// </summary>
        public static void RegisterCompleted(string deviceId)
        {
            GarnoVel.Droid.Notifications.DroidDataManager.Init();
            Logger.Trace("Register completed", "RegisterCompleted");
            Instance?.RegistrationComplete?.Invoke(Instance, deviceId);
        }

        /// <summary>
        /// The push is always queued for the listener. It is also shown as a local notification
        /// when no service exists or the app is in the background.
        /// </summary>
        public static void HandleIncomingNotification(PushNotification push)
        {
            NotificationListener.SaveNotification(push);

            if (Instance == null || Instance.AppIsInBackground)
            {
                new GarnoVel.Droid.LocalNotification().SendLocalNotification(push);
            }
        }
    }
}
