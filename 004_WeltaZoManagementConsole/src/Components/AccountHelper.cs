using WeltaZo.Integration.Resources;
using System;
using System.Data.OleDb;

namespace WeltaZo.ManagementConsole.Components
{
    /// <summary>
    /// Static lookups that say whether an account name or number is already used on a site.
    /// </summary>
    public sealed class AccountHelper
    {
        private AccountHelper() { } // Preventing instances of this class.


        /// <summary>
        /// See if the account number is already assigned to the given site
        /// </summary>
        /// <param name="siteName">site name to check (not sensitive)</param>
        /// <param name="accountNumber">account number (case sensitive)</param>
        /// <returns>yes/no</returns>
        public static bool SiteAccountNumberInUse(string siteName, string accountNumber)
        {
            // The two ? placeholders bind by position, site name first and then account number,
            // which matches the order the parameters are added below. Whether a match is
            // case-sensitive depends on the database collation.
            var commandText = @"if exists(select 1 from rstSites inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?) begin 
	select 1 as Result 
end else begin 
	select 0 as Result 
end";

            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {
                connection.Open();
                using (var command = new OleDbCommand(commandText, connection))
                {
                    command.Parameters.AddWithValue("@siteName", siteName);
                    command.Parameters.AddWithValue("@accountNumber", accountNumber);

                    var obj = command.ExecuteScalar();
                    if (obj != null && obj != DBNull.Value)
                    {
                        // The T-SQL literal 1 or 0 comes back as an int, so the cast holds; a null
                        // result falls through to false.
                        return (int)obj != 0;
                    }
                }
            }
            return false;
        }


        /// <summary>
        /// See if the account name is already assigned to the given site
        /// </summary>
        /// <param name="siteName">site name to check (not sensitive)</param>
        /// <param name="accountName">account name (case sensitive)</param>
        /// <returns>yes/no</returns>
        public static bool SiteAccountNameInUse(string siteName, string accountName)
        {
            // Same pattern as the number check: site name binds first, then account name.
            var commandText = @"if exists(select 1 from rstSites inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountName = ?) begin 
	select 1 as Result 
end else begin 
	select 0 as Result 
end";

            using (var connection = new OleDbConnection(DataSources.WeltaZo))
            {
                connection.Open();
                using (var command = new OleDbCommand(commandText, connection))
                {
                    command.Parameters.AddWithValue("@siteName", siteName);
                    command.Parameters.AddWithValue("@accountName", accountName);

                    var obj = command.ExecuteScalar();
                    if (obj != null && obj != DBNull.Value)
                    {

                        return (int)obj != 0;
                    }
                }
            }
            return false;
        }
    }
}
