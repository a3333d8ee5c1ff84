/*
 * Reads the tracking numbers of packages with CLOSE status and no void number, for one site,
 * account number and close number. It reaches those packages from shipments through joins on site
 * account, site carrier, carrier and site.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;

namespace Pos.Domain.Services.UnitOfWork.US
{
    internal sealed class USPSDataProvider
    {
        static USPSDataProvider()
        {
        }

        private USPSDataProvider()
        {
        }

        /// <summary>
        /// Returns a fully built list, so the reader is already closed when the caller iterates.
        /// Rows with a null or empty tracking number are dropped, and when nothing matches the list
        /// is empty.
        /// </summary>
        public static IEnumerable<String> GetVoidedTrackingNumbers(string siteName, string closeNumber, string accountNumber)
        {
            const string COMMAND = @"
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
            // Parameters are added in the same order as the ? placeholders: site name, account
            // number, close number.
            var commandParams = new StatementParameters();
            commandParams.Add("@siteName", siteName);
            commandParams.Add("@accountNumber", accountNumber);
            commandParams.Add("@closeNumber", closeNumber);
            using (IDataReader trackingNumbers = Database.ExecuteReader(DataSources.WeltaZo, COMMAND, commandParams))
            {
                var trackingNumbersCollection = new List<string>();
                while (trackingNumbers.Read())
                {
                    // Calling ToString on a DBNull column gives an empty string, which the next
                    // check filters out.
                    var temp = trackingNumbers[0].ToString();
                    if (!String.IsNullOrEmpty(temp))
                    {
                        trackingNumbersCollection.Add(temp);
                    }
                }
                return trackingNumbersCollection;
            }
        }
    }
}
