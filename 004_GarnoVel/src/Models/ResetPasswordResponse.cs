/*
 * Reply to a password reset request, holding only whether it succeeded.
 */
namespace GarnoVel.Models
{
	public class ResetPasswordResponse
    {
        public bool Success { get; set; }
	}
}
