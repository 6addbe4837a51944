/*
 * Carries old and new email and a confirmation code for changing the email.
 */
namespace GarnoVel.Models
{
	public class MobileChangePasswordModel 
	{
		public string OldEmail { get; set; }
		public string NewEmail { get; set; }
		public string ConfirmationCode { get; set; }
	}
}
