using System.Configuration;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carriers.Sds.Auth
{
    /// <summary>
    /// The partner API's client credentials and addresses of an account mode, from the
    /// application settings (ShiptClientId, ShiptClientSecret, ShiptApiUrl; the
    /// Test mode reads them with the prefix ShiptTest).
    /// </summary>
    internal class ShiptSettings
    {
        private readonly string prefix;

        public ShiptSettings(AccountType mode)
        {
            this.prefix = mode == AccountType.Test ? "ShiptTest" : "Shipt";
        }

        public string ClientId
        {
            get { return ConfigurationManager.AppSettings[this.prefix + "ClientId"]; }
        }

        public string ClientSecret
        {
            get { return ConfigurationManager.AppSettings[this.prefix + "ClientSecret"]; }
        }

        /// <summary>
        /// The API address; by default the mode's audience.
        /// </summary>
        public string ApiUrl
        {
            get { return ConfigurationManager.AppSettings[this.prefix + "ApiUrl"]; }
        }

        /// <summary>
        /// ShiptRequestTimeout in milliseconds; 30 seconds when not set.
        /// </summary>
        public static int TimeoutMilliseconds
        {
            get
            {
                int timeout;
                return int.TryParse(ConfigurationManager.AppSettings["ShiptRequestTimeout"], out timeout) && timeout > 0 ? timeout : 30000;
            }
        }
    }

    /// <summary>
    /// The login endpoint's answer could not be read as a token.
    /// </summary>
    internal class ShiptAuthException : System.Exception
    {
        public ShiptAuthException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
