/*
 * Picks DALSALOR service endpoints by account type and reads the service timeout from application
 * settings. Each URL getter returns the test endpoint only for AccountType.Test and the production
 * endpoint for any other value. GetServiceTimeout uses a configured number of seconds when it
 * parses and a three-minute default otherwise.
 */
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Configuration;

namespace DalsalorConnector
{
    /// <summary>
    /// DALSALOR workflow helper.
    /// </summary>
    internal sealed class WorkflowHelper
    {
        /// <summary>
        /// This three-minute value is returned when the UhsServiceTimeout setting is missing or is
        /// not an integer.
        /// </summary>
        private static readonly TimeSpan DefaultServiceTimeout = new TimeSpan(0, 3, 0);

        /// <summary>
        /// Rate, ship and void each have a production endpoint and a test endpoint, and the getters
        /// below choose between them.
        /// </summary>
        private static readonly string RateProductionUrl = "https://onlinetools.dalsalor.com/webservices/Rate";
        private static readonly string RateTestUrl = "https://wwwcie.dalsalor.com/webservices/Rate";
        private static readonly string ShipProductionUrl = "https://onlinetools.dalsalor.com/webservices/Ship";
        private static readonly string ShipTestUrl = "https://wwwcie.dalsalor.com/webservices/Ship";

        private static readonly string VoidProductionUrl = "https://onlinetools.dalsalor.com/webservices/Void";
        private static readonly string VoidTestUrl = "https://wwwcie.dalsalor.com/webservices/Void";

        private WorkflowHelper()
        {
        }

        public static string GetRateUrl(AccountType accountType)
        {
            // Any value other than Test selects the production endpoint.
            if (accountType == AccountType.Test)
            {
                return WorkflowHelper.RateTestUrl;
            }
            else
            {
                return WorkflowHelper.RateProductionUrl;
            }
        }

        public static string GetShipUrl(AccountType accountType)
        {
            if (accountType == AccountType.Test)
            {
                return WorkflowHelper.ShipTestUrl;
            }
            else
            {
                return WorkflowHelper.ShipProductionUrl;
            }
        }

        public static string GetVoidUrl(WeltaZo.Integration.DataObjects.Management.AccountType accountType)
        {
            if (accountType == AccountType.Test)
            {
                return WorkflowHelper.VoidTestUrl;
            }
            else
            {
                return WorkflowHelper.VoidProductionUrl;
            }
        }

        public static TimeSpan GetServiceTimeout()
        {
            var timeoutSetting = ConfigurationManager.AppSettings["UhsServiceTimeout"];

            int timeout;
            // The setting is read as whole seconds, so "90" gives one minute thirty seconds. A
            // missing key, or text such as "2m", falls back to the default.
            if (timeoutSetting != null && int.TryParse(timeoutSetting, out timeout))
            {
                return new TimeSpan(0, 0, timeout);
            }
            else
            {
                return DefaultServiceTimeout;
            }
        }
    }
}
