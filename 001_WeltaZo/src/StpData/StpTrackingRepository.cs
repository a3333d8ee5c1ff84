/*
 * Reads the return tracking numbers for an account's close and turns them into GUIDs. Both static
 * lookups bind positional parameters, run a reader, and copy each non-empty value that parses as a
 * GUID into a list, dropping the rest. No rows gives an empty list, not null. The first lookup
 * takes closed, unvoided packages. The second takes only STP shipments on today's shipping day
 * whose from-address is the site's own address.
 */
using System;
using System.Collections.Generic;
using Bx;
using WeltaZo.Integration.Resources;
using System.Linq;
using at;
using WeltaZo.Data;

namespace StpData
{
	sealed class StpTrackingRepository
	{
		static StpTrackingRepository() { }
		StpTrackingRepository() { }

		public static IEnumerable<Guid> GetClosedTrackingNumbers(string siteName, string closeNumber, string accountNumber)
		{
			const string sql = @"select 
	ReturnTrackingNumber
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

			var parameters = new StatementParameters();
			// Values bind to the ? marks by position, so this order (site, account, close) must
			// match the where clause.
			parameters.Add("@siteName", siteName);
			parameters.Add("@accountNumber", accountNumber);
			parameters.Add("@closeNumber", App.Shipping.Support.ShipmentHelpers.fr(closeNumber));

			using (var reader = Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
			{
				var trackingNumbers = new List<Guid>();

				while (reader.Read())
				{
					// A database null reads as an empty string here, so the length check skips it.
					var trackingId = reader[0].ToString();
					if (trackingId.Length > 0)
					{
						try
						{
							// Malformed text makes the Guid constructor throw, and the catches
							// below drop it, so one bad row does not fail the whole read.
							trackingNumbers.Add(new Guid(trackingId));
						}
						catch (FormatException)
						{
						}
						catch (OverflowException)
						{
						}
					}
				}

				// The list is complete before the reader is disposed, so callers can enumerate it
				// freely.
				return trackingNumbers;
			}
		}

		public static IEnumerable<Guid> GetTodaysSiteAddressTrackingNumbers(string siteName, string closeNumber, string accountNumber)
		{
			// ShippingDay_ID is compared with the server's current date as yyyyMMdd digits
			// (convert style 112). ZIP codes match on their first five characters, so a ZIP+4
			// value still equals a five-digit site ZIP.
			const string sql = @"
                            select 
	                            ReturnTrackingNumber
                            from 
	                            rstSites (nolock)
	                            inner join rstOrders (nolock) on SiteId = rstOrders.Site_Id and SiteName = ?
	                            inner join rstShipments (nolock) on OrderId = rstShipments.Order_Id 
	                            inner join rstPackages (nolock) on ShipmentId = rstPackages.Shipment_Id and VoidNumber is null and CloseNumber = ?
	                            inner join rstSiteAccounts (nolock) on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id and AccountNumber = ?
	                            inner join rstCarrierServices (nolock) on CarrierServiceId = rstShipments.CarrierService_ID 
	                            inner join rstCarriers (nolock) on CarrierID = rstCarrierServices.Carrier_Id and CarrierAbbreviation = 'STP'
                            where 
                                ShippingDay_ID = cast(convert(varchar(10),getdate(),112) as int) and 
	                            FromAddress1 = rstSites.SiteAddress1 and 
	                            FromCity = rstSites.SiteCity and 
	                            FromState = rstSites.SiteState and 
	                            LEFT(FromZip,5) = LEFT(rstSites.SiteZip,5)
                            ;
                        ";

			var parameters = new StatementParameters();
			parameters.Add("@siteName", siteName);
			parameters.Add("@closeNumber", App.Shipping.Support.ShipmentHelpers.fr(closeNumber));
			// Here the order is site, close, account, which matches the ? marks in the joins
			// rather than the first query's order.
			parameters.Add("@accountNumber", accountNumber);

			using (var reader = Database.ExecuteReader(DataSources.WeltaZo, sql, parameters))
			{
				var trackingNumbers = new List<Guid>();

				while (reader.Read())
				{
					var trackingId = reader[0].ToString();
					if (trackingId.Length > 0)
					{
						try
						{
							trackingNumbers.Add(new Guid(trackingId));
						}
						catch (FormatException)
						{
						}
						catch (OverflowException)
						{
						}
					}
				}

				return trackingNumbers;
			}
		}
	}
}
