using System;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Linq;

namespace WeltaZo.Plugins.Data
{
    /// <summary>
    /// Class to convert the OleDb connection string to a valid SQL Client connection string
    /// </summary>
    public static class ConnectionStringHelper
    {
#if SEALED_CONNECTION_STRING_HELPER // a static class, which its callers' extension form needs, declares no constructor
        private ConnectionStringHelper()
        {
        }
#endif

        /// <summary>
        /// Converts an OledDB connection string to a SqlClient connection string
        /// </summary>
        /// <param name="oleDbConnectionString"></param>
        /// <returns></returns>
        public static string ToSqlConnectionString(this string oleDbConnectionString)
        {
            // A malformed string makes this constructor throw ArgumentException. Only the keys
            // read below are carried over, so Provider and any other OLE DB keywords are dropped.
            var oleDbConnStringBuilder = new OleDbConnectionStringBuilder(oleDbConnectionString);

            var sqlConnStringBuilder = new SqlConnectionStringBuilder();

            // get DataSource
            sqlConnStringBuilder.DataSource = GetValue(oleDbConnStringBuilder, "server");
            // "server" wins over "Data Source". For example, "Server=a;Data Source=b" gives
            // DataSource a.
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
                // Returning here skips the credential copy, so any User Id or Password beside a
                // trusted flag is dropped.
                sqlConnStringBuilder.IntegratedSecurity = true;
                return sqlConnStringBuilder.ToString();
            }

            // Absent keys become empty strings, not null.
            sqlConnStringBuilder.UserID = GetValue(oleDbConnStringBuilder, "User Id");
            sqlConnStringBuilder.Password = GetValue(oleDbConnStringBuilder, "Password");
            return sqlConnStringBuilder.ToString();
        }

        private static string GetValue(OleDbConnectionStringBuilder b, string property)
        {
            // return the value for the provided OleDb connecton property
            object out_value;
            // A missing key returns an empty string, which lets the callers above fall back with
            // IsNullOrEmpty.
            if (b.TryGetValue(property, out out_value))
                return out_value.ToString();

            return string.Empty;
        }

        private static bool IsTrustedConnection(OleDbConnectionStringBuilder b)
        {
            // determine if this is a trusted connection
            const StringComparison c = StringComparison.InvariantCultureIgnoreCase;
            // Only "yes" for Trusted_Connection or "sspi" for Integrated Security counts as
            // trusted, in any letter case. Any other value falls through to credentials.
            return "yes".Equals(GetValue(b, "Trusted_Connection"), c) || "sspi".Equals(GetValue(b, "Integrated Security"), c);
        }
    }
}
