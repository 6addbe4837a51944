/*
 * Describes which app features a user's loans allow. Most feature types derive from FeatureBase
 * and share its IsAvailable flag, and some add their own settings. HpgFeature does not derive from
 * it; it carries its own availability flag alongside URLs, post data and user ids.
 * SettingsMenuFeature nests a TextAlerts feature, whose availability is a second flag under the
 * menu's own.
 */
using GarnoVel.LoanTracker.Enums;
using GarnoVel.LoanTracker.i18n;

namespace GarnoVel.LoanTracker.Models
{
    public class UserLoanFeaturesResponse
    {
        public EmailConfirmation EmailConfirmationFeature { get; set; }
        public LoginCredentialTransition LoginCredentialTransitionFeature { get; set; }
        public RepayCardFeature RepayCardFeature { get; set; }
        public AlreBexCardFeature AlreBexCardFeature { get; set; }
        public HpgFeature HpgFeature { get; set; }
        public SettingsMenuFeature SettingsMenuFeature { get; set; }
        /// <summary>
        /// ShowMyCards is a bare flag rather than a FeatureBase object.
        /// </summary>
        public bool ShowMyCards { get; set; }
        public Enums.PayNow PayNow { get; set; }
        public TermsOfUse TermsOfUse { get; set; }
    }

    public class FeatureBase
    {
        public bool IsAvailable { get; set; }
    }

    public class EmailConfirmation : FeatureBase
    {
        public string EmailTokenExpiryText { get; set; }
    }

    public class LoginCredentialTransition : FeatureBase
    {
    }

    public class RepayCardFeature : FeatureBase
    {
    }

    public class AlreBexCardFeature : FeatureBase
    {
        public bool ShowStCardPopup { get; set; }
        public bool UserHasStCard { get; set; }
    }

    /// <summary>
    /// Not a FeatureBase, so its availability is read from HpgFeatureAvailable rather than
    /// IsAvailable.
    /// </summary>
    public class HpgFeature
    {
        public string DisbursementUrl { get; set; }
        public bool HpgFeatureAvailable { get; set; }
        public string SavedCardUrl { get; set; }
        public string CheckoutCardUrl { get; set; }
        public string SavedCardPostData { get; set; }
        public string GlobalUserId { get; set; }
        public string RepayCustomerId { get; set; }
        public string ServiceUserId { get; set; }
        public string PaymentSource { get; set; }
    }

    public class SettingsMenuFeature : FeatureBase
    {
        public TextAlerts TextAlerts { get; set; }
    }

    public class TextAlerts : FeatureBase
    {
    }

    public class TermsOfUse : FeatureBase
    {
    }
}
