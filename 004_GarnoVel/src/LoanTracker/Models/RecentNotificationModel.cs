/*
 * One notification entry with its id, subject, message text, date and a read flag.
 */
using System;

namespace GarnoVel.LoanTracker.Models
{
    public class RecentNotificationModel
    {
        public int Id { get; set; }
        public string Subject { get; set; }
        public string Message { get; set; }
        public DateTime Date { get; set; }
        public bool Read { get; set; }
    }
}
