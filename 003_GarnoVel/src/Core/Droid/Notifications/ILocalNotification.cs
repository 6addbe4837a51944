/*
 * Declares how shared code asks the platform to show a local notification built from a
 * PushNotification.
 */
using Core.Services;

namespace Core.Droid.Notifications
{
    public interface ILocalNotification
    {
        void SendLocalNotification(PushNotification push);
    }
}
