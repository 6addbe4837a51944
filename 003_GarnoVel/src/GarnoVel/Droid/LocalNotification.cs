/*
 * Supplies the app's parts of a local notification. Tapping it opens MainActivity, the small icon
 * is the ic_notification drawable, and the application context is used for both the intent and
 * posting.
 */
using Core.Droid.Notifications;
using GarnoVel.LoanTracker.Droid;
using static Android.Provider.Telephony;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Sys = System;
using Core.Services;

namespace GarnoVel.Droid
{
    public class LocalNotification : LocalNotificationBase
    {
        protected override Intent GetOpeningActionIntent()
        {
            return new Intent(GetContext(), typeof(MainActivity));
        }

        protected override int GetIconResource()
        {
            return Resource.Drawable.ic_notification;
        }

        protected override Context GetContext()
        {
            return Application.Context;
        }
    }
}
