/*
 * Holds the fields UserRegistrationApi.CreateUserAccount posts when creating an account.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class CreateUserModel
    {
        public string BranchId { get; set; }
        public string Email { get; set; }
        public string Password { get; set; }
        public string PhoneNumber { get; set; }
    }
}
