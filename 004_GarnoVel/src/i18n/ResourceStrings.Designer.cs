namespace GarnoVel.i18n {
    using System.Reflection;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class ResourceStrings {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourceStrings() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("GarnoVel.i18n.ResourceStrings", typeof(ResourceStrings).GetTypeInfo().Assembly);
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
        
        internal static string invalidLogin {
            get {
                return ResourceManager.GetString("invalidLogin", resourceCulture);
            }
        }
        
        internal static string missingemailandphone {
            get {
                return ResourceManager.GetString("missingemailandphone", resourceCulture);
            }
        }

        internal static string failedResetPassword {
            get {
                return ResourceManager.GetString("failedResetPassword", resourceCulture);
            }
        }
        
        internal static string invalidAccountData {
            get {
                return ResourceManager.GetString("invalidAccountData", resourceCulture);
            }
        }
        
        internal static string failedCreateAccount {
            get {
                return ResourceManager.GetString("failedCreateAccount", resourceCulture);
            }
        }

        internal static string failedNewAccountLogin {
            get {
                return ResourceManager.GetString("failedNewAccountLogin", resourceCulture);
            }
        }

        internal static string failedSaveSettings {
            get {
                return ResourceManager.GetString("failedSaveSettings", resourceCulture);
            }
        }

        internal static string verifyCall {
            get {
                return ResourceManager.GetString("verifyCall", resourceCulture);
            }
        }

        internal static string cannotCall {
            get {
                return ResourceManager.GetString("cannotCall", resourceCulture);
            }
        }

        internal static string success {
            get {
                return ResourceManager.GetString("success", resourceCulture);
            }
        }

        internal static string passwordresetMail {
            get {
                return ResourceManager.GetString("passwordresetMail", resourceCulture);
            }
        }
    }
}
