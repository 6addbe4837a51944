/*
 * Firebase Cloud Messaging service that keeps the device token and handles incoming messages. The
 * token is saved in the app property store, whenever Firebase reports a new one and when a token
 * request succeeds, and NotificationService reads it from there for hub registration. Each
 * message's data is turned into a PushNotification. It is shown as a local notification when the
 * app is in the background or no service exists; otherwise it is queued for NotificationListener.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Gms.Tasks;
using Android.Util;
using Core.Droid.Notifications;
using Core.Services;
using Firebase.Messaging;
using ObnoLin.Droid.Notifications;
using GarnoVel.Droid;

namespace Notifications
{
	[Service(Exported = false), IntentFilter(new[] { "com.google.firebase.MESSAGING_EVENT" })]
	public class SelriniaFirebaseNotificationService : FirebaseMessagingService
	{
		// Called when a token request finishes; stores the returned token.
		internal class OnSuccessListener : Java.Lang.Object, IOnSuccessListener
		{
			public void OnSuccess(Java.Lang.Object result)
			{
				var token = result.ToString();
				FirebaseRegistrationToken = token;
				Log.Debug(TAG, $"Refreshed token: {token}");
			}
		}

		const string TAG = "MyFirebaseIIDService";
		public static bool _initialized = false;
        private static IAppPropertyStore _appProperties;
		public static IAppPropertyStore AppProperties = _appProperties ?? (_appProperties = new Core.Droid.Services.AppPropertyStore());

		// Requests the current token only on the first call; later calls do nothing.
		public static void Init()
		{
			if(!_initialized)
			{
				FirebaseMessaging.Instance.GetToken().AddOnSuccessListener(new OnSuccessListener());
			}
			_initialized = true;
		}

		public override void OnMessageReceived(RemoteMessage p0)
		{
			base.OnMessageReceived(p0);

			var newData = new Dictionary<string, string>();

			foreach(string data in p0.Data.Keys)
			{
				// Strips a leading "data." from keys, so "data.title" becomes "title".
				var key = data.StartsWith("data.") ? data.Substring(5) : data;
				if(p0.Data.TryGetValue(data, out string val))
				{
					newData[key] = val;
				}
			}
			
			var push = new PushNotification(newData);

			// A push shown as a local notification here is not also queued, so the listener only
			// sees pushes that arrive while the app is in the foreground.
			if(Core.Droid.Notifications.NotificationService.Instance == null || Core.Droid.Notifications.NotificationService.Instance.AppIsInBackground )
			{
				new LocalNotification().SendLocalNotification(push);
			}
			else
			{
				NotificationListener.SaveNotification(push);
			} 
		}

		// Saves the new token at once and also asks Firebase for the current token, which the
		// success listener stores.
		public override void OnNewToken(string p0)
		{
			base.OnNewToken(p0);
		 	FirebaseRegistrationToken = p0;
			FirebaseMessaging.Instance.GetToken().AddOnSuccessListener(new OnSuccessListener());
		}

		// Persisted in the property store under the FirebaseToken key, so every reader gets the
		// last saved token.
		public static string FirebaseRegistrationToken
		{
			get => AppProperties.GetString(Core.Droid.Notifications.Constants.FirebaseToken);
			set => AppProperties.Save(Core.Droid.Notifications.Constants.FirebaseToken, value);
		}
	}
}
