/*
 * Holds one user message: text, base64 image, display window and rules, read state, and the owning
 * user, branch and account.
 */
using System;

namespace GarnoVel.Models
{
	public class MessageModel
	{
		public long MessageId {get;set;}
		/// <summary>
		/// MessageUserId is the id sent to the mark-read and display-count calls, while MessageId
		/// is used to find the message in App.Instance.Messages.
		/// </summary>
		public long MessageUserId {get;set;}
		public string Title { get; set; }
		public string Description { get; set; }
		public string Image { get; set; }
		public string ImageType { get; set; }
		public int TypeId { get; set; }
		public DateTime StartDate { get; set; }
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
		/// <summary>
		/// With value 2, a detail tap lowers DisplayCount by one, stopping once it would drop below
		/// zero.
		/// </summary>
		public int DisplayTypeId { get; set; }
		public int? DisplayCount { get; set; }
		public bool IsUsed { get; set; }
		public DateTime? UsedDate { get; set; }
        public bool IsRenewal { get; set; }		
	}
}
