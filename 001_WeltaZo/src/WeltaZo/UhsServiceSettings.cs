/*
 * Supplies the UHS rate, ship and void service addresses and the call timeout. A static
 * constructor fills the fixed production and test addresses once. Each Get...Url method returns
 * the test address only for AccountType.Test and the production address for every other account
 * type. The timeout is read from app settings on every call and falls back to a three-minute
 * default.
 */
using System;
using System.Configuration;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo
{
    /// <summary>
    /// UHS service addresses and timeout
    /// </summary>
    internal sealed class UhsServiceSettings
    {
        /// <summary>
        /// Three minutes, used whenever UhsServiceTimeout is absent or not an integer.
        /// </summary>
        private static TimeSpan defaultTimeout;
        private static readonly string rateProductionUrl;
        private static readonly string rateTestUrl;
        private static readonly string shipProductionUrl;
        private static readonly string shipTestUrl;
        private static readonly string voidProductionUrl;
        private static readonly string voidTestUrl;

        static UhsServiceSettings()
        {
            defaultTimeout = new TimeSpan(0, 3, 0);
            rateProductionUrl = "https://onlinetools.dalsalor.com/webservices/Rate";
            rateTestUrl = "https://wwwcie.dalsalor.com/webservices/Rate";
            shipProductionUrl = "https://onlinetools.dalsalor.com/webservices/Ship";
            shipTestUrl = "https://wwwcie.dalsalor.com/webservices/Ship";
            voidProductionUrl = "https://onlinetools.dalsalor.com/webservices/Void";
            voidTestUrl = "https://wwwcie.dalsalor.com/webservices/Void";
        }

        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private UhsServiceSettings()
        {
        }

        public static string GetRateServiceUrl(AccountType accountType)
        {
            if (accountType == AccountType.Test)
            {
                return rateTestUrl;
            }
            return rateProductionUrl;
        }

        public static string GetShipServiceUrl(AccountType accountType)
        {
            if (accountType == AccountType.Test)
            {
                return shipTestUrl;
            }
            return shipProductionUrl;
        }

        public static string GetVoidServiceUrl(AccountType accountType)
        {
            if (accountType == AccountType.Test)
            {
                return voidTestUrl;
            }
            return voidProductionUrl;
        }

        /// <summary>
        /// Service timeout in seconds from the app settings, or the default
        /// </summary>
        public static TimeSpan GetServiceTimeout()
        {
            string appSettingValue = ConfigurationManager.AppSettings["UhsServiceTimeout"];
            int seconds;
            // The setting is in seconds: "90" gives 00:01:30, while "1.5" or "abc" fails
            // int.TryParse and yields the default.
            if (appSettingValue != null && int.TryParse(appSettingValue, out seconds))
            {
                return new TimeSpan(0, 0, seconds);
            }
            return defaultTimeout;
        }
    }
}
