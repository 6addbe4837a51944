/*
 * Receives the token response whose access_token SecurityAPI.Login keeps after a successful
 * sign-in.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class AuthResponse
    {
        public string access_token { get; set; }

        public int expires_in { get; set; }

        public string refresh_token { get; set; }
    }
}
