/*
 * Request body that names, by its int Id, the notification to mark as read.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class MarkNotificationReadRequest
    {
        public int Id { get; set; }
    }
}
