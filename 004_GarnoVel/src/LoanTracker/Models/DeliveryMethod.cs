/*
 * Channels a notification can be sent by: SMS, email, or push.
 */
namespace GarnoVel.LoanTracker.Models
{
    public enum DeliveryMethod
    {
        Sms = 1,
        Email = 2,
        MobilePushNotification = 3
    }
}
