using System;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace WeltaZo.Integration.Database {
    /// <summary>
    /// Helper for converting OleDb connection strings to SqlClient connection strings.
    /// </summary>
    [Obsolete("This class should no longer be used. Referencing application should use SqlClient directly or a new package", false)]
    public sealed class ConnectionStringHelper {
        /// <summary>
        /// Private ctor to prevent class creation.
        /// </summary>
        private ConnectionStringHelper() {
        }

        /// <summary>
        /// Converts an OleDb connection string to a SqlClient connection string.
        /// </summary>
        /// <param name="oleDbConnectionString">The OleDb connection string to convert.</param>
        /// <returns>The equivalent SqlClient connection string.</returns>
        public static string ToSqlConnectionString(string oleDbConnectionString) {
            // Only the server, database and credential settings carry over; every other keyword,
            // including any provider setting, is dropped.
            OleDbConnectionStringBuilder oleDbBldr = new OleDbConnectionStringBuilder(oleDbConnectionString);
            SqlConnectionStringBuilder sqlBldr = new SqlConnectionStringBuilder();

            // "server" takes precedence, and "Data Source" is used only when server is missing or
            // empty. The builder matches keywords without regard to case.
            sqlBldr.DataSource = GetValue(oleDbBldr, "server");

            if (string.IsNullOrEmpty(sqlBldr.DataSource)) {
                sqlBldr.DataSource = GetValue(oleDbBldr, "Data Source");
            }

            sqlBldr.InitialCatalog = GetValue(oleDbBldr, "database");

            if (string.IsNullOrEmpty(sqlBldr.InitialCatalog)) {
                sqlBldr.InitialCatalog = GetValue(oleDbBldr, "Initial Catalog");
            }

            if (IsTrustedConnection(oleDbBldr)) {
                sqlBldr.IntegratedSecurity = true;
            } else {
                sqlBldr.UserID = GetValue(oleDbBldr, "User Id");
                sqlBldr.Password = GetValue(oleDbBldr, "Password");
            }

            return sqlBldr.ToString();
        }

        /// <summary>
        /// Gets the value for the specified property in a case insensive manner.
        /// </summary>
        /// <param name="builder">The builder from which to get the property.</param>
        /// <param name="property">The property to find.</param>
        /// <returns>If the properties is located, its value; otherwise string.Empty.</returns>
        private static string GetValue(OleDbConnectionStringBuilder builder, string property) {
            object value;

            if (builder.TryGetValue(property, out value)) {
                return value.ToString();
            }

            return string.Empty;
        }

        /// <summary>
        /// Determines whether the <see cref="OleDbConnectionStringBuilder" /> has trusted connection enabled.
        /// </summary>
        /// <param name="builder">The <see cref="OleDbConnectionStringBuilder" /> to evaluate.</param>
        /// <returns>true if trusted connection is enabled, otherwise false.</returns>
        private static bool IsTrustedConnection(OleDbConnectionStringBuilder builder) {
            // Only "yes" for Trusted_Connection or "sspi" for Integrated Security turns this on,
            // ignoring case. Any other value, such as "true", falls back to user id and password.
            if ("yes".Equals(GetValue(builder, "Trusted_Connection"), StringComparison.InvariantCultureIgnoreCase)) {
                return true;
            }

            if ("sspi".Equals(GetValue(builder, "Integrated Security"), StringComparison.InvariantCultureIgnoreCase)) {
                return true;
            }

            return false;
        }
    }
}
