/*
 * Request bodies for changing an email from an old value to a new one, and for resetting a
 * password with the old password and the new one entered twice.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class MobileChangeEmailModel
    {
        public string OldEmail { get; set; }
        public string NewEmail { get; set; }
    }

    public class MobileResetPasswordModel
    {
        public string Email { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string VerifyNewPassword { get; set; }
    }
}
