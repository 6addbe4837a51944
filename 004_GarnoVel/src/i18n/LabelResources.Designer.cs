namespace GarnoVel.i18n {
    using System.Reflection;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class LabelResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal LabelResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GarnoVel.i18n.LabelResources", typeof(LabelResources).GetTypeInfo().Assembly);
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string accountDisclaimer {
            get {
                return ResourceManager.GetString("accountDisclaimer", resourceCulture);
            }
        }
        
        internal static string accounts {
            get {
                return ResourceManager.GetString("accounts", resourceCulture);
            }
        }

        internal static string AccountStatus {
            get {
                return ResourceManager.GetString("AccountStatus", resourceCulture);
            }
        }
        
        internal static string ActiveStatus {
            get {
                return ResourceManager.GetString("ActiveStatus", resourceCulture);
            }
        }
        
        internal static string Address {
            get {
                return ResourceManager.GetString("Address", resourceCulture);
            }
        }

        internal static string BranchPrompt {
            get {
                return ResourceManager.GetString("BranchPrompt", resourceCulture);
            }
        }

        internal static string CallBranch {
            get {
                return ResourceManager.GetString("CallBranch", resourceCulture);
            }
        }

        internal static string cancel {
            get {
                return ResourceManager.GetString("cancel", resourceCulture);
            }
        }
        
        internal static string ChangeEmail {
            get {
                return ResourceManager.GetString("ChangeEmail", resourceCulture);
            }
        }

        internal static string ChangePassword {
            get {
                return ResourceManager.GetString("ChangePassword", resourceCulture);
            }
        }
        
        internal static string ChargedOffStatus {
            get {
                return ResourceManager.GetString("ChargedOffStatus", resourceCulture);
            }
        }

        internal static string CheckBackLater {
            get {
                return ResourceManager.GetString("CheckBackLater", resourceCulture);
            }
        }
        
        internal static string Closed {
            get {
                return ResourceManager.GetString("Closed", resourceCulture);
            }
        }

        internal static string ConfirmCodeEmailSent {
            get {
                return ResourceManager.GetString("ConfirmCodeEmailSent", resourceCulture);
            }
        }

        internal static string current {
            get {
                return ResourceManager.GetString("current", resourceCulture);
            }
        }

        internal static string CurrentBalance {
            get {
                return ResourceManager.GetString("CurrentBalance", resourceCulture);
            }
        }
        
        internal static string CurrentLoanBalance {
            get {
                return ResourceManager.GetString("CurrentLoanBalance", resourceCulture);
            }
        }
        
        internal static string CurrentLoanBalanceNewLined {
            get {
                return ResourceManager.GetString("CurrentLoanBalanceNewLined", resourceCulture);
            }
        }
        
        internal static string DateLoanOpened {
            get {
                return ResourceManager.GetString("DateLoanOpened", resourceCulture);
            }
        }
        
        internal static string DueNow {
            get {
                return ResourceManager.GetString("DueNow", resourceCulture);
            }
        }

        internal static string EmailAddress {
            get {
                return ResourceManager.GetString("EmailAddress", resourceCulture);
            }
        }

        internal static string EnterConfirmCode {
            get {
                return ResourceManager.GetString("EnterConfirmCode", resourceCulture);
            }
        }
        
        internal static string EnterRegistrationCode {
            get {
                return ResourceManager.GetString("EnterRegistrationCode", resourceCulture);
            }
        }

        internal static string EstimatedPayoffAmount {
            get {
                return ResourceManager.GetString("EstimatedPayoffAmount", resourceCulture);
            }
        }

        internal static string FingerPrintSignIn {
            get {
                return ResourceManager.GetString("FingerPrintSignIn", resourceCulture);
            }
        }
        
        internal static string Friday {
            get {
                return ResourceManager.GetString("Friday", resourceCulture);
            }
        }
        
        internal static string GetDirections {
            get {
                return ResourceManager.GetString("GetDirections", resourceCulture);
            }
        }
        
        internal static string HardshipStatus {
            get {
                return ResourceManager.GetString("HardshipStatus", resourceCulture);
            }
        }
        
        internal static string Hours {
            get {
                return ResourceManager.GetString("Hours", resourceCulture);
            }
        }

        internal static string Last4Prompt {
            get {
                return ResourceManager.GetString("Last4Prompt", resourceCulture);
            }
        }

        internal static string LastPaymentAmount {
            get {
                return ResourceManager.GetString("LastPaymentAmount", resourceCulture);
            }
        }

        internal static string LastPaymentDate {
            get {
                return ResourceManager.GetString("LastPaymentDate", resourceCulture);
            }
        }
        
        internal static string LoanInformation {
            get {
                return ResourceManager.GetString("LoanInformation", resourceCulture);
            }
        }

        internal static string LoanNumber {
            get {
                return ResourceManager.GetString("LoanNumber", resourceCulture);
            }
        }
        
        internal static string LoanNumberFormat {
            get {
                return ResourceManager.GetString("LoanNumberFormat", resourceCulture);
            }
        }
        
        internal static string LoanPrompt {
            get {
                return ResourceManager.GetString("LoanPrompt", resourceCulture);
            }
        }

        internal static string MenuCommunity {
            get {
                return ResourceManager.GetString("MenuCommunity", resourceCulture);
            }
        }

        internal static string MenuContactUs {
            get {
                return ResourceManager.GetString("MenuContactUs", resourceCulture);
            }
        }

        internal static string MenuEducation {
            get {
                return ResourceManager.GetString("MenuEducation", resourceCulture);
            }
        }

        internal static string MenuFindABranch {
            get {
                return ResourceManager.GetString("MenuFindABranch", resourceCulture);
            }
        }

        internal static string MenuLogOut {
            get {
                return ResourceManager.GetString("MenuLogOut", resourceCulture);
            }
        }

        internal static string MenuMessages {
            get {
                return ResourceManager.GetString("MenuMessages", resourceCulture);
            }
        }

        internal static string MenuMyAccount {
            get {
                return ResourceManager.GetString("MenuMyAccount", resourceCulture);
            }
        }

        internal static string MenuMyBranch {
            get {
                return ResourceManager.GetString("MenuMyBranch", resourceCulture);
            }
        }

        internal static string MenuNotifications {
            get {
                return ResourceManager.GetString("MenuNotifications", resourceCulture);
            }
        }

        internal static string MenuPrivacyAndTerms {
            get {
                return ResourceManager.GetString("MenuPrivacyAndTerms", resourceCulture);
            }
        }

        internal static string MenuProfile {
            get {
                return ResourceManager.GetString("MenuProfile", resourceCulture);
            }
        }

        internal static string MenuStateDisclosures {
            get {
                return ResourceManager.GetString("MenuStateDisclosures", resourceCulture);
            }
        }
        
        internal static string MenuWebsite {
            get {
                return ResourceManager.GetString("MenuWebsite", resourceCulture);
            }
        }
        
        internal static string MobilePrivacy {
            get {
                return ResourceManager.GetString("MobilePrivacy", resourceCulture);
            }
        }
        
        internal static string Monday {
            get {
                return ResourceManager.GetString("Monday", resourceCulture);
            }
        }

        internal static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }

        internal static string NextDueDate {
            get {
                return ResourceManager.GetString("NextDueDate", resourceCulture);
            }
        }
        
        internal static string NextDueDateNewLined {
            get {
                return ResourceManager.GetString("NextDueDateNewLined", resourceCulture);
            }
        }

        internal static string NextPaymentAmount {
            get {
                return ResourceManager.GetString("NextPaymentAmount", resourceCulture);
            }
        }
        
        internal static string NextPaymentAmountNewLined {
            get {
                return ResourceManager.GetString("NextPaymentAmountNewLined", resourceCulture);
            }
        }

        internal static string NoBranchInfo {
            get {
                return ResourceManager.GetString("NoBranchInfo", resourceCulture);
            }
        }

        internal static string NotAvailable {
            get {
                return ResourceManager.GetString("NotAvailable", resourceCulture);
            }
        }
        
        internal static string OriginalLoanAmount {
            get {
                return ResourceManager.GetString("OriginalLoanAmount", resourceCulture);
            }
        }
        
        internal static string Paid {
            get {
                return ResourceManager.GetString("Paid", resourceCulture);
            }
        }
        
        internal static string PaidOutStatus {
            get {
                return ResourceManager.GetString("PaidOutStatus", resourceCulture);
            }
        }

        internal static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        internal static string PastDueAmount {
            get {
                return ResourceManager.GetString("PastDueAmount", resourceCulture);
            }
        }

        internal static string pastDueDisclaimer {
            get {
                return ResourceManager.GetString("pastDueDisclaimer", resourceCulture);
            }
        }
        
        internal static string PaymentHistory {
            get {
                return ResourceManager.GetString("PaymentHistory", resourceCulture);
            }
        }
        
        internal static string PayNow {
            get {
                return ResourceManager.GetString("PayNow", resourceCulture);
            }
        }

        internal static string payoffDisclaimer {
            get {
                return ResourceManager.GetString("payoffDisclaimer", resourceCulture);
            }
        }

        internal static string Pending {
            get {
                return ResourceManager.GetString("Pending", resourceCulture);
            }
        }

        internal static string PhoneNumber {
            get {
                return ResourceManager.GetString("PhoneNumber", resourceCulture);
            }
        }

        internal static string PrivacyNotice {
            get {
                return ResourceManager.GetString("PrivacyNotice", resourceCulture);
            }
        }
        
        internal static string PrivacyPolicy {
            get {
                return ResourceManager.GetString("PrivacyPolicy", resourceCulture);
            }
        }

        internal static string RegistrationCodeEmailSent {
            get {
                return ResourceManager.GetString("RegistrationCodeEmailSent", resourceCulture);
            }
        }
        
        internal static string RegistrationCodeEmailWillSend {
            get {
                return ResourceManager.GetString("RegistrationCodeEmailWillSend", resourceCulture);
            }
        }
        
        internal static string RemainingLoanBalance {
            get {
                return ResourceManager.GetString("RemainingLoanBalance", resourceCulture);
            }
        }
        
        internal static string RemainingLoanBalanceNewLined {
            get {
                return ResourceManager.GetString("RemainingLoanBalanceNewLined", resourceCulture);
            }
        }
        
        internal static string RenewalAmount {
            get {
                return ResourceManager.GetString("RenewalAmount", resourceCulture);
            }
        }

        internal static string RenewDisclaimer {
            get {
                return ResourceManager.GetString("RenewDisclaimer", resourceCulture);
            }
        }
        
        internal static string Saturday {
            get {
                return ResourceManager.GetString("Saturday", resourceCulture);
            }
        }
        
        internal static string SearchLocation {
            get {
                return ResourceManager.GetString("SearchLocation", resourceCulture);
            }
        }
        
        internal static string GarnoVel {
            get {
                return ResourceManager.GetString("GarnoVel", resourceCulture);
            }
        }
        
        internal static string SettingUpAccount {
            get {
                return ResourceManager.GetString("SettingUpAccount", resourceCulture);
            }
        }
        
        internal static string Sunday {
            get {
                return ResourceManager.GetString("Sunday", resourceCulture);
            }
        }

        internal static string TermsAndConditions {
            get {
                return ResourceManager.GetString("TermsAndConditions", resourceCulture);
            }
        }

        internal static string TermsOfUse {
            get {
                return ResourceManager.GetString("TermsOfUse", resourceCulture);
            }
        }
        
        internal static string Thursday {
            get {
                return ResourceManager.GetString("Thursday", resourceCulture);
            }
        }
        
        internal static string Tuesday {
            get {
                return ResourceManager.GetString("Tuesday", resourceCulture);
            }
        }
        
        internal static string Wednesday {
            get {
                return ResourceManager.GetString("Wednesday", resourceCulture);
            }
        }

        internal static string WelcomeMessageFormat {
            get {
                return ResourceManager.GetString("WelcomeMessageFormat", resourceCulture);
            }
        }
        
        internal static string YourInformation {
            get {
                return ResourceManager.GetString("YourInformation", resourceCulture);
            }
        }
    }
}
