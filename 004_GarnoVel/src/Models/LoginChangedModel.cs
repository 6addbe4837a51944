/*
 * Three flags reporting whether the login, email or password changed.
 */
namespace GarnoVel.Models
{
    public class LoginChangedModel
    {
        public bool LoginChanged { get; set; }
        public bool EmailChanged { get; set; }
        public bool PasswordChanged { get; set; }
    }
}
