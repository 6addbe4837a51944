/*
 * Carries one message's event type, code and two text fields, all as plain strings.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class DisbursementBrowserMessage
    {
        public string EventType { get; set; }
        public string Code { get; set; }
        public string Fm { get; set; }
        public string Msg { get; set; }
    }
}
