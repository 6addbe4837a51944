/*
 * Three flags showing whether the login, the email or the password was changed.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class LoginChangedModel
    {
        public bool LoginChanged { get; set; }
        public bool EmailChanged { get; set; }
        public bool PasswordChanged { get; set; }
    }
}
