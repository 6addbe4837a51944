/*
 * A single query reporting whether registration for notifications has taken place.
 */
namespace GarnoVel.LoanTracker.Interfaces
{
    public interface INotificationsInterface
    {
        bool registeredForNotifications();
    }
}
