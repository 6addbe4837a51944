/*
 * Supplies the app's configuration as a BaseConfig subclass: Init installs one instance as
 * BaseConfig.Instance and selects PROD, and SetEnvironment fills in the service addresses, keys
 * and tokens for the chosen environment. Defaults are assigned first, then the switch overrides
 * them per environment, and then the availability address is built. Finally, an optional
 * GARNOVEL_SERVER variable redirects the three service addresses to another host while keeping
 * their paths.
 */
using System;

using Core;
using System.Xml.Serialization;
using Core.Logging;

namespace GarnoVel
{
    public class Config : BaseConfig
    {
        public static String GoogleSearchKeyword = "www.lender.example";
        public static String GarnoVelWeb = "http://www.lender.example";
        public static String GoogleSearchType = "finance";
        public static String GAKey = "YOUR_GOOGLE_ANALYTICS_ID";
        /// <summary>
        /// Read-only alias for the inherited AvailibilityCheckUrl, which SetEnvironment assigns.
        /// </summary>
        public string AvailabilityCheckUrl => AvailibilityCheckUrl;
        public string SupportPhoneNumber = "555-555-0100";
        public bool EnableWebviewDebugging;
        public string NotificationHubPath = "YOUR_NOTIFICATION_HUB_PATH";
        public string NotificationHubConnectionString = "YOUR_NOTIFICATION_HUB_CONNECTION_STRING";
        public Config()
        {
        }

        public override string BaseKey
        {
            get
            {
                return "SF_";
            }
        }

        public static void Init()
        {
            BaseConfig.Instance = new Config();
            BaseConfig.Instance.Environment = ConfigEnvironment.PROD;

        }

        protected override void SetEnvironment(ConfigEnvironment env)
        {
            AndroidProjectNbr = "YOUR_ANDROID_PROJECT_NUMBER";
            AzureServiceKey = "YOUR_AZURE_SERVICE_KEY";
            
            AzureServiceUrl = "https://push-notifications.example/";
            BaseUrl = "http://192.168.2.171:80/GarnoVel.Api";
            GoogleApiKey = "YOUR_GOOGLE_API_KEY";
			try {
                string srvSubFix = "";

                _environment = env;

                switch (env)
                {

                    case ConfigEnvironment.PROD:
                        BaseUrl = "https://mobile.lender.example/v4";
                        RepayUrl = "https://lender.payments.example";
                        RepayAppToken = "YOUR_REPAY_APP_TOKEN";
                        break;

                    // STAGING sets no RepayUrl or RepayAppToken here, so those keep whatever value
                    // they already had.
                    case ConfigEnvironment.STAGING:
                        BaseUrl = "http://192.168.2.171:80/GarnoVel.Api";
                        srvSubFix = "-staging";
                        break;

                    case ConfigEnvironment.DEV:
                        BaseUrl = "http://dev.mobile.lender.example/v4";
                        RepayUrl = "https://lender.staging.payments.example";
                        RepayAppToken = "YOUR_REPAY_DEV_APP_TOKEN";
                        srvSubFix = "-dev";
                        break;
                }
                // srvSubFix is empty for PROD, so only STAGING and DEV get a suffixed host. The
                // three brace slots are left for callers to fill.
                AvailibilityCheckUrl = "https://availability-func" + srvSubFix + ".example/api/availability/v{0}/{1}/{2}?code=YOUR_FUNCTION_CODE";
                // GARNOVEL_SERVER (e.g. http://127.0.0.1:5080) replaces scheme and host of the three
                // service addresses; their paths stay.
                var server = System.Environment.GetEnvironmentVariable("GARNOVEL_SERVER");
                if (!string.IsNullOrEmpty(server))
                {
                    BaseUrl = OnServer(server, BaseUrl);
                    RepayUrl = OnServer(server, RepayUrl);
                    AvailibilityCheckUrl = OnServer(server, AvailibilityCheckUrl);
                }
                Logger.Trace("Environment set to : " + env, "SetEnvironment");
            }
            catch (Exception ex)
            {
            }
        }

        static string OnServer(string server, string url)
        {
            var path = url?.IndexOf('/', url.IndexOf("://") + 3) ?? -1;
            return url == null ? null : server.TrimEnd('/') + (path < 0 ? "" : url.Substring(path));
        }
    }
}
