using System;
using System.Collections.Specialized;
using System.Configuration;
using System.Text;
using WeltaZo.Integration.DataObjects.Management;

namespace dnI
{
    /// <summary>
    /// Settings of the DHL eCommerce API: the client credentials of an account mode (appSettings
    /// DhlEcsToken: Base64 text of a query string with TestClientId, TestClientSecret, ProdClientId
    /// and ProdClientSecret, as UspsToken is for the postal API), the request timeout
    /// (DhlEcsRequestTimeout, milliseconds) and the slow-call log threshold
    /// (DhlEcsTimeTakenLogThreshold, milliseconds; zero or unset turns it off).
    /// </summary>
    internal class bbk
    {
        public bbk(AccountType mode)
        {
            string encodedConfig = ConfigurationManager.AppSettings["DhlEcsToken"];
            if (string.IsNullOrEmpty(encodedConfig)) return;
            NameValueCollection creds = System.Web.HttpUtility.ParseQueryString(Encoding.UTF8.GetString(Convert.FromBase64String(encodedConfig)));
            string prefix = mode == AccountType.Test ? "Test" : "Prod";
            aDQ = creds[prefix + "ClientId"] ?? string.Empty;
            XL = creds[prefix + "ClientSecret"] ?? string.Empty;
        }

        /// <summary>The client id of the account mode.</summary>
        public string aDQ { get; private set; } = string.Empty;

        /// <summary>The client secret of the account mode.</summary>
        public string XL { get; private set; } = string.Empty;

        /// <summary>The request timeout: 90000 ms unless set above zero.</summary>
        public static int UF
        {
            get
            {
                int value;
                string setting = ConfigurationManager.AppSettings["DhlEcsRequestTimeout"];
                return !string.IsNullOrEmpty(setting) && int.TryParse(setting, out value) && value > 0 ? value : 90000;
            }
        }

        /// <summary>The slow-call threshold: zero (off) unless set.</summary>
        public static int bbz
        {
            get
            {
                int value;
                string setting = ConfigurationManager.AppSettings["DhlEcsTimeTakenLogThreshold"];
                return !string.IsNullOrEmpty(setting) && int.TryParse(setting, out value) ? value : 0;
            }
        }
    }
}
