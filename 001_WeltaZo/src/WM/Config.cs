/*
 * Loads the carrier API credentials from the application's connection-strings section and exposes
 * them along with fixed token and bill-of-lading endpoint URLs. The constructor reads the entry
 * named by AppSetting and parses its value as semicolon-separated key/value pairs with
 * OleDbConnectionStringBuilder. It then copies five named keys into the properties. Auth reads the
 * credential properties and TokenEndpoint, and RestClient builds every request URL from Endpoint.
 */
using System.Configuration;
using System.Data.OleDb;
using System.Runtime.Serialization.Json;

namespace WM
{
    internal class Config
    {
        /// <summary>
        /// This names a connection-strings entry, not an appSettings key.
        /// </summary>
        private static string AppSetting = "XPO.CREDENTIALS";

        private string _key;
        private string _secret;
        private string _user;
        private string _password;
        private string _encodedKey;

        public Config()
        {
            var credentials = ConfigurationManager.ConnectionStrings[AppSetting];
            // With no such entry, every credential property stays null rather than empty, and Auth
            // then treats the null EncodedKey as blank.
            if (credentials != null)
            {
                var dbConBuilder = new OleDbConnectionStringBuilder(credentials.ConnectionString);
                ClientKey = Extract(dbConBuilder, "ClientKey");
                ClientSecret = Extract(dbConBuilder, "ClientSecret");
                UserName = Extract(dbConBuilder, "UserName");
                Password = Extract(dbConBuilder, "Password");
                EncodedKey = Extract(dbConBuilder, "EncodedKey");
            }
        }

        /// <summary>
        /// The builder matches keys case-insensitively. An absent key gives an empty string, so an
        /// entry that lacks a key yields empty rather than null.
        /// </summary>
        private static string Extract(OleDbConnectionStringBuilder b, string property)
        {
            if (b.TryGetValue(property, out var val))
            {
                return val.ToString();
            }

            return string.Empty;
        }

        public string ClientKey
        {
            get { return _key; }
            set { _key = value; }
        }

        public string ClientSecret
        {
            get { return _secret; }
            set { _secret = value; }
        }

        public string UserName
        {
            get { return _user; }
            set { _user = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string EncodedKey
        {
            get { return _encodedKey; }
            set { _encodedKey = value; }
        }

        /// <summary>
        /// Both URLs are fixed here and are not read from the credentials entry.
        /// </summary>
        public string TokenEndpoint
        {
            get
            {
                return "https://api.ltl.xpo.com/token";
            }
        }

        public string Endpoint
        {
            get
            {
                return "https://api.ltl.xpo.com/billoflading/1.0";
            }
        }


    }
}
