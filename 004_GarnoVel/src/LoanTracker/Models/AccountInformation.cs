/*
 * Holds an account's phone number, password and email as plain settable strings.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class AccountInformation
    {
        public string PhoneNumber { get; set; }
        public string Password { get; set; }
        public string Email { get; set; }
    }
}
