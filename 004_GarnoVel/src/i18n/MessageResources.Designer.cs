namespace GarnoVel.i18n {
    using System.Reflection;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class MessageResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal MessageResources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GarnoVel.i18n.MessageResources", typeof(MessageResources).GetTypeInfo().Assembly);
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
        
        internal static string AccountUnavailable {
            get {
                return ResourceManager.GetString("AccountUnavailable", resourceCulture);
            }
        }
        
        internal static string AccountHelp1 {
            get {
                return ResourceManager.GetString("AccountHelp1", resourceCulture);
            }
        }

        internal static string AccountHelp3 {
            get {
                return ResourceManager.GetString("AccountHelp3", resourceCulture);
            }
        }

        internal static string BranchHelp1 {
            get {
                return ResourceManager.GetString("BranchHelp1", resourceCulture);
            }
        }

        internal static string BranchHelp3 {
            get {
                return ResourceManager.GetString("BranchHelp3", resourceCulture);
            }
        }

        internal static string BiometricNotRecognized {
            get {
                return ResourceManager.GetString("BiometricNotRecognized", resourceCulture);
            }
        }
        
        internal static string BiometricStatusMessage {
            get {
                return ResourceManager.GetString("BiometricStatusMessage", resourceCulture);
            }
        }

        internal static string CancelYourChanges {
            get {
                return ResourceManager.GetString("CancelYourChanges", resourceCulture);
            }
        }
        
        internal static string ChangeEmail {
            get {
                return ResourceManager.GetString("ChangeEmail", resourceCulture);
            }
        }

        internal static string ChangeEmailPrompt {
            get {
                return ResourceManager.GetString("ChangeEmailPrompt", resourceCulture);
            }
        }

        internal static string ComplaintBody {
            get {
                return ResourceManager.GetString("ComplaintBody", resourceCulture);
            }
        }

        internal static string ComplaintSubject {
            get {
                return ResourceManager.GetString("ComplaintSubject", resourceCulture);
            }
        }
        
        internal static string CreateNewAccountInstructions {
            get {
                return ResourceManager.GetString("CreateNewAccountInstructions", resourceCulture);
            }
        }
        
        internal static string CurrentEmailPrompt {
            get {
                return ResourceManager.GetString("CurrentEmailPrompt", resourceCulture);
            }
        }
        
        internal static string EducationHowToGetYourCreditReport {
            get {
                return ResourceManager.GetString("EducationHowToGetYourCreditReport", resourceCulture);
            }
        }
        
        internal static string EducationMoneySKILL {
            get {
                return ResourceManager.GetString("EducationMoneySKILL", resourceCulture);
            }
        }

        internal static string EmailChanged {
            get {
                return ResourceManager.GetString("EmailChanged", resourceCulture);
            }
        }

        internal static string EnterYourPhoneNumber {
            get {
                return ResourceManager.GetString("EnterYourPhoneNumber", resourceCulture);
            }
        }

        internal static string ForAllOtherQuestions {
            get {
                return ResourceManager.GetString("ForAllOtherQuestions", resourceCulture);
            }
        }

        internal static string ForCreditReportDisputes {
            get {
                return ResourceManager.GetString("ForCreditReportDisputes", resourceCulture);
            }
        }
        
        internal static string ForQuestionsAboutYourExistingLoan {
            get {
                return ResourceManager.GetString("ForQuestionsAboutYourExistingLoan", resourceCulture);
            }
        }
        
        internal static string LoadingBranchInfo {
            get {
                return ResourceManager.GetString("LoadingBranchInfo", resourceCulture);
            }
        }
        
        internal static string LoadingInformation {
            get {
                return ResourceManager.GetString("LoadingInformation", resourceCulture);
            }
        }

        internal static string LoggingIn {
            get {
                return ResourceManager.GetString("LoggingIn", resourceCulture);
            }
        }

        internal static string NoMessages {
            get {
                return ResourceManager.GetString("NoMessages", resourceCulture);
            }
        }
        
        internal static string NoNotifications {
            get {
                return ResourceManager.GetString("NoNotifications", resourceCulture);
            }
        }

        internal static string PasswordChanged {
            get {
                return ResourceManager.GetString("PasswordChanged", resourceCulture);
            }
        }

        internal static string PayNow {
            get {
                return ResourceManager.GetString("PayNow", resourceCulture);
            }
        }

        internal static string PayNowNotAvailable {
            get {
                return ResourceManager.GetString("PayNowNotAvailable", resourceCulture);
            }
        }

        internal static string PleaseContactTheLocalBranch {
            get {
                return ResourceManager.GetString("PleaseContactTheLocalBranch", resourceCulture);
            }
        }

        internal static string PleaseProvideNewPassword {
            get {
                return ResourceManager.GetString("PleaseProvideNewPassword", resourceCulture);
            }
        }

        internal static string PleaseWait {
            get {
                return ResourceManager.GetString("PleaseWait", resourceCulture);
            }
        }

        internal static string Registering {
            get {
                return ResourceManager.GetString("Registering", resourceCulture);
            }
        }

        internal static string SubmittingInfo {
            get {
                return ResourceManager.GetString("SubmittingInfo", resourceCulture);
            }
        }
    }
}
