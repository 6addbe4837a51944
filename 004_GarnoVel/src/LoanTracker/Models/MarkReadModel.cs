/*
 * Result of marking an item as read: the item's Id, a success flag and an error code string.
 */
using Core;
using Plugin.Media.Abstractions;

namespace GarnoVel.LoanTracker.Models
{
    public class MarkReadModel
    {
        public int Id { get; set; }
        public bool Success { get; set; }
        public string ErrorCode { get; set; }
    }
}
