/*
 * One payment record: the loan number, date, amount and a status given as text.
 */
using System;

namespace GarnoVel.LoanTracker.Models
{
    public class PaymentHistoryModel
    {
        public string LoanNumber { get; set; }
        public DateTime Date { get; set; }
        public decimal Amount { get; set; }
        public string Status { get; set; }
    }
}
