namespace Tp
{
    using System;
    using System.Data.OleDb;
    using System.Linq;
    using System.Threading;

    using WeltaZo.Integration.Resources.Logging;

    /// <summary>
    /// Settings used to connect to the DALSALOR API.
    /// </summary>
    internal class DalsalorConnectionSettings
    {
        #region Private Members

        private string clientId;
        private string clientSecret;
        private int timeout;
        private int threshold;
        private string version;
        private string hostname;
        private readonly string productionHostname = "https://onlinetools.dalsalor.com";

        private readonly string cieHostname = "https://wwwcie.dalsalor.com";

        #endregion Private Members

        #region Constructors

        /// <summary>
        /// Initializes an empty instance of the <see cref="DalsalorConnectionSettings"/> class.
        /// </summary>
        public DalsalorConnectionSettings() : this(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, string.Empty) { }

        /// <summary>
        /// Missing or non-numeric timeout and threshold leave the fields at 0. A null version
        /// becomes "v1", but an empty string is kept, so the parameterless constructor yields an
        /// empty Version.
        /// </summary>
        public DalsalorConnectionSettings(string clientId, string clientSecret, string env, string timeout, string version, string threshold)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;

            if (Int32.TryParse(timeout, out var timeoutInt))
            {
                Timeout = timeoutInt;
            }

            // Only null falls back to "v1"; FromConnectionString passes an empty string for a
            // missing "v" key, so such settings carry an empty version.
            Version = version ?? "v1";

            if (Int32.TryParse(threshold, out var thresholdInt))
            {
                Threshold = thresholdInt;
            }

            // Production is the default; only "TEST" or "CIE" in any casing select the CIE host.
            // Null, empty or any other value goes to production.
            Hostname = UseProductionEnvironment(env) ? productionHostname : cieHostname;
        }

        private bool UseProductionEnvironment(string env)
        {
            // ToUpper uses the current culture, so the comparison below can differ under cultures
            // with special casing rules.
            var formattedEnv = (env ?? string.Empty).ToUpper();

            if (formattedEnv == "TEST" || formattedEnv == "CIE")
            {
                return false;
            }

            return true;
        }

        #endregion Constructors

        #region Public Properties

        /// <summary>
        /// Determines if the setup settings are valid to perform a query.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Only the credentials are checked; a zero timeout or empty version still counts
                // as valid.
                return !string.IsNullOrEmpty(ClientId)
                       && !string.IsNullOrEmpty(ClientSecret);
            }
        }

        /// <summary>
        /// Static method to create an instance of <see cref="DalsalorConnectionSettings"/> from a connection string.
        /// </summary>
        /// <param name="connectionString">Connection string containing the API settings</param>
        /// <returns>[<see cref="DalsalorConnectionSettings"/> object]</returns>
        public static DalsalorConnectionSettings FromConnectionString(string connectionString)
        {
            // The OLE DB builder is used only as a key=value parser, e.g.
            // "ClientId=a;ClientSecret=b;env=CIE;to=30;v=v1;th=5". Keys are matched without regard
            // to case.
            OleDbConnectionStringBuilder builder = new OleDbConnectionStringBuilder(connectionString);
            string clientId = getProperty(builder, "ClientId");
            string clientSecret = getProperty(builder, "ClientSecret");
            string env = getProperty(builder, "env");
            string timeout = getProperty(builder, "to");
            string version = getProperty(builder, "v");
            string threshold = getProperty(builder, "th");

            return new DalsalorConnectionSettings(clientId, clientSecret, env, timeout, version, threshold);
        }

        /// <summary>
        /// A missing key returns an empty string rather than null, so callers never see null from
        /// here.
        /// </summary>
        private static string getProperty(OleDbConnectionStringBuilder b, string property)
        {
            object returnVal;
            if (b.TryGetValue(property, out returnVal))
                return returnVal.ToString();
            return string.Empty;
        }

        /// <summary>
        /// ClientId for DALSALOR API authentication.
        /// </summary>
        public string ClientId
        {
            get { return clientId; }
            private set { clientId = value; }
        }

        /// <summary>
        /// ClientSecret for DALSALOR API authentication.
        /// </summary>
        public string ClientSecret
        {
            get { return clientSecret; }
            private set { clientSecret = value; }
        }

        /// <summary>
        /// Time to wait for any API calls to complete.
        /// </summary>
        public int Timeout
        {
            get { return timeout; }
            private set { timeout = value; }
        }

        /// <summary>
        /// Threshold value.
        /// </summary>
        public int Threshold
        {
            get { return threshold; }
            private set { threshold = value; }
        }

        /// <summary>
        /// DALSALOR API version.
        /// </summary>
        public string Version
        {
            get { return version; }
            private set { version = value; }
        }

        /// <summary>
        /// Base URL for the API.
        /// Example: wwwcie.dalsalor.com
        /// </summary>
        public string Hostname
        {
            get { return hostname; }
            private set { hostname = value; }
        }

        #endregion Public Properties
    }
}
