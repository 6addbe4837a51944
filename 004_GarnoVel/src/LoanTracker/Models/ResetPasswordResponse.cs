/*
 * Reply to a password reset that carries only whether it succeeded.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class ResetPasswordResponse
    {
        public bool Success { get; set; }
    }
}
