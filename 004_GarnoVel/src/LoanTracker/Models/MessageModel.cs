/*
 * Holds one message's title, text and image, its timing and priority, its read and display flags,
 * the owning user, branch and account, and whether and when it was used.
 */
using Core;
using System;

namespace GarnoVel.LoanTracker.Models
{
    public class MessageModel
    {
        public long MessageId { get; set; }
        public long MessageUserId { get; set; } 
        public string Title { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
        public string ImageType { get; set; }
        public int TypeId { get; set; }
        public DateTime StartDate { get; set; }
        /// <summary>
        /// EndDate, DisplayCount and UsedDate are nullable, unlike StartDate, so a message can lack
        /// an end date, a display count or a used date.
        /// </summary>
        public DateTime? EndDate { get; set; }
        public int Priority { get; set; }
        public bool HasRead { get; set; }
        public bool HasTags { get; set; }
        public bool HasDetail { get; set; }
        public bool DisplayAfterPayment { get; set; }
        public bool DisplayAfterLogin { get; set; }
        public bool DisplayinBanner { get; set; }
        public long UserId { get; set; }
        public string BranchId { get; set; }
        public long AccountId { get; set; }
        public int DisplayTypeId { get; set; }
        public int? DisplayCount { get; set; }
        public bool IsUsed { get; set; }
        public DateTime? UsedDate { get; set; }
        public bool IsRenewal { get; set; }
    }

}
