/*
 * Returns the tracking numbers of packages in a given close for a site and account, in two
 * variants. GetClosedTrackingNumbers takes packages already marked CLOSE, while
 * GetTrackingNumbersForClose takes END-carrier packages shipped today from the site's own address.
 * Both read every row into a list before the reader is disposed and drop empty tracking numbers.
 */
using Bx;
using System.Data;
using System.Collections.Generic;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Data;

namespace WeltaZo.End.Persistence
{
    internal sealed class TrackingNumberRepository
    {
        private TrackingNumberRepository()
        {
        }

        /// <summary>
        /// Get the tracking numbers of closed packages based on SiteName, CloseNumber, AccountNumber
        /// </summary>
        public static IEnumerable<string> GetClosedTrackingNumbers(string siteName, string closeNumber, string accountNumber)
        {
            #region Query
            // Reads with nolock hints, so it can see uncommitted rows. Packages must have status
            // CLOSE and no void number. rstCarriers is joined but no carrier is filtered, so
            // packages of any carrier on the account qualify.
            string query =
                @"
                            select 
	                                TrackingNumber
                                from 
                                    rstShipments (nolock) 
                                    inner join rstPackages (nolock) on ShipmentId = rstPackages.Shipment_Id  and rstPackages.[Status] = 'CLOSE' and VoidNumber is null 
                                    inner join rstSiteAccounts (nolock) on SiteAccountID = rstShipments.SiteAccount_ID 
                                    inner join rstSiteCarriers (nolock) on SiteCarrierID = rstSiteAccounts.SiteCarrier_ID 
                                    inner join rstCarriers (nolock) on CarrierId = rstSiteCarriers.Carrier_Id 
                                    inner join rstSites (nolock) on SiteID = rstSiteCarriers.Site_ID and SiteID = rstSiteAccounts.Site_ID
                                 where
                                    SiteName = ? and 
                                    AccountNumber = ? and 
                                    CloseNumber = ?
                            ;
                        ";
            #endregion
            // The markers are filled in the order site name, account number, close number.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@siteName",siteName);
            parameters.Add("@accountNumber",accountNumber);
            parameters.Add("@closeNumber",closeNumber);

            using(IDataReader dataReader = Database.ExecuteReader(DataSources.WeltaZo,query,parameters))
            {
                List<string> trackingNumbers = new List<string>();

                while(dataReader.Read())
                {
                    // A null TrackingNumber becomes an empty string through ToString and is then
                    // skipped by the length test.
                    string track = dataReader[0].ToString();
                    if (track.Length > 0) trackingNumbers.Add(track);
                }

                return trackingNumbers;
            }
        }

        /// <summary>
        /// Get the tracking numbers based on SiteName, Carrier, CloseNumber, AccountNumber
        /// </summary>
        public static IEnumerable<string> GetTrackingNumbersForClose(string siteName, string closeNumber, string accountNumber)
        {
            #region Query
            // Matches packages by close number and no void number, with no status condition, on
            // shipments of carrier END. A DATEDIFF of 0 days keeps shipments whose ship date falls
            // on the database server's current day. The from address must equal the site's first
            // address line, city and state, and the first five ZIP characters must agree, so
            // '12345-6789' matches a site ZIP of '12345'.
            string query =
                @"
                            select 
	                            TrackingNumber
                            from 
	                            rstSites
	                            inner join rstOrders on SiteId = rstOrders.Site_Id and SiteName = ?
	                            inner join rstShipments on OrderId = rstShipments.Order_Id 
	                            inner join rstPackages on ShipmentId = rstPackages.Shipment_Id and VoidNumber is null and CloseNumber = ?
	                            inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id and AccountNumber = ?
	                            inner join rstCarrierServices on CarrierServiceId = rstShipments.CarrierService_ID 
	                            inner join rstCarriers on CarrierID = rstCarrierServices.Carrier_Id and CarrierAbbreviation = 'END'
                            where 
                                DATEDIFF(d,ShipDateTime,getdate()) = 0 and
	                            FromAddress1 = rstSites.SiteAddress1 and 
	                            FromCity = rstSites.SiteCity and 
	                            FromState = rstSites.SiteState and 
	                            LEFT(FromZip,5) = LEFT(rstSites.SiteZip,5)
                            ;
                        ";
            #endregion

            // Marker order here is site name, close number, account number, unlike the other
            // method.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@siteName",siteName);
            parameters.Add("@closeNumber",closeNumber);
            parameters.Add("@accountNumber",accountNumber);

            using(IDataReader dataReader = Database.ExecuteReader(DataSources.WeltaZo,query,parameters))
            {
                List<string> trackingNumbers = new List<string>();

                while(dataReader.Read())
                {
                    // Empty values, including nulls turned into empty strings, are skipped as
                    // above.
                    string track = dataReader[0].ToString();
					if (track.Length > 0) trackingNumbers.Add(track);
                }

                return trackingNumbers;
            }
        }
    }
}
