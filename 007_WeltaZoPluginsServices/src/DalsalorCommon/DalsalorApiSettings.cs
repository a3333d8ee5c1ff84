/*
 * Holds the connection settings for the remote API, plus the exception type thrown when sign-in
 * fails. Settings come from the connection string named DEFAULT_CON_NAME, parsed into key=value
 * pairs by OleDbConnectionStringBuilder; missing keys become empty strings and then defaults. The
 * constructor picks the endpoint from the environment value and parses timeout and threshold as
 * integers, leaving 0 when they don't parse. Properties are set only in the constructor.
 */
using System;
using System.Configuration;
using System.Data.OleDb;

namespace WeltaZo.Plugins.Services.DalsalorCommon
{
    [Serializable]
    public class DalsalorApiException : Exception
    {
        public DalsalorApiException() { }
        public DalsalorApiException(string message) : base(message) { }
        public DalsalorApiException(string message, Exception innerException) : base(message, innerException) { }
        protected DalsalorApiException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }

    public class DalsalorApiSettings
    {
        /// <summary>
        /// Empty values mean no credentials (HasValues is false) and RequestTimeout 0. They also
        /// select the production endpoint, because an empty environment is neither TEST nor CIE.
        /// </summary>
        public DalsalorApiSettings() : this(string.Empty, string.Empty, "0", "0", string.Empty, string.Empty, string.Empty, string.Empty,string.Empty,false) { }
        public DalsalorApiSettings(string clientId, string clientSecret, string mode, string standardize, string shipperNumber, string env, string timeout, string version, string threshold,bool log)
        {
            ClientId = clientId;
            ClientSecret = clientSecret;
            Mode = mode;
            Standardize = standardize;
            // An empty or non-integer timeout leaves RequestTimeout at 0.
            if (int.TryParse(timeout, out var to))
            {
                RequestTimeout = to;
            }
            ShipperNumber = shipperNumber;
            // Only a null version becomes "v1". Settings read from a connection string pass an
            // empty string when "v" is absent, and that empty string is kept.
            Version = version ?? "v1";
            if (int.TryParse(threshold, out var t))
            {
                TimeTakenLogThreshold = t;
            }
            Endpoint = this.IsProduction(env) ? ProdEndpoint : TestEndpoint;
            this.Log = log;
        }

        /// <summary>
        /// Case-insensitive: env "Cie" selects the test endpoint, while "prod", "" or null select
        /// production.
        /// </summary>
        private bool IsProduction(string env)
        {
            string e = (env ?? string.Empty).ToUpper();
            switch (e)
            {
                case "TEST":
                case "CIE":
                    return false;
                default:
                    return true;
            }
        }

        private readonly string ProdEndpoint = "https://onlinetools.dalsalor.com";
        private readonly string TestEndpoint = "https://wwwcie.dalsalor.com";

        /// <summary>
        /// True only when both the client id and the secret are non-empty.
        /// </summary>
        public bool HasValues { get { return !string.IsNullOrEmpty(ClientId) && !string.IsNullOrEmpty(ClientSecret); } }
        /// <summary>
        /// The default connection string name where plugin will look for values.
        /// </summary>
        public static string DEFAULT_CON_NAME = "Dalsalor.Api.Xav"; // since the same password is used for both Addr and Track, this was considered easier to manage
        /// <summary>
        /// Returns default settings when the named connection string is absent or empty, so callers
        /// always get an object.
        /// </summary>
        public static DalsalorApiSettings FromConnectionString()
        {
            var setting = ConfigurationManager.ConnectionStrings[DEFAULT_CON_NAME];
            if (setting == null || string.IsNullOrEmpty(setting.ConnectionString))
            {
                return new DalsalorApiSettings();
            }
            return FromConnectionString(setting.ConnectionString);
        }
        /// <summary>
        /// Example: "ClientId=abc;ClientSecret=xyz;env=cie;to=30;log=true" gives the test endpoint,
        /// RequestTimeout 30, Log true, mode "3" and std "2".
        /// </summary>
        public static DalsalorApiSettings FromConnectionString(string connectionString)
        {
            var builder = new OleDbConnectionStringBuilder(connectionString);
            var clientId = GetValue(builder, "ClientId");
            var clientSecret = GetValue(builder, "ClientSecret");
            var mode = GetValue(builder, "mode");
            if (string.IsNullOrEmpty(mode)) mode = "3";
            var standardize = GetValue(builder, "std");
            if (string.IsNullOrEmpty(standardize)) standardize = "2";
            var no = GetValue(builder, "shippernumber");
            var env = GetValue(builder, "env");
            var timeout = GetValue(builder, "to");
            var version = GetValue(builder, "v");
            var threshold = GetValue(builder, "th");
            var log = false;
            // Only values bool.TryParse accepts, such as "true" or "False", set the flag; "1" or
            // "yes" leave logging off.
            log = bool.TryParse(GetValue(builder, "log"), out var l) ? l : false;
            return new DalsalorApiSettings(clientId, clientSecret, mode, standardize, no, env, timeout, version, threshold,log);
        }

        /// <summary>
        /// Returns an empty string for an absent key, never null.
        /// </summary>
        private static string GetValue(OleDbConnectionStringBuilder b, string property)
        {
            if (b.TryGetValue(property, out var v))
            {
                return v.ToString();
            }
            return string.Empty;
        }

        public string ClientId { get; private set; }
        public string ClientSecret { get; private set; }
        public string Mode { get; private set; }
        public string Standardize { get; private set; }
        /// <summary>
        /// XavClient converts this to seconds for its HttpClient timeout.
        /// </summary>
        public int RequestTimeout { get; private set; }
        public int TimeTakenLogThreshold { get; private set; } // If slow server: Milliseconds
        public string Version { get; private set; } // Api version
        public string ShipperNumber { get; private set; }
        public string Endpoint { get; private set; }
        public bool Log { get; private set; }
    }
}
