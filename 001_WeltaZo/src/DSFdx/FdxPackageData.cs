/*
 * Sets the invoice number on closed packages from one close run of an FDX account. The update
 * joins site, orders, shipments and packages with Status 'CLOSE' and the given close number. It
 * keeps only shipments on the named account whose FDX MeterType is 'FSMS' or NULL, since IsNull
 * maps NULL to 'FSMS'.
 */
using Bx;
using WeltaZo.Data;
using WeltaZo.Integration.Resources;
using System.Data;
using at;
namespace DSFdx
{
    internal sealed class FdxPackageData
    {
        private FdxPackageData()
        {
        }

        static FdxPackageData()
        {
        }

        public static void UpdateInvoiceNumber(string siteName, string accountNumber, string closeNumber, string invoiceNumber)
        {
            const string sql = @"update rstPackages set 
	InvoiceNumber = ?
from
    rstSites 
    inner join rstOrders on rstSites.SiteID = rstOrders.Site_Id and SiteName = ?
    inner join rstShipments on OrderId = Order_Id 
    inner join rstPackages on ShipmentId = Shipment_Id and [Status] = 'CLOSE' and CloseNumber = ? 
	inner join 
	(
		select 
			SiteID,
			SiteAccountID
		from 
			rstSites 
			inner join rstSiteAccounts on SiteID = rstSiteAccounts.Site_ID and AccountNumber = ?
			inner join rstSiteAccountFDX on SiteAccount_ID = SiteAccountID and IsNull(MeterType,'FSMS') = 'FSMS'
	) t1 on rstShipments.SiteAccount_Id = t1.SiteAccountID and rstSites.SiteID = t1.SiteID
                            ";

            var parameters = new StatementParameters();
            // A null invoice number is stored as "0". The Add order matches the markers: invoice,
            // site, close number, account. The statement runs under ReadUncommitted.
            parameters.Add("@invoiceNumber", invoiceNumber ?? "0");
            parameters.Add("@siteName", siteName);
            parameters.Add("@closeNumber", closeNumber.NullIfEmpty());
            parameters.Add("@accountNumber", accountNumber);

            Database.ExecuteNonQuery(DataSources.WeltaZo, sql, parameters, true, IsolationLevel.ReadUncommitted);
        }
    }
}
