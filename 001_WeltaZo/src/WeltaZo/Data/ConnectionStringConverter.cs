/*
 * Translates an OLE DB connection string into a SqlClient connection string. It parses the input
 * with OleDbConnectionStringBuilder, reads selected keywords through GetValue and sets the
 * matching SqlConnectionStringBuilder properties. An absent keyword reads as an empty string, so
 * each property is either copied, taken from a fallback keyword or left at the SqlClient default.
 * The helpers only inspect the parsed builder and hold no state, so they can be called in any
 * order.
 */
using System;
using System.Data.OleDb;
using System.Data.SqlClient;
namespace WeltaZo.Data
{
    internal sealed class ConnectionStringConverter
    {
        /// <summary>
        /// Private so the class is used only through its static members.
        /// </summary>
        private ConnectionStringConverter()
        {
        }
        public static string ToSqlConnectionString(string oleDbConnectionString)
        {
            OleDbConnectionStringBuilder oleDbBuilder = new OleDbConnectionStringBuilder(oleDbConnectionString);
            SqlConnectionStringBuilder sqlBuilder = new SqlConnectionStringBuilder{ DataSource = GetValue(oleDbBuilder, "server"), InitialCatalog = GetValue(oleDbBuilder, "database") };
            // The server and database keywords are tried first. When they read empty, Data Source
            // and Initial Catalog fill the gap. For example, Data Source=db1;Initial
            // Catalog=app;Integrated Security=SSPI yields Data Source=db1;Initial
            // Catalog=app;Integrated Security=True.
            if (String.IsNullOrEmpty(sqlBuilder.DataSource) == true)
            {
                sqlBuilder.DataSource = GetValue(oleDbBuilder, "Data Source");
            }
            if (String.IsNullOrEmpty(sqlBuilder.InitialCatalog) == true)
            {
                sqlBuilder.InitialCatalog = GetValue(oleDbBuilder, "Initial Catalog");
            }
            // Encrypt and TrustServerCertificate are only ever switched on here. Any value other
            // than yes or true leaves the SqlClient default.
            if (UsesEncryption(oleDbBuilder) == true)
            {
                sqlBuilder.Encrypt = true;
            }
            if (TrustsServerCertificate(oleDbBuilder) == true)
            {
                sqlBuilder.TrustServerCertificate = true;
            }
            // An explicit Authentication keyword takes precedence over Trusted_Connection and
            // Integrated Security. User ID and password are carried over only for the two
            // password-based methods, so ActiveDirectoryIntegrated or an unrecognised name gets
            // neither.
            if (HasAuthentication(oleDbBuilder) == true)
            {
                sqlBuilder.Authentication = GetAuthenticationMethod(oleDbBuilder);
                if ((sqlBuilder.Authentication == SqlAuthenticationMethod.SqlPassword) || (sqlBuilder.Authentication == SqlAuthenticationMethod.ActiveDirectoryPassword))
                {
                    sqlBuilder.UserID = GetValue(oleDbBuilder, "User Id");
                    sqlBuilder.Password = GetValue(oleDbBuilder, "Password");
                }
            }
            else
            {
                if (UsesIntegratedSecurity(oleDbBuilder) == true)
                {
                    sqlBuilder.IntegratedSecurity = true;
                }
                else
                {
                    // Without integrated security the user ID and password are copied as found,
                    // and are empty when missing.
                    sqlBuilder.UserID = GetValue(oleDbBuilder, "User Id");
                    sqlBuilder.Password = GetValue(oleDbBuilder, "Password");
                }
            }
            return sqlBuilder.ToString();
        }
        private static string GetValue(OleDbConnectionStringBuilder b, string property)
        {
            object value;
            // A missing keyword gives an empty string rather than null, which lets callers test
            // the result with IsNullOrEmpty and string equality.
            if (b.TryGetValue(property, out value) == true)
            {
                return value.ToString();
            }
            return String.Empty;
        }
        private static bool UsesIntegratedSecurity(OleDbConnectionStringBuilder b)
        {
            // Trusted_Connection must be yes and Integrated Security must be SSPI, both compared
            // case-insensitively. A value of true for Integrated Security does not count here.
            if ("yes".Equals(GetValue(b, "Trusted_Connection"), StringComparison.OrdinalIgnoreCase) == true)
            {
                return true;
            }
            if ("sspi".Equals(GetValue(b, "Integrated Security"), StringComparison.OrdinalIgnoreCase) == true)
            {
                return true;
            }
            return false;
        }
        private static bool HasAuthentication(OleDbConnectionStringBuilder b)
        {
            return !String.IsNullOrEmpty(GetValue(b, "Authentication"));
        }
        private static SqlAuthenticationMethod GetAuthenticationMethod(OleDbConnectionStringBuilder b)
        {
            string authenticationMethod = GetValue(b, "Authentication");
            if ("SqlPassword".Equals(authenticationMethod, StringComparison.OrdinalIgnoreCase) == true)
            {
                return SqlAuthenticationMethod.SqlPassword;
            }
            if ("ActiveDirectoryPassword".Equals(authenticationMethod, StringComparison.OrdinalIgnoreCase) == true)
            {
                return SqlAuthenticationMethod.ActiveDirectoryPassword;
            }
            if ("ActiveDirectoryIntegrated".Equals(authenticationMethod, StringComparison.OrdinalIgnoreCase) == true)
            {
                return SqlAuthenticationMethod.ActiveDirectoryIntegrated;
            }
            // Any name other than the three above falls through to NotSpecified.
            return SqlAuthenticationMethod.NotSpecified;
        }
        private static bool TrustsServerCertificate(OleDbConnectionStringBuilder b)
        {
            if ("yes".Equals(GetValue(b, "TrustServerCertificate"), StringComparison.OrdinalIgnoreCase) == true)
            {
                return true;
            }
            if ("true".Equals(GetValue(b, "TrustServerCertificate"), StringComparison.OrdinalIgnoreCase) == true)
            {
                return true;
            }
            return false;
        }
        private static bool UsesEncryption(OleDbConnectionStringBuilder b)
        {
            if ("yes".Equals(GetValue(b, "Use Encryption for Data"), StringComparison.OrdinalIgnoreCase) == true)
            {
                return true;
            }
            if ("true".Equals(GetValue(b, "Use Encryption for Data"), StringComparison.OrdinalIgnoreCase) == true)
            {
                return true;
            }
            return false;
        }
    }
}
