/*
 * Describes which app features are turned on and how they are configured, as read by
 * SecurityAPI.GetAppFeatures. Each feature is a FeatureBase subclass with its own settings, and
 * AppFeaturesResponse gathers one of each next to the shared AppProperties. Document upload nests
 * two more features: the registered documents menu and the anonymous loan application view.
 */
using System.Collections.Generic;

namespace GarnoVel.LoanTracker.Models
{
    /// <summary>
    /// When the features request fails or returns no data, GetAppFeatures returns a new, empty
    /// instance. Every feature property is then null, so callers must check for null before reading
    /// a feature's settings.
    /// </summary>
    public class AppFeaturesResponse
    {
        public LoginWithoutLoanFeature LoginWithoutLoanFeature { get; set; }

        public DocumentUpload DocumentUploadFeature { get; set; }

        public ELoans ELoansFeature { get; set; }

        public AppProperties AppProperties { get; set; }

        public Taxes TaxesFeature { get; set; }
    }

    public class LoginWithoutLoanFeature : FeatureBase
    {
        public string OnlineLoanApplicationUrl { get; set; }

        public string LandingPageImageUrl { get; set; }
    }

    public class DocumentUpload : FeatureBase
    {
        public int FileSizeLimitInKb { get; set; }

        public IEnumerable<string> AndroidAcceptableList { get; set; }

        public IEnumerable<string> IosAcceptableList { get; set; }

        public string FileTypesSupported { get; set; }

        public bool ImageCompressionEnabled { get; set; }

        public int ImageBaseCompressionStartPercent { get; set; }

        public RegisteredDocumentsMenu RegisteredDocumentsMenuFeature { get; set; }

        public AnonymousLoanApplicationView AnonymousLoanApplicationViewFeature { get; set; }
    }

    /// <summary>
    /// This subclass declares no members of its own. It carries only what FeatureBase declares, so
    /// it is a separate type just to give this feature its own slot in DocumentUpload.
    /// </summary>
    public class RegisteredDocumentsMenu : FeatureBase
    {
    }

    public class AnonymousLoanApplicationView : FeatureBase
    {
    }

    public class ELoans : FeatureBase
    {
        public IEnumerable<string> ActiveStatuses { get; set; }

        public IEnumerable<string> SignedStatuses { get; set; }

        public int PollingTimeout { get; set; }

        public IEnumerable<string> DocuSignViewIdsToHide { get; set; }

        public IEnumerable<string> DocuSignSigningIdsToHide { get; set; }

        public int AttemptNoOfSecondsToHide { get; set; }
    }

    public class Taxes : FeatureBase
    {
        public string MarketingTaxesUrl { get; set; }
    }

    /// <summary>
    /// Unlike the feature classes, AppProperties does not derive from FeatureBase.
    /// </summary>
    public class AppProperties
    {
        public string CareerPageUrl { get; set; }
    }
}
