/*
 * Converts an OLE DB connection string into a SqlClient connection string. It parses the input
 * with OleDbConnectionStringBuilder and copies selected keys onto a SqlConnectionStringBuilder.
 * ToSqlConnectionString reads every key through GetValue, which turns a missing key into an empty
 * string, so the other helpers only compare strings. Server and database are set first, then the
 * encryption flags, then one credential branch: an explicit Authentication value, a trusted
 * connection, or a user and password. Keys it does not read, such as Provider, are dropped from
 * the result.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace WeltaZo.ManagementConsole.DatabaseHelpers
{
    internal sealed class ConnectionStringHelper
    {
        /// <summary>
        /// The private constructor blocks instantiation; every member is static.
        /// </summary>
        private ConnectionStringHelper() { }

        /// <summary>
        /// Example: "Provider=SQLOLEDB;Data Source=srv;Initial Catalog=db;Integrated Security=SSPI"
        /// yields Data Source=srv, Initial Catalog=db and Integrated Security=True, with no user ID
        /// or password.
        /// </summary>
        public static string ToSqlConnectionString(string oleDbConnectionString)
        {
            OleDbConnectionStringBuilder oleDbbuilder = new OleDbConnectionStringBuilder(oleDbConnectionString);
            // The short keys "server" and "database" are tried first; the builder's key lookup
            // ignores case, so "Server=" also matches.
            SqlConnectionStringBuilder sqlbuilder = new SqlConnectionStringBuilder
            {
                DataSource = GetValue(oleDbbuilder, "server"),
                InitialCatalog = GetValue(oleDbbuilder, "database"),
            };

            // Falls back to the OLE DB "Data Source" key only when "server" was absent or empty,
            // so "server" wins when both are present.
            if (String.IsNullOrEmpty(sqlbuilder.DataSource))
                sqlbuilder.DataSource = GetValue(oleDbbuilder, "Data Source");

            if(String.IsNullOrEmpty(sqlbuilder.InitialCatalog))
                sqlbuilder.InitialCatalog = GetValue(oleDbbuilder, "Initial Catalog");

            // Encrypt and TrustServerCertificate are only ever switched on here; any other value,
            // or no value, leaves the SqlConnectionStringBuilder default.
            if (SetUseEncrypt(oleDbbuilder))
                sqlbuilder.Encrypt = true;

            if(SetTrustServerCertificate(oleDbbuilder))
                sqlbuilder.TrustServerCertificate = true;

            // A non-empty Authentication key takes precedence, and Trusted_Connection and
            // Integrated Security are then ignored.
            if(IsAuthenticationSpecified(oleDbbuilder))
            {
                sqlbuilder.Authentication = GetAuthentication(oleDbbuilder);
                // Only the two password-based methods copy User Id and Password;
                // ActiveDirectoryIntegrated and an unrecognised value (mapped to NotSpecified) get
                // no credentials.
                if(sqlbuilder.Authentication == SqlAuthenticationMethod.SqlPassword
                    || sqlbuilder.Authentication == SqlAuthenticationMethod.ActiveDirectoryPassword)
                {
                    sqlbuilder.UserID = GetValue(oleDbbuilder, "User Id");
                    sqlbuilder.Password = GetValue(oleDbbuilder, "Password");
                }
            }
            else if (IsTrustedConnection(oleDbbuilder))
                sqlbuilder.IntegratedSecurity = true;
            else
            {
                // With no authentication hint at all, credentials are copied as they are; missing
                // keys become empty strings rather than staying unset.
                sqlbuilder.UserID = GetValue(oleDbbuilder, "User Id");
                sqlbuilder.Password = GetValue(oleDbbuilder, "Password");
            }

            return sqlbuilder.ToString();
        }

        /// <summary>
        /// Returns an empty string for an absent key, which every caller treats as "not given".
        /// </summary>
        private static string GetValue(OleDbConnectionStringBuilder b, string property)
        {
            if (b.TryGetValue(property, out object value))
                return value.ToString();

            return String.Empty;
        }

        private static bool IsTrustedConnection(OleDbConnectionStringBuilder b)
        {
            // Either key alone is enough; values other than "Yes" or "SSPI" (for example "True")
            // do not count as a trusted connection.
            if(String.Equals(GetValue(b, "Trusted_Connection"), "Yes", StringComparison.OrdinalIgnoreCase))
                return true;

            if (String.Equals(GetValue(b, "Integrated Security"), "SSPI", StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }

        private static bool IsAuthenticationSpecified(OleDbConnectionStringBuilder b)
        {
            return !String.IsNullOrEmpty(GetValue(b, "Authentication"));
        }

        /// <summary>
        /// Recognises three method names case-insensitively; anything else maps to NotSpecified.
        /// </summary>
        private static SqlAuthenticationMethod GetAuthentication(OleDbConnectionStringBuilder b)
        {
            string auth = GetValue(b, "Authentication");

            if (String.Equals(auth, "SqlPassword", StringComparison.OrdinalIgnoreCase))
                return SqlAuthenticationMethod.SqlPassword;

            if (String.Equals(auth, "ActiveDirectoryPassword", StringComparison.OrdinalIgnoreCase))
                return SqlAuthenticationMethod.ActiveDirectoryPassword;

            if (String.Equals(auth, "ActiveDirectoryIntegrated", StringComparison.OrdinalIgnoreCase))
                return SqlAuthenticationMethod.ActiveDirectoryIntegrated;

            return SqlAuthenticationMethod.NotSpecified;
        }

        /// <summary>
        /// Accepts "Yes" or "True" in any case.
        /// </summary>
        private static bool SetTrustServerCertificate(OleDbConnectionStringBuilder b)
        {
            if(String.Equals(GetValue(b, "TrustServerCertificate"), "Yes", StringComparison.OrdinalIgnoreCase))
                return true;


            if (String.Equals(GetValue(b, "TrustServerCertificate"), "True", StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }

        /// <summary>
        /// Reads the OLE DB key "Use Encryption for Data" and accepts "Yes" or "True" in any case.
        /// </summary>
        private static bool SetUseEncrypt(OleDbConnectionStringBuilder b)
        {
            if(String.Equals(GetValue(b, "Use Encryption for Data"), "Yes", StringComparison.OrdinalIgnoreCase))
                return true;

            if (String.Equals(GetValue(b, "Use Encryption for Data"), "True", StringComparison.OrdinalIgnoreCase))
                return true;

            return false;
        }
    }
}
