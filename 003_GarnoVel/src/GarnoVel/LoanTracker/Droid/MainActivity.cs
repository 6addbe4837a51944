/*
 * Launch activity that starts the Forms app and its plugins, and sets up push notifications.
 * OnCreate initializes platform libraries, IoC and helpers, creates the App and passes its Android
 * project number to the notification service. It then loads the app and creates the notification
 * channel. Pause, resume and stop drive NotificationListener's polling loop and the app's sleep
 * and resume callbacks. Permission results go to Xamarin.Essentials, and fine-location results
 * also reset the location service.
 */
using Acr.UserDialogs;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Core.Droid.Helpers;
using Core.Logging;
using Core.Models;
using Core.Services;
using ObnoLin.Droid.Notifications;
using Notifications;
using Plugin.CurrentActivity;
using GarnoVel.Droid;
using GarnoVel.LoanTracker.Droid;
using System;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Application = Xamarin.Forms.Application;

namespace GarnoVel.LoanTracker.Droid
{
    /// <summary>
    /// SingleTask keeps one instance of the activity. Listing ScreenSize and Orientation stops
    /// those changes from recreating it.
    /// </summary>
    [Activity(Label = "GarnoVel", Icon = "@drawable/icon", Theme = "@style/MyTheme", ScreenOrientation = ScreenOrientation.Portrait, MainLauncher = true, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation, LaunchMode = LaunchMode.SingleTask)]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity
    {
        protected INotificationService PushNotificationService;
        App formsApp;

        /// <summary>
        /// The tab bar and toolbar layouts must be assigned before base.OnCreate inflates the Forms
        /// chrome.
        /// </summary>
        protected override void OnCreate(Bundle bundle)
        {
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            base.OnCreate(bundle);

            Xamarin.Forms.Forms.SetFlags("CollectionView_Experimental");
            Platform.Init(this, bundle);
            Xamarin.Forms.Forms.Init(this, bundle);

            AppHelper.SetIoc();
            Acr.UserDialogs.UserDialogs.Init(this);
            Rg.Plugins.Popup.Popup.Init(this);

            VersionHelper.SetVersion();
            DisplayHelper.Initialize(Resources);

            PushNotificationService = DependencyService.Get<INotificationService>();
            // The App is constructed before Initialize reads App.Instance.AppConfig on the next
            // line.
            formsApp = new App();
            PushNotificationService.Initialize(App.Instance.AppConfig.AndroidProjectNbr);

            EnableWebviewDebugging();
            // Display-cutout modes exist only from Android P (API 28).
            if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
            {
                Window.Attributes.LayoutInDisplayCutoutMode = LayoutInDisplayCutoutMode.ShortEdges;
            }

            LoadApplication(formsApp);

            // Resize makes the window shrink above the soft keyboard rather than pan.
            Xamarin.Forms.Application.Current.On<Xamarin.Forms.PlatformConfiguration.Android>().UseWindowSoftInputModeAdjust(WindowSoftInputModeAdjust.Resize);

            // The channel must exist on API 26 and later before LocalNotificationBase posts on
            // CHANNEL_ID; otherwise Android does not show those notifications.
            CreateNotificationChannel();


        }

        /// <summary>
        /// Does nothing unless the app config turns it on. WebView debugging needs KitKat (API 19)
        /// or later.
        /// </summary>
        protected void EnableWebviewDebugging()
        {
            if (!App.Instance.AppConfig.EnableWebviewDebugging)
                return;

            if (Build.VERSION.SdkInt >= BuildVersionCodes.Kitkat)
            {
                Android.Webkit.WebView.SetWebContentsDebuggingEnabled(true);
            }
        }


        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Android.Content.PM.Permission[] grantResults)
        {
            Logger.Trace("I've got a new permission!!!!", "OnRequestPermissionsResult");
            Xamarin.Essentials.Platform.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);

            // When fine location was part of the request, the location service is told to reset
            // its permission state.
            if (permissions != null && permissions.Contains(Android.Manifest.Permission.AccessFineLocation))
            {
                (DependencyService.Get<ILocationService>() as Core.Droid.Services.LocationService).ResetPermissions();
            }

        }


        protected void CreateNotificationChannel()
        {
            if (Android.OS.Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                // Notification channels are new in API 26 (and not a part of the
                // support library). There is no need to create a notification
                // channel on older versions of Android.
                return;
            }

            var channel = new NotificationChannel(Core.Droid.Notifications.Constants.CHANNEL_ID,
                                                  Core.Droid.Notifications.Constants.ChannelName,
                                                  NotificationImportance.Default);

            var notificationManager = (NotificationManager)GetSystemService(NotificationService);
            if (notificationManager != null)
            {
                notificationManager.CreateNotificationChannel(channel);
            }
        }

        /// <summary>
        /// Polling stops while the app is paused; OnResume starts it again.
        /// </summary>
        protected override void OnPause()
        {
            base.OnPause();
            NotificationListener.StopListening();
            formsApp.CallSleep();

        }

        protected override void OnResume()
        {
            base.OnResume();
            NotificationListener.ListenForPush();
            formsApp.CallResume();
        }
        /// <summary>
        /// Calling stop again is harmless: the event is simply set again, and ListenForPush's
        /// Running guard prevents a second loop.
        /// </summary>
        protected override void OnStop()
        {
            base.OnStop();
            NotificationListener.StopListening();
        }

        /// <summary>
        /// Lets an open popup handle Back first. The normal back action runs only through the
        /// callback.
        /// </summary>
        public override void OnBackPressed()
        {
            Rg.Plugins.Popup.Popup.SendBackPressed(() =>
            {
                base.OnBackPressed();
            });
        }
    }
}
