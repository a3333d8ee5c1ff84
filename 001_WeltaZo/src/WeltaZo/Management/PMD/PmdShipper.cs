/*
 * Gathers the per-package data for a PMD close in a single query. The query takes every non-voided
 * package in the given close for one account at one site, with its ship-to address and weight, and
 * with reference and description fields picked by that account's PMD settings. It also reports the
 * package's special services. GetCloseData runs the query and fills the caller's DataTable, whose
 * columns are named by the query's aliases.
 */
using System.Data;

using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;

using WeltaZo.Management.PMD;

using WeltaZo.Data;

namespace WeltaZo.Management.PMD
{
    /// <summary>
    /// Static only; the private constructor below prevents instances.
    /// </summary>
    internal sealed class PmdShipper
    {
        #region Constructor
        private PmdShipper() { }
        #endregion


        #region Methods
        /// <summary>
        /// Fills results with rows for packages that have close number closeNumber, belong to a
        /// shipment whose site account has number accountNumber at siteName, and use a carrier
        /// service of the carrier abbreviated PMD; voided packages are left out. Each special
        /// service is a left join, so a package without one still appears: a missing Delivery Note
        /// gives an empty note, a missing Declared Value gives 0, and notes reads 'Signature
        /// required' only when that service is present. service_type is 'Saturday' whenever
        /// Saturday Delivery is present, even with service code SD. Otherwise it is 'SameDay' for
        /// SD and 'NextDay' for everything else.
        /// </summary>
        public static void GetCloseData(System.Data.DataTable results, string siteName, string closeNumber, string accountNumber)
        {
            // order_alias and description take their value from whichever column the account's
            // ReferenceField1 and ProductDescriptionRefField settings name, cut to 25 and 64
            // characters. For example, ReferenceField1 = 'rstShipments.ReferenceS1' with a
            // 30-character ReferenceS1 yields its first 25 characters. An unlisted or NULL setting
            // falls back to the order number or the account's ProductDescription, and an empty
            // setting counts as NULL because the save methods store empty as NULL. The ZIP is cut
            // to five characters and the weight is rounded to two decimal places.
            string columns = @"select 
	rstOrders.OrderNumber as auth, 
	case rstSiteAccountPMD.ReferenceField1
		when 'rstOrders.OrderNumber' then substring(rstOrders.OrderNumber,1,25)
		when 'rstShipments.FromReference' then substring(rstShipments.FromReference,1,25)
		when 'rstShipments.InternalShipmentNumber' then substring(rstShipments.InternalShipmentNumber,1,25)
		when 'rstShipments.ProductCode' then substring(rstShipments.ProductCode,1,25)
		when 'rstShipments.ReferenceS1' then substring(rstShipments.ReferenceS1,1,25)
		when 'rstShipments.ReferenceS2' then substring(rstShipments.ReferenceS2,1,25)
		when 'rstShipments.ReferenceS3' then substring(rstShipments.ReferenceS3,1,25)
		when 'rstShipments.ReferenceS4' then substring(rstShipments.ReferenceS4,1,25)
		when 'rstShipments.ShipmentNumber' then substring(rstShipments.ShipmentNumber,1,25)
		when 'rstShipments.ShipToCustomer' then substring(rstShipments.ShipToCustomer,1,25)
		when 'rstShipments.ShipToReference' then substring(rstShipments.ShipToReference,1,25)
		when 'rstPackages.PackageNumber' then substring(rstPackages.PackageNumber,1,25)
		when 'rstPackages.ReferenceP1' then substring(rstPackages.ReferenceP1,1,25)
		when 'rstPackages.ReferenceP2' then substring(rstPackages.ReferenceP2,1,25)
		else rstOrders.OrderNumber
	end as order_alias,
	rstPackages.TrackingNumber as reference,
	rstShipments.ShipToCompany as stop2_Name,
	rstShipments.ShipToAddress1 as stop2_address,
	rstShipments.ShipToAddress2 as stop2_room,
	rstShipments.ShipToCity as stop2_city,
	rstShipments.ShipToState as stop2_state,
	substring(rstShipments.ShipToZip,1,5) as stop2_zip,
	rstShipments.ShipToPhone as stop2_phone,
	rstShipments.ShipToContact as stop2_see,
	coalesce(DeliveryNote.Note,'') as stop2_note, 
	round(rstPackages.ActualWeight,2) as [weight],
	case rstSiteAccountPMD.ProductDescriptionRefField
		when 'rstOrders.OrderNumber' then substring(rstOrders.OrderNumber,1,64)
		when 'rstShipments.FromReference' then substring(rstShipments.FromReference,1,64)
		when 'rstShipments.InternalShipmentNumber' then substring(rstShipments.InternalShipmentNumber,1,64)
		when 'rstShipments.ProductCode' then substring(rstShipments.ProductCode,1,64)
		when 'rstShipments.ReferenceS1' then substring(rstShipments.ReferenceS1,1,64)
		when 'rstShipments.ReferenceS2' then substring(rstShipments.ReferenceS2,1,64)
		when 'rstShipments.ReferenceS3' then substring(rstShipments.ReferenceS3,1,64)
		when 'rstShipments.ReferenceS4' then substring(rstShipments.ReferenceS4,1,64)
		when 'rstShipments.ShipmentNumber' then substring(rstShipments.ShipmentNumber,1,64)
		when 'rstShipments.ShipToCustomer' then substring(rstShipments.ShipToCustomer,1,64)
		when 'rstShipments.ShipToReference' then substring(rstShipments.ShipToReference,1,64)
		when 'rstPackages.PackageNumber' then substring(rstPackages.PackageNumber,1,64)
		when 'rstPackages.ReferenceP1' then substring(rstPackages.ReferenceP1,1,64)
		when 'rstPackages.ReferenceP2' then substring(rstPackages.ReferenceP2,1,64)
		else rstSiteAccountPMD.ProductDescription
	end as [description],
	case 
		when SaturdayDelivery.Applied is not null then 'Saturday' 
		when ServiceTypeCode  = 'SD' then 'SameDay' 
		else 'NextDay'
	end as service_type,  
	coalesce(DeclaredValue.Amount,0) as declaredvalue,
	case when SignatureRequired.Applied is not null then 'Signature required' else '' end  as notes 
from 
	rstSites (nolock)
	inner join rstOrders (nolock) on SiteId = rstOrders.Site_Id and SiteName = ?
	inner join rstShipments (nolock) on OrderId = rstShipments.Order_Id 
	inner join rstPackages (nolock) on ShipmentId = rstPackages.Shipment_Id and VoidNumber is null and CloseNumber = ?
	inner join rstSiteAccounts (nolock) on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id and AccountNumber = ?
	inner join rstSiteAccountPMD (nolock) on SiteAccountId = rstSiteAccountPMD.SiteAccount_Id 
	inner join rstCarrierServices (nolock) on CarrierServiceId = rstShipments.CarrierService_ID 
	inner join rstCarriers (nolock) on CarrierID = rstCarrierServices.Carrier_Id and CarrierAbbreviation = 'PMD'
	left join 
    (
        Select 
            PackageId,
            SSValue3 as Note
        from 
            rstPackages (nolock)
            inner join rstPackageSpecialServices (nolock) on PackageId = Package_Id 
            inner join rstSpecialServices (nolock) on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id and SpecialServiceName = 'Delivery Note'
    ) DeliveryNote on rstPackages.PackageId = DeliveryNote.PackageId
    left join 
    (
        Select 
            PackageId,
            cast(SSAmount as decimal(8,2)) as Amount	
        from 
            rstPackages (nolock)
            inner join rstPackageSpecialServices (nolock) on PackageId = Package_Id 
            inner join rstSpecialServices (nolock) on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id and SpecialServiceName = 'Declared Value'
    ) DeclaredValue on rstPackages.PackageId = DeclaredValue.PackageId
	left join 
	(
		Select 
			PackageId,
			1 as Applied
		from 
			rstPackages (nolock)
			inner join rstPackageSpecialServices (nolock) on PackageId = Package_Id 
			inner join rstSpecialServices (nolock) on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id and SpecialServiceName = 'Signature Required'
	) SignatureRequired on rstPackages.PackageId = SignatureRequired.PackageId
    left join 
    (
	    Select 
		    PackageId,
		    1 as Applied
	    from 
		    rstPackages (nolock)
		    inner join rstPackageSpecialServices (nolock) on PackageId = Package_Id 
		    inner join rstSpecialServices (nolock) on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id and SpecialServiceName = 'Saturday Delivery'
    ) SaturdayDelivery on rstPackages.PackageId = SaturdayDelivery.PackageID
                        ";

            // Added in placeholder order: site name, close number, account number; the carrier is
            // fixed in the SQL as 'PMD'.
            StatementParameters parameters = new StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@CloseNumber", closeNumber);
            parameters.Add("@AccountNumber", accountNumber);

            // Database.Fill runs the query and loads its rows into the caller's table.
            Database.Fill(DataSources.WeltaZo, results, columns, parameters);
        }
        #endregion
    }

}
