/*
 * Writes audit rows into rstAdminHistory. Each method opens and disposes its own OleDb connection.
 * Each row is stamped with the database server's getdate(), and the remaining columns come from
 * fixed literals and the caller's values, bound through positional ? placeholders.
 */
using WeltaZo.Integration.Resources;
using System.Data.OleDb;

namespace WeltaZo.ManagementConsole.Components
{
    public sealed class AdminLogHelper
    {
        private AdminLogHelper() { }


        /// <summary>
        /// Record a description in the admin log.
        /// </summary>
        /// <param name="userName">UserName</param>
        /// <param name="siteName">SiteName</param>
        /// <param name="carrierAbbreviation">Carrier Abbreviation</param>
        /// <param name="accountNumber">Account Number</param>
        /// <param name="accountName">Account Name</param>
        /// <param name="active">Activted or De-Activated</param>
        public static void RecordAccountStatusChange(string userName, string siteName, string carrierAbbreviation, string accountNumber, string accountName, bool active)
        {
            // The insert is driven by a select, so it writes one row for each site account that
            // matches the site name, account number and carrier abbreviation. If nothing matches,
            // no row is written and no error is raised.
            var sql = @"insert into rstAdminHistory([DateTime],ObjectType,ObjectName,EventType,ObjectID,UserName, SiteName)
select 
	getdate(),
	'SiteAccount',
	AccountNumber,
	?,
	SiteAccountId,
	?,
	SiteName
from 
	rstSites
	inner join rstSiteAccounts on SiteId = Site_Id and SiteName = ? and AccountNumber = ?
	inner join rstSiteCarriers on SiteCarrierID = SiteCarrier_Id 
	inner join rstCarriers on CarrierId = Carrier_ID and CarrierAbbreviation = ?
";
            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(sql, conn))
                {
                    // OleDb binds ? placeholders by position and ignores these names. The five
                    // values must therefore be added in the order the placeholders appear: event
                    // type, user name, site name, account number, carrier abbreviation. For
                    // example, active = false puts "Deactivated" into the EventType column.
                    cmd.Parameters.AddWithValue("@eventType", active
                        ? "Activated"
                        : "Deactivated");

                    cmd.Parameters.AddWithValue("@userName", userName);
                    cmd.Parameters.AddWithValue("@siteName", siteName);
                    cmd.Parameters.AddWithValue("@accountNumber", accountNumber);
                    cmd.Parameters.AddWithValue("@carrierAbbreviation", carrierAbbreviation);

                    // The affected-row count is discarded, so a caller cannot tell whether any
                    // matching account was found and logged.
                    cmd.ExecuteNonQuery();
                }
            }
        }


        public static void RecordCarrierMessageFromDsAppLink(string userName)
        {
            // Always inserts exactly one row with a fixed object type, object name and event type;
            // only the user name comes from the caller.
            var sql = @"insert into rstAdminHistory([DateTime],ObjectType,ObjectName,EventType,UserName)values(getdate(),'SiteAccount','DALSALOR Mailbox Request','Activated',?)";
            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@userName", userName);
                    cmd.ExecuteNonQuery();
                }
            }
        }


        public static void RecordPOSAPITokenChange(string mode, string refreshToken)
        {
            // Object type, object name and event type are literals; only the two trailing columns
            // take values, filled in the order the two parameters are added below.
            var sql = @"
                    insert into rstAdminHistory
                        ([DateTime],ObjectType,ObjectName,EventType
                        ,UserName,SiteName)
                    values 
                        (getdate(),'SiteCarrier','POSAPIToken','Changed'
                        ,?,?)
             ";

            using (var conn = new OleDbConnection(DataSources.WeltaZo))
            {
                conn.Open();
                using (var cmd = new OleDbCommand(sql, conn))
                {
                    cmd.Parameters.AddWithValue("@mode", mode);
                    cmd.Parameters.AddWithValue("@refreshToken", refreshToken);

                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
