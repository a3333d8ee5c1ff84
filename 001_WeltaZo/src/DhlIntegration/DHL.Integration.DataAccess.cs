using System.Collections.Generic;
using System.Data;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using Database;
using Utilities;
#endif
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace DhlIntegration
{
    /// <summary>
    /// Provides a wrapper to DHL database functionality.
    /// </summary>
    internal sealed class DhlDataAccess
    {
        /// <summary>
        /// Prevents a default instance of the <see cref="DhlDataAccess"/> class from being created.
        /// </summary>
        private DhlDataAccess()
        {
        }

        /// <summary>
        /// Updated the package tracking number in the database, typically after the value
        /// has been fetched from the carrier.
        /// </summary>
        /// <param name="packageId">The ID of the package.</param>
        /// <param name="trackingNumber">The value to set for the tracking number.</param>
        public static void UpdateTrackingNumber(int packageId, string trackingNumber)
        {
            // The table hints hold the update lock on the row until the transaction ends.
            string sql = "update rstPackages WITH (UPDLOCK, HOLDLOCK) set TrackingNumber = ? where PackageID = ?";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@trackingNumber", trackingNumber);
            parameters.Add("@packageId", packageId);

            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true);
        }

        /// <summary>
        /// Updated the package tracking number in the database, typically after the value
        /// has been fetched from the carrier.
        /// </summary>
        /// <param name="packageId">The ID of the package.</param>
        /// <param name="trackingNumber">The value to set for the tracking number.</param>
        /// <param name="alTrackingNumber">The value to set for the alt-tracking number.</param>
        public static void UpdateTrackingNumber(int packageId, string trackingNumber, string alTrackingNumber)
        {
            // The second value is written to ReturnTrackingNumber; binding is by position, so
            // parameter order must follow the SQL.
            string sql = "update rstPackages WITH (UPDLOCK, HOLDLOCK) set TrackingNumber = ?, ReturnTrackingNumber = ? where PackageID = ?";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@trackingNumber", trackingNumber);
            parameters.Add("@altTrackingNumber", alTrackingNumber);
            parameters.Add("@packageId", packageId);

            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true);
        }


        /// <summary>
        /// Gets the package commodity information for the package.
        /// </summary>
        /// <param name="siteName">The name of the site to get the commodity information.</param>
        /// <returns>A dictionary containing the commodity information.</returns>
        public static Dictionary<string, string> GetCommodityInformation(string siteName)
        {
            Dictionary<string, string> commodityInformation = new Dictionary<string, string>();

            // Unlike the other queries this uses a named @siteName placeholder.
            string sql = @"select distinct
	FieldName, 
	FieldValue 
from 
	rstSites
	inner join rstSiteCarrierDefaults on SiteId = Site_Id and SiteName = @siteName
	inner join rstObjectTypes on ObjectTypeId = ObjectType_Id and ObjectTypeCode = 'Commodity'
	inner join rstCarriers on CarrierId = Carrier_Id and CarrierAbbreviation = 'DHL'";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@siteName", siteName);

            using (Bx.DatabaseClient dbHelper = new Bx.DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = dbHelper.ExecuteReader(sql, parameters))
                {
                    while (reader.Read())
                    {
                        // When the same field name appears with different values, only the first
                        // one read is kept, so the result depends on row order.
                        string key = reader[0].ToString();
                        
                        if (!commodityInformation.ContainsKey(key))
                        {
                            commodityInformation.Add(key, reader[1].ToString());
                        }
                    }
                }

                return commodityInformation;
            }
        }

        /// <summary>
        /// Gets the return tracking numbers of the closed packages for the site account.
        /// </summary>
        /// <param name="siteName">The name of the site.</param>
        /// <param name="closeNumber">The close number of the site.</param>
        /// <param name="accountNumber">The account number.</param>
        /// <returns>The tracking numbers.</returns>
        public static IEnumerable<string> GetReturnTrackingNumbers(string siteName, string closeNumber, string accountNumber)
        {
            // Reads without locks, so uncommitted rows can appear; the excluded ActualService
            // codes leave those packages out of the result.
            string sql = @"select 
	ReturnTrackingNumber
from 
    rstShipments (nolock) 
    inner join rstPackages (nolock) on ShipmentId = rstPackages.Shipment_Id  and rstPackages.[Status] = 'CLOSE' and VoidNumber is null 
    inner join rstSiteAccounts (nolock) on SiteAccountID = rstShipments.SiteAccount_ID 
    inner join rstSiteCarriers (nolock) on SiteCarrierID = rstSiteAccounts.SiteCarrier_ID 
    inner join rstCarriers (nolock) on CarrierId = rstSiteCarriers.Carrier_Id 
    inner join rstSites (nolock) on SiteID = rstSiteCarriers.Site_ID and SiteID = rstSiteAccounts.Site_ID
    where
    ActualService not in ('DHLSMPRG','DHLSMPRP','DHLSMPRL') and                                     
    SiteName = ? and 
    AccountNumber = ? and 
    CloseNumber = ?
;
                        ";

            // Parameters are added in SQL order, site name, account number, close number, not the
            // method's argument order.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@siteName", siteName);
            parameters.Add("@accountNumber", accountNumber);
            parameters.Add("@closeNumber", closeNumber);

            using (IDataReader reader = Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
            {
                List<string> trackingNumbers = new List<string>();
                while (reader.Read())
                {
                    string value = reader[0].ToString();
                    // Packages without a return tracking number are skipped, so the result can be
                    // empty but never holds null or empty strings.
                    if (!string.IsNullOrEmpty(value))
                    {
                        trackingNumbers.Add(value);
                    }
                }

                return trackingNumbers;
            }
        }

        /// <summary>
        /// Sets the close-manifest's ID.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="closeNumber">The close-number of the manifest.</param>
        /// <param name="manifestId">The ID of the manifest stored at DHL.</param>
        public static void SetCloseManifestId(Account account, int closeNumber, string manifestId)
        {
            SetCloseManifestId(account, closeNumber.ToString(), manifestId);
        }

        /// <summary>
        /// Sets the close-manifest's ID.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="closeNumber">The close-number of the manifest.</param>
        /// <param name="manifestId">The ID of the manifest stored at DHL.</param>
        public static void SetCloseManifestId(Account account, string closeNumber, string manifestId)
        {
            string sql = @"update rstCloseSummary set 
	CloseReference1 = ?
where 
	SiteName = ? and 
	CarrierAbbreviation = ? and 
	AccountNumber = ? and 
	CloseNumber = ?;
";

            StatementParameters parameters = new StatementParameters();
            // The manifest id is cut to 64 characters before storage, so GetCloseManifestId may
            // return a shortened value.
            parameters.Add("@CloseReference1", manifestId != null && manifestId.Length > 64 ? manifestId.Substring(0, 64) : manifestId);
            parameters.Add("@SiteName", account.SiteName);
            parameters.Add("@CarrierAbbreviation", account.CarrierAbbreviation);
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CloseNumber", closeNumber);

            // Runs at ReadCommitted; if no close summary row matches, nothing is updated and no
            // error is raised.
            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, System.Data.IsolationLevel.ReadCommitted);
        }

        /// <summary>
        /// Gets the close-manifest's ID.
        /// </summary>
        /// <param name="account">The account.</param>
        /// <param name="closeNumber">The close-number of the manifest.</param>
        /// <returns>The ID of the manifest stored at DHL.</returns>
        public static string GetCloseManifestId(Account account, string closeNumber)
        {
            string sql = @"select top 1
	CloseReference1 
from 
	rstCloseSummary (nolock)
where 
	SiteName = ? and 
	CarrierAbbreviation = ? and 
	AccountNumber = ? and 
	CloseNumber = ?;
";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", account.SiteName);
            parameters.Add("@CarrierAbbreviation", account.CarrierAbbreviation);
            parameters.Add("@AccountNumber", account.AccountNumber);
            parameters.Add("@CloseNumber", closeNumber);

            object result = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);
            if (result == null || result == System.DBNull.Value)
            {
                // A missing row or a null reference both give an empty string, never null.
                return string.Empty;
            }

            return result.ToString();
        }
    }
}
