/*
 * Records and tracks manifest-close requests in SQL tables through two paths. In the standard
 * path, CreateCloseSubsetRequest inserts a log row with status 'Request' and returns the generated
 * SubsetID. GetCloseAccounts then fills rstCloseAccountSubset with matching packages for that id
 * and returns the distinct accounts. UpdateCloseSummary, UpdateCloseAccountSubset and
 * UpdateCloseAccountSubsetLog then adjust the summary, subset and log rows. In the tracking-number
 * path, CreateCloseSubsetFromTrackingNumbers sends the numbers to a stored procedure, which
 * returns validation codes (turned into exceptions) and then the accounts with their subset id.
 * Each method opens and disposes its own connection, so the subset id is the only thing tying
 * calls together.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using Bx;
using WeltaZo.Data;
using App.Shipping.Support;

namespace WeltaZo.Integration.Service.Server.Helpers
{
    internal static class SqlCloseHelper
    {        
        #region update close subset
        /// <summary>
        /// Deletes every rstCloseAccountSubset row for the subset, despite the method name; the
        /// matching log row is left as is. An id with no rows deletes nothing and raises no error.
        /// </summary>
        public static void UpdateCloseAccountSubset(int subsetId)
        {
            string sql = "delete from rstCloseAccountSubset where SubsetID = @subsetId";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@subsetId", subsetId);
            using (DatabaseClient databaseClient = new DatabaseClient(DataSources.WeltaZo))
            {
                databaseClient.ExecuteNonQuery(sql, parameters);
            }
        }

        /// <summary>
        /// Writes the caller's status text to the log row created by CreateCloseSubsetRequest; no
        /// check is made that the row exists.
        /// </summary>
        public static void UpdateCloseAccountSubsetLog(int subsetId, string subsetStatus)
        {
            string sql = "update rstCloseAccountSubsetLog set SubsetStatus = @subsetStatus where SubsetID = @subsetId";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@subsetStatus", subsetStatus);
            parameters.Add("@subsetId", subsetId);
            using (DatabaseClient databaseClient = new DatabaseClient(DataSources.WeltaZo))
            {
                databaseClient.ExecuteNonQuery(sql, parameters);
            }
        }
        #endregion

        #region Standard Manifest Close
        public static int CreateCloseSubsetRequest(string siteName, string carrierAbbreviation, string subsetType, string subsetValue, string closeReference1, string closeReference2)
        {
            //ensure close references are empty string, not NULL, so the insert statement will work
            closeReference1 = closeReference1 ?? string.Empty;
            closeReference2 = closeReference2 ?? string.Empty;

            // NullIf turns the empty strings back into NULL, so a null or empty reference is
            // stored as NULL. For example, a null closeReference2 becomes '' above and then NULL
            // in the column. The OUTPUT clause returns the new SubsetID from the same statement.
            string sql = "insert into rstCloseAccountSubsetLog(RequestDate,SiteName, CarrierAbbreviation,SubsetType,SubsetValue, CloseReference1,CloseReference2,SubsetStatus) output inserted.SubsetID values (@RequestDate, @siteName, @carrierAbbreviation,@SubsetType,@subsetValue,NullIf(@closeReference1,''),NullIf(@closeReference2,''),'Request')";
            StatementParameters parameters = new StatementParameters();
            // DateTime.Now is the local time of the machine running the service, not UTC.
            parameters.Add("@RequestDate", DateTime.Now);
            parameters.Add("@siteName", siteName);
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            parameters.Add("@SubsetType", subsetType);
            parameters.Add("@subsetValue", subsetValue);
            parameters.Add("@closeReference1", closeReference1);
            parameters.Add("@closeReference2", closeReference2);
            using (DatabaseClient databaseClient = new DatabaseClient(DataSources.WeltaZo))
            {
                // The unboxing cast to int succeeds only when SubsetID comes back as a SQL int.
                return (int)databaseClient.ExecuteScalar(sql, parameters);
            }
        }

        /// <summary>
        /// Runs two statements in one batch: it copies qualifying packages into the subset table,
        /// then reads back the distinct account numbers stored for that subset.
        /// </summary>
        public static IEnumerable<AccountIdentifier> GetCloseAccounts(int subsetId, string siteName, string carrierAbbreviation, string referenceValue)
        {
            // Packages qualify when their status is SHIP or VOID, the tracking number is
            // non-empty, ReferenceP1 equals the reference, and CloseNumber is not numeric (NULL
            // counts as not numeric). Together these select packages that have no close number
            // yet. The nolock hints read uncommitted rows.
            string sql = @"
insert into rstCloseAccountSubset(SubsetID,SiteID,SiteAccountID,AccountNumber,TrackingNumber)
select 
	@InsSubsetId, 
	SiteId,
	SiteAccountID,
	AccountNumber,
	TrackingNumber 
from
    rstSites (nolock)
    inner join rstOrders (nolock) on SiteID = rstOrders.Site_Id and SiteName = @siteName
    inner join rstShipments (nolock) on OrderId = Order_Id 
    inner join rstPackages (nolock) on ShipmentId = Shipment_Id 
	inner join rstSiteAccounts (nolock) on SiteAccountID = SiteAccount_ID 
	inner join rstSiteCarriers (nolock) on SiteCarrierID = SiteCarrier_ID
	inner join rstCarriers (nolock) on CarrierId = Carrier_ID and rstCarriers.CarrierAbbreviation = @carrierAbbreviation
where
    rstPackages.Status in ('SHIP','VOID') and
	NullIf(rstPackages.TrackingNumber,'') is not null and 
	rstPackages.ReferenceP1 = @referenceValue and 
    isnumeric(rstPackages.CloseNumber) = 0
;
select distinct 
	AccountNumber 
from 
	rstCloseAccountSubset
where 
	SubsetID = @SelSubsetId
;
";
            StatementParameters parameters = new StatementParameters();
            // The same subset id is bound under two names because the insert and the select each
            // refer to their own parameter.
            parameters.Add("@InsSubsetId", subsetId);
            parameters.Add("@siteName", siteName);
            parameters.Add("@carrierAbbreviation", carrierAbbreviation);
            parameters.Add("@referenceValue", referenceValue);
            parameters.Add("@SelSubsetId", subsetId);

            using (DatabaseClient databaseClient = new DatabaseClient(DataSources.WeltaZo))
            {
                // The insert yields no rows to read, so the loop below reads the select's account
                // numbers.
                using (IDataReader reader = databaseClient.ExecuteReader(sql, parameters))
                {
                    List<AccountIdentifier> accounts = new List<AccountIdentifier>();
                    while (reader.Read())
                    {
                        // Only the account number comes from the database; the site and carrier
                        // are copied from the arguments. The select's distinct means three
                        // packages on two accounts give two identifiers.
                        accounts.Add(new AccountIdentifier { SiteName = siteName, CarrierAbbreviation = carrierAbbreviation, SiteAccountNumber = reader["AccountNumber"].ToString() });
                    }
                    // The list is fully built before the reader and client are disposed on return,
                    // so callers never read from a closed reader.
                    return accounts;
                }
            }
        }

        /// <summary>
        /// Updates the references on summary rows matching all four keys; when none match, nothing
        /// changes and no error is raised.
        /// </summary>
        public static void UpdateCloseSummary(string siteName, string carrierAbbreviation, string accountNumber, int closeNumber, string closeReference1, string closeReference2)
        {
            //ensure close references are empty string, not NULL, so the insert statement will work
            closeReference1 = closeReference1 ?? string.Empty;
            closeReference2 = closeReference2 ?? string.Empty;
            string sql = "update rstCloseSummary set CloseReference1 = NullIf(@closeReference1,''), CloseReference2 = NullIf(@closeReference2,'') where SiteName = @SiteName and CarrierAbbreviation = @CarrierAbbreviation and AccountNumber = @AccountNumber and CloseNumber = @CloseNumber";
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@closeReference1", closeReference1);
            parameters.Add("@closeReference2", closeReference2);
            parameters.Add("@SiteName", siteName);
            parameters.Add("@CarrierAbbreviation", carrierAbbreviation);
            parameters.Add("@AccountNumber", accountNumber);
            parameters.Add("@CloseNumber", closeNumber);
            using (DatabaseClient databaseClient = new DatabaseClient(DataSources.WeltaZo))
            {
                databaseClient.ExecuteNonQuery(sql, parameters);
            }
        }
        #endregion

        #region standard tracking number close
        /// <summary>
        /// Sends all tracking numbers to the stored procedure in one call. Validation failures
        /// surface as exceptions. On success the accounts are returned, with subsetId taken from
        /// the procedure's second result.
        /// </summary>
        public static IEnumerable<AccountIdentifier> CreateCloseSubsetFromTrackingNumbers(string siteName, string carrierAbbreviation,
            CloseCarrierTrackingNumbersMode mode, string closeReference1, string closeReference2, IEnumerable<string> trackingNumbers, out int subsetId)
        {
            //ensure close references are empty string, not NULL, so the insert statement will work
            closeReference1 = closeReference1 ?? string.Empty;
            closeReference2 = closeReference2 ?? string.Empty;

            //load tracking numbers into a data table for processing via the stored procedure
            //(table variables of user defined "types" are only supported from the database)
            using (var trackingNumberTable = new DataTable())
            {
                // The table has a single string column; duplicate or null tracking numbers are
                // added as given. With acceptChanges true, each row is marked unchanged.
                trackingNumberTable.Columns.Add(new DataColumn("TrackingNumber", typeof(string)));
                foreach (string trackingNumber in trackingNumbers)
                {
                    object[] columnData = new object[] { trackingNumber };
                    trackingNumberTable.LoadDataRow(columnData, true);
                }

                using (var connection = new SqlConnection(ConnectionStringConverter.ToSqlConnectionString(DataSources.WeltaZo)))
                {
                    connection.Open();
                    using (var command = new SqlCommand("pelreto_CreateCloseSubset", connection))
                    {
                        command.CommandType = CommandType.StoredProcedure;

                        //define parameters
                        command.Parameters.Add(new SqlParameter("@siteName", SqlDbType.VarChar) { Value = siteName ?? string.Empty });
                        command.Parameters.Add(new SqlParameter("@carrierAbbreviation", SqlDbType.VarChar) { Value = carrierAbbreviation ?? string.Empty });
                        // RequireAll maps to bit 1 and any other mode to 0.
                        command.Parameters.Add(new SqlParameter("@requireAll", SqlDbType.Bit) { Value = (mode == CloseCarrierTrackingNumbersMode.RequireAll ? 1 : 0) });
                        command.Parameters.Add(new SqlParameter("@closeReference1", SqlDbType.VarChar) { Value = closeReference1 });
                        command.Parameters.Add(new SqlParameter("@closeReference2", SqlDbType.VarChar) { Value = closeReference2 });
                        command.Parameters.Add(new SqlParameter("@trackingNumbers", SqlDbType.Structured) { Value = trackingNumberTable });

                        // The timeout comes from configuration on every call; see CommandTimeout.
                        command.CommandTimeout = CommandTimeout;

                        using (var reader = command.ExecuteReader())
                        {
                            //first result is returned status - which is just the validation codes about carriers/site mistmatches, etc.  Process that before moving to second result
                            subsetId = 0;
                            // Rows with code "000" (compared case-insensitively) are skipped. The
                            // first other code throws from ProcessStandardTrackingNumberStatus,
                            // which abandons the reader and the second result set.
                            while (reader.Read())
                            {
                                if (string.Compare(reader["Code"].ToString(), "000", true) != 0)
                                {
                                    ProcessStandardTrackingNumberStatus(reader["Code"].ToString(), reader["Description"].ToString(), reader["TrackingNumber"].ToString(), reader["CurrentStatus"].ToString());
                                }
                            }
                            List<AccountIdentifier> accounts = new List<AccountIdentifier>();
                            // Without a second result set, the method returns an empty list and
                            // subsetId stays 0.
                            if (reader.NextResult())
                            {
                                while (reader.Read())
                                {
                                    // The subset id is read from the first row only; SubsetId
                                    // values on later rows are ignored.
                                    if (subsetId == 0)
                                    {
                                        subsetId = ShipmentHelpers.fr(reader["SubsetId"]);
                                    }
                                    // As in GetCloseAccounts, site and carrier come from the
                                    // arguments, not from the row.
                                    accounts.Add(new AccountIdentifier { SiteName = siteName, CarrierAbbreviation = carrierAbbreviation, SiteAccountNumber = reader["AccountNumber"].ToString() });
                                }
                            }
                            return accounts;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps a procedure code to a thrown exception. A null or empty code and "000" return
        /// quietly. Code "300" carries no detail, while other known codes pass the tracking number
        /// and status. An unknown code such as "999" with description "bad" produces the
        /// unexpected-error exception with text "999 bad".
        /// </summary>
        private static void ProcessStandardTrackingNumberStatus(string code, string description, string trackingField, string statusField)
        {
            switch (code ?? string.Empty)
            {
                case "100": throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Closing.ClosingTrackingNumbersMultipleCarriers, trackingField + " " + statusField);
                case "110": throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Closing.ClosingTrackingNumbersCarrierMismatch, trackingField + " " + statusField);
                case "200": throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Closing.ClosingTrackingNumbersMultipleSites, trackingField + " " + statusField);
                case "210": throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Closing.ClosingTrackingNumbersSiteMistmatch, trackingField + " " + statusField);
                case "300": throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Closing.ClosingTrackingNumbersNoTrackingNumbersFound);
                case "310": throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Closing.ClosingTrackingNumbersNotValid, trackingField + " " + statusField);
                case "":
                case "000": break;  //no actual error - bracnh really should never be hit
                default: throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Closing.ClosingTrackingNumbersUnexpectedError, code + " " + description);
            }
        }

        /// <summary>
        /// Reads the app setting on every access with no caching, so a configuration change applies
        /// on the next command.
        /// </summary>
        private static int CommandTimeout
        {
            get
            {
                string commandTimeout = ConfigurationManager.AppSettings["DatabaseClientReaderCommandTimeout"];
                int timeout;
                // The value falls back to 120 seconds when the setting is missing or not an
                // integer. For example, "solmeren" gives 120 and "300" gives 300.
                return (!string.IsNullOrEmpty(commandTimeout) && int.TryParse(commandTimeout, out timeout)) ? timeout : 120;
            }
        }
        #endregion
    }
}
