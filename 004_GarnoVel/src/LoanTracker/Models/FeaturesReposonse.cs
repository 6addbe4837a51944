
/*
 * Carries feature settings as nested feature objects, a card-display flag and a three-option
 * PayNow mode.
 */
namespace GarnoVel.LoanTracker.Models
{
    public class FeaturesResponse
    {
        public EmailConfirmation EmailConfirmationFeature { get; set; }
        public LoginCredentialTransition LoginCredentialTransitionFeature { get; set; }
        public RepayCardFeature RepayCardFeature { get; set; }
        public AlreBexCardFeature AlreBexCardFeature { get; set; }
        public HpgFeature HpgFeature { get; set; }
        public bool ShowMyCards { get; set; }
        public PayNow PayNow { get; set; }
    }

    public enum PayNow
    {
        /// <summary>
        /// Numbering starts at 1, so an unset PayNow value is 0, which matches no named member.
        /// </summary>
        Default = 1,
        Hpg = 2,
        CallToPay = 3
    }
}
