/*
 * Loads the UHS access license number, username and password for one account type from a named
 * connection string in the application configuration. Test accounts read the test entry, and every
 * other account type reads the production entry. The entry's text is parsed with
 * OleDbConnectionStringBuilder, so it is written as semicolon-separated key=value pairs, and
 * GetValue pulls out each value by key. The properties are assigned only in the constructor.
 */
using System.Configuration;
using System.Data.OleDb;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo
{
    /// <summary>
    /// UHS credentials read from the connection strings configuration
    /// </summary>
    internal class UhsCredentials
    {
        private string accessLicenseNumber;
        private string username;
        private string password;
        private string productionCredentialsName = "UHS.CREDENTIALS.PROD";
        private string testCredentialsName = "UHS.CREDENTIALS.TEST";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="accountType">AccountType</param>
        public UhsCredentials(AccountType accountType)
        {
            // Only AccountType.Test selects the test entry; any other value falls through to the
            // production entry.
            if (accountType == AccountType.Test)
            {
                ConnectionStringSettings testSettings = ConfigurationManager.ConnectionStrings[testCredentialsName];
                // When the entry is absent, nothing is assigned and all three properties stay
                // null.
                if (testSettings != null)
                {
                    OleDbConnectionStringBuilder testBuilder = new OleDbConnectionStringBuilder(testSettings.ConnectionString);
                    AccessLicenseNumber = GetValue(testBuilder, "AccessLicenseNumber");
                    Username = GetValue(testBuilder, "Username");
                    Password = GetValue(testBuilder, "Password");
                }
            }
            else
            {
                ConnectionStringSettings productionSettings = ConfigurationManager.ConnectionStrings[productionCredentialsName];
                if (productionSettings != null)
                {
                    OleDbConnectionStringBuilder productionBuilder = new OleDbConnectionStringBuilder(productionSettings.ConnectionString);
                    AccessLicenseNumber = GetValue(productionBuilder, "AccessLicenseNumber");
                    Username = GetValue(productionBuilder, "Username");
                    Password = GetValue(productionBuilder, "Password");
                }
            }
        }

        /// <summary>
        /// A key missing from the connection string yields an empty string instead of null: an
        /// entry holding only Username gives an empty AccessLicenseNumber and Password.
        /// </summary>
        private static string GetValue(OleDbConnectionStringBuilder builder, string property)
        {
            object value;
            if (builder.TryGetValue(property, out value))
            {
                return value.ToString();
            }
            return string.Empty;
        }

        public string AccessLicenseNumber
        {
            get { return accessLicenseNumber; }
            private set { accessLicenseNumber = value; }
        }

        public string Username
        {
            get { return username; }
            private set { username = value; }
        }

        public string Password
        {
            get { return password; }
            private set { password = value; }
        }
    }
}
