using System;
using System.Data.OleDb;
using System.Data.SqlClient;

namespace WeltaZo.Plugins.Data.Dapper
{
    /// <summary>
    /// Class to convert the OleDb connection string to a valid SQL Client connection string
    /// </summary>
    public sealed class ConnectionStringHelper
    {
        private ConnectionStringHelper()
        {
        }

        /// <summary>
        /// Converts an OledDB connection string to a SqlClient connection string
        /// </summary>
        /// <param name="oleDbConnectionString"></param>
        /// <returns></returns>
        public static string ToSqlConnectionString(string oleDbConnectionString)
        {
            // Throws ArgumentException on a malformed string. Only the keys read below survive;
            // Provider and other OLE DB keywords are dropped.
            var oleDbConnStringBuilder = new OleDbConnectionStringBuilder(oleDbConnectionString);

            var sqlConnStringBuilder = new SqlConnectionStringBuilder();

            // get DataSource
            sqlConnStringBuilder.DataSource = GetValue(oleDbConnStringBuilder, "server");
            // "server" takes precedence over "Data Source". For example, "Server=a;Data Source=b"
            // yields a.
            if (String.IsNullOrEmpty(sqlConnStringBuilder.DataSource))
                sqlConnStringBuilder.DataSource = GetValue(oleDbConnStringBuilder, "Data Source");

            // get InitialCatalog
            sqlConnStringBuilder.InitialCatalog = GetValue(oleDbConnStringBuilder, "database");
            if (String.IsNullOrEmpty(sqlConnStringBuilder.InitialCatalog))
                sqlConnStringBuilder.InitialCatalog = GetValue(oleDbConnStringBuilder, "Initial Catalog");

            // get security -- if the trust connection is true then set the sql connection to use the process identity
            // otherwise use value from provided oledb connection string
            if (IsTrustedConnection(oleDbConnStringBuilder))
            {
                // The early return skips the credential lines, so a User Id or Password sitting
                // beside a trusted flag is lost.
                sqlConnStringBuilder.IntegratedSecurity = true;
                return sqlConnStringBuilder.ToString();
            }

            // Missing keys give empty strings rather than null.
            sqlConnStringBuilder.UserID = GetValue(oleDbConnStringBuilder, "User Id");
            sqlConnStringBuilder.Password = GetValue(oleDbConnStringBuilder, "Password");
            return sqlConnStringBuilder.ToString();
        }

        private static string GetValue(OleDbConnectionStringBuilder b, string property)
        {
            // return the value for the provided OleDb connecton property
            object out_value;
            // An absent key yields an empty string, which the IsNullOrEmpty fallbacks above rely
            // on.
            if (b.TryGetValue(property, out out_value))
                return out_value.ToString();

            return string.Empty;
        }

        private static bool IsTrustedConnection(OleDbConnectionStringBuilder b)
        {
            // determine if this is a trusted connection
            const StringComparison c = StringComparison.InvariantCultureIgnoreCase;
            // Trusted only for Trusted_Connection=yes or Integrated Security=sspi, compared
            // case-insensitively. Every other value uses the credential path.
            return "yes".Equals(GetValue(b, "Trusted_Connection"), c) || "sspi".Equals(GetValue(b, "Integrated Security"), c);
        }
    }
}
