/*
 * Reads close data for UMI shipments: the delivery-confirmation tracking numbers of one close, and
 * the latest close time in that close. Both queries select non-voided packages by site name, close
 * number and account number through orders, shipments and site accounts, binding those three
 * values in that order to unnamed ? markers. Members are static and share no state.
 */
using System;
using System.Data;
using System.Linq;
using Bx;
using WeltaZo.Integration.Resources;
using WeltaZo.Data;

namespace WeltaZo.DataAccess
{
    internal sealed class UmiTrackingDataAccess
    {
        /// <summary>
        /// Private constructor, so the class is used only through its static methods.
        /// </summary>
        private UmiTrackingDataAccess() { }

        /// <summary>
        /// Loads into the caller's results table the TrackingNumber of each non-voided package in
        /// the close whose shipment uses a carrier abbreviated 'UMI', whose account has a UMI
        /// settings row, and whose package carries the 'Delivery Confirmation' special service.
        /// </summary>
        public static void GetDeliveryConfirmationTrackingNumbers(DataTable results, string siteName, string closeNumber, string accountNumber)
        {
            var sql = @"
                            select 
	                            TrackingNumber
                            from 
	                            rstSites
	                            inner join rstOrders on SiteId = rstOrders.Site_Id and SiteName = ?
	                            inner join rstShipments on OrderId = rstShipments.Order_Id 
	                            inner join rstPackages on ShipmentId = rstPackages.Shipment_Id and VoidNumber is null and CloseNumber = ?
	                            inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id and AccountNumber = ?
	                            inner join rstSiteAccountUMI on SiteAccountId = rstSiteAccountUMI.SiteAccount_Id 
	                            inner join rstCarrierServices on CarrierServiceId = rstShipments.CarrierService_ID 
	                            inner join rstCarriers on CarrierID = rstCarrierServices.Carrier_Id and CarrierAbbreviation = 'UMI'
	                            inner join rstPackageSpecialServices on PackageId = Package_Id 
                                inner join rstSpecialServices on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id and SpecialServiceName = 'Delivery Confirmation'
                        ";

            var parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@CloseNumber", closeNumber);
            parameters.Add("@AccountNumber", accountNumber);

            Database.Fill(DataSources.WeltaZo, results, sql, parameters);
        }

        /// <summary>
        /// MAX returns NULL when no package matches, which becomes null here; a value whose text
        /// DateTime.TryParse cannot read in the current culture also gives null.
        /// </summary>
        public static DateTime? GetCloseDateTime(string siteName, string closeNumber, string accountNumber)
        {
            var sql = @"
                        select 
	                        Max(CloseDateTime)
                        from 
	                        rstSites 
	                        inner join rstOrders on SiteId = rstOrders.Site_Id and SiteName = ? 
	                        inner join rstShipments on OrderId = Order_Id 
	                        inner join rstPackages on ShipmentId = Shipment_Id and CloseNumber = ? and VoidNumber is null
	                        inner join rstSiteAccounts on SiteAccountId = SiteAccount_Id and SiteId = rstSiteAccounts.Site_ID and AccountNumber = ?
                        ";

            var parameters = new StatementParameters();
            parameters.Add("@siteName", siteName);
            parameters.Add("@closeNumber", closeNumber);
            parameters.Add("@accountNumber", accountNumber);

            var data = Database.ExecuteScalar(DataSources.WeltaZo, sql, parameters);

            if (data == null || data == DBNull.Value)
            {
                return null;
            }
            else
            {
                if (DateTime.TryParse(data.ToString(), out var result))
                {
                    return result;
                }

                return null;
            }
        }
    }
}
