/*
 * Holds the credentials and options for the carrier web service, parsed from a semicolon-delimited
 * connection string. Its keys env, username, password, accesskey, shippernumber and log fill the
 * properties. HasValues reports whether the four values needed to authenticate are present;
 * ShipperNumber is not among them. Log uses the log key when one was given. Otherwise it falls
 * back to the EnableDalsalorDangerousGoodsLogging application setting, and defaults to false.
 */
using System;
using System.Configuration;
using System.Data.OleDb;
using WeltaZo.Plugins.Helpers;

// ReSharper disable once CheckNamespace
namespace WeltaZo.Plugins.Services.DalsalorDangerousGoods
{
    internal class DalsalorApiInfo
    {
        /// <summary>
        /// Null when the log key is absent or empty. In that case the Log property consults the
        /// application settings instead.
        /// </summary>
        private readonly bool? logField;

        public DalsalorApiInfo()
        : this(string.Empty, string.Empty, string.Empty, string.Empty, string.Empty, null) { }

        public DalsalorApiInfo(string environment, string username, string password, string accessKey, string shipperNumber, string log)
        {
            Environment = environment;
            Username = username;
            Password = password;
            AccessKey = accessKey;
            ShipperNumber = shipperNumber;

            if (!string.IsNullOrEmpty(log))
            {
                // Whatever GetIndicator returns is stored here and takes precedence over the
                // application setting in Log.
                logField = StringsAndNumbers.GetIndicator(log);
            }

        }

        public bool HasValues
        {
            get
            {
                return !string.IsNullOrEmpty(Environment) &&
                    !string.IsNullOrEmpty(Username) &&
                    !string.IsNullOrEmpty(Password) &&
                    !string.IsNullOrEmpty(AccessKey);
            }
        }

        public bool Log
        {
            get
            {
                if (logField.HasValue)
                {
                    return logField.Value;
                }

                // The setting is read on every access, not cached. A value that bool.TryParse
                // rejects, such as "yes", counts as false, while "True" or "false" parse in any
                // case.
                var setting = ConfigurationManager.AppSettings.Get("EnableDalsalorDangerousGoodsLogging");
                if (setting != null)
                {
                    bool enableLogging;
                    if (bool.TryParse(setting, out enableLogging))
                    {
                        return enableLogging;
                    }
                }
                return false;
            }
        }

        public static DalsalorApiInfo FromConnectionString(string connectionString)
        {
            // The builder parses the key=value pairs, so a malformed connection string throws here
            // before any value is read.
            var builder = new OleDbConnectionStringBuilder(connectionString);

            // map
            //  env -> Environment
            var environment = GetValue(builder, "env");

            //  username -> Username
            var username = GetValue(builder, "username");

            //  password -> Password
            var password = GetValue(builder, "password");

            //  accesskey -> AccessKey
            var accessKey = GetValue(builder, "accesskey");

            //  shippernumber -> ShipperNumber
            var shipperNumber = GetValue(builder, "shippernumber");

            var log = GetValue(builder, "log");

            return new DalsalorApiInfo(environment, username, password, accessKey, shipperNumber, log);
        }

        private static string GetValue(OleDbConnectionStringBuilder b, string property)
        {
            object result;
            if (b.TryGetValue(property, out result))
            {
                // Missing keys become empty strings rather than null. The default constructor
                // matches this, so every string property ends up non-null.
                return result.ToString();
            }

            return string.Empty;
        }

        public string Environment { get; private set; }

        public string Username { get; private set; }

        public string Password { get; private set; }

        public string AccessKey { get; private set; }

        public string ShipperNumber { get; private set; }
    }
}
