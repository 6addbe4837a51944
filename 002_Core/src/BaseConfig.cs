/*
 * Defines app-wide settings behind one static Instance that only a subclass can assign: service
 * URLs and keys, storage key names built from the subclass's BaseKey, an environment whose setter
 * is handed to the subclass, a URL whitelist and password rules.
 */
using System;
using System.Collections.Generic;

namespace Core
{
    public abstract class BaseConfig
    {
        private const string EnvironmentKey = "CR_ConfigEnvironment";
        private const string ServiceIdKey = "CR_ConfigService";

        /// <summary>
        /// The setter is protected, so only a subclass can assign it, and it stays null until one
        /// does.
        /// </summary>
        public static BaseConfig Instance { get; protected set; }

        #region Config Values
        public string AzureServiceUrl { get; protected set; }
        public string AzureServiceKey { get; protected set; }
        public string AndroidProjectNbr { get; protected set; }
        /// <summary>
        /// Each key appends a fixed suffix to BaseKey, so subclasses with different BaseKey values
        /// get different key names.
        /// </summary>
        public string UserCredsKey { get { return BaseKey + "USER_cReDenTIAls"; } }
        public string UserProfileKey { get { return BaseKey + "USER_ProfileKey"; } }
        public string ServiceId { get { return BaseKey + "USER_ServiceId"; } }
        public static string GoogleApiKey { get; set; }
        public string BaseUrl { get; set; }
        public string StorageUrl { get; set; }
        public string BaseUrlBase { get { return BaseUrl.Substring(0, BaseUrl.LastIndexOf('/')); } }
        public string RepayUrl { get; set; }
        public string RepayAppToken { get; set; }
        public string LoginHelpUrl { get; set; }

        /// <summary>
        /// The setter only calls SetEnvironment, while the getter reads _environment, so the getter
        /// shows the new value only once the subclass stores it there.
        /// </summary>
        public ConfigEnvironment Environment { get { return _environment; } set { SetEnvironment(value); } }
        public static string AppDataDirectory { get; set; }
        public static Services.IFileManager FileManager { get; set; }
        protected ConfigEnvironment _environment;

        public string AvailibilityCheckUrl { get; set; }

        #endregion
        public abstract string BaseKey { get; }
        protected abstract void SetEnvironment(ConfigEnvironment env);

        #region Hostname Whitelist
        /// <summary>
        /// Readonly fixes the list reference, not its contents.
        /// </summary>
        public static readonly List<string> WhiteListedUrls = new List<string>
        {
            "https://www.lender.example",
            "https://dev-portal.lender.example",
            "https://qa-portal.lender.example",
            "https://portal.lender.example",
        };
        #endregion

        protected BaseConfig() { }

        public class PasswordCheck
        {
            public const string UpperCaseRgx = @"[A-Z]";
            public const string LowerCaseRgx = @"[a-z]";
            public const string NumberRgx = @"[0-9]";
            public const string SpecialCharsRgx = @"[!*@#$%^&+=]";
            public const int MinLength = 8;
        }
    }
}
