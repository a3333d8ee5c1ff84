/*
 * Builds close-out manifest data for the carrier abbreviated 'CAL'. A single static call runs one
 * SQL Server query and fills a caller-supplied DataTable. The query joins site, order, shipment,
 * package, site-account and carrier tables. It then left-joins one subquery per special service
 * (instructions, insurance, three kinds of signature, Saturday delivery, third-party billing, COD)
 * to flatten those into columns. Text columns are cut to fixed widths with substring. The rows are
 * filtered by the three caller values bound to the query's ? placeholders.
 */
using Bx;
using WeltaZo.Integration.Resources;
using System.Data;

namespace dtZ
{
    /// <summary>
    /// Sealed and stateless; Cj is its only operation.
    /// </summary>
    internal sealed class bfm
    {
        static bfm()
        {
        }
        /// <summary>
        /// Private, so no instance can be made; callers go through the static Cj.
        /// </summary>
        private bfm()
        {
        }

        /// <summary>
        /// Adds no checks of its own: the three strings go straight into the query as parameters,
        /// so values that match nothing just give no rows. A package qualifies only if it is not
        /// voided (VoidNumber is null) and is in the given close. Its shipment must be billed to
        /// the given account at the named site and use a service of carrier 'CAL'. That site
        /// account must also have a row in rstSiteAccountCAL. ShipDate uses style 101 (mm/dd/yyyy),
        /// and ShipFromName falls back to SiteName when SiteAlias is null or empty.
        /// </summary>
        public static void Cj(DataTable results, string siteName, string closeNumber, string accountNumber)
        {
            // Special services come from left joins, so a missing one gives null and coalesce
            // picks a default. SignatureRequired is 1 if any of the three signature services is on
            // the shipment, else 0. CODType is 2 for COD type 'M', 1 for any other type and 0 with
            // no COD, while COD itself stays null then. An 'LTR' service gives Letters 1 and
            // Pieces 0, any other service the reverse. WeightInPounds casts ShipWeight to int,
            // dropping any fraction (4.9 becomes 4). Reference copies the column named by the
            // account's ReferenceField, or is empty for any other name.
            var sql = @"select 
	convert(varchar(10),rstPackages.CloseDateTime,101) as ShipDate,
	substring(rstSiteAccounts.AccountNumber,1,7) as ShipperAccountNumber,
	substring(coalesce(NullIf(rstSites.SiteAlias,''),rstSites.SiteName),1,30) as ShipFromName,
	rstSites.SiteAddress1 as ShipFromStreetNumber,
    rstSites.SiteAddress1 as ShipFromStreetName,
    rstSites.SiteAddress2 as ShipFromSuite,
	substring(rstSites.SiteCity,1,25) as ShipFromCity,
	substring(rstSites.SiteZip,1,5) as ShipFromZipCode,
	substring(rstSites.SiteContact,1,30) as ShipFromContactName,
	rstSites.SitePhone as ShipFromPhoneNumber,
	substring(rstShipments.ShipToCompany,1,30) as ShipToCompanyName,
	rstShipments.ShipToAddress1 as ShipToStreetNumber, 
    rstShipments.ShipToAddress1 as ShipToStreetName, 
    rstShipments.ShipToAddress2 as ShipToSuite, 
	substring(rstShipments.ShipToCity,1,15) as ShipToCity,
	substring(rstShipments.ShipToZip,1,5) as ShipToZipCode,
	case rstSiteAccountCal.ReferenceField
		when 'rstOrders.OrderNumber' then substring(rstOrders.OrderNumber,1,50)
		when 'rstShipments.FromReference' then substring(rstShipments.FromReference,1,50)
		when 'rstShipments.InternalShipmentNumber' then substring(rstShipments.InternalShipmentNumber,1,50)
		when 'rstShipments.ProductCode' then substring(rstShipments.ProductCode,1,50)
		when 'rstShipments.ReferenceS1' then substring(rstShipments.ReferenceS1,1,50)
		when 'rstShipments.ReferenceS2' then substring(rstShipments.ReferenceS2,1,50)
		when 'rstShipments.ReferenceS3' then substring(rstShipments.ReferenceS3,1,50)
		when 'rstShipments.ReferenceS4' then substring(rstShipments.ReferenceS4,1,50)
		when 'rstShipments.ShipmentNumber' then substring(rstShipments.ShipmentNumber,1,50)
		when 'rstShipments.ShipToCustomer' then substring(rstShipments.ShipToCustomer,1,50)
		when 'rstShipments.ShipToReference' then substring(rstShipments.ShipToReference,1,50)
		when 'rstPackages.PackageNumber' then substring(rstPackages.PackageNumber,1,50)
		when 'rstPackages.ReferenceP1' then substring(rstPackages.ReferenceP1,1,50)
		when 'rstPackages.ReferenceP2' then substring(rstPackages.ReferenceP2,1,50)
		else Space(0)
	end as Reference,
	rstCarrierServices.ServiceTypeCode as [Service],
	substring(IsNull(SpecialInstructions.Instructions,''),1,40) as Instr1,
    Space(0) as Instr2,
	cast(ShipWeight as  int) as WeightInPounds,
	case when ServiceType <> 'LTR' then 1 else 0 end as Pieces,
	case when ServiceType = 'LTR' then 1 else 0 end as Letters,
	CollectOnDelivery.Amount as COD,
	coalesce(Insurance.Amount,0) as DeclaredValueInsurance,
	coalesce(SignatureRequired.Selected,AdultSignatureRequired.Selected,ResidentialSignatureRequired.Selected,0) as SignatureRequired,
	coalesce(SaturdayDelivery.Selected,0) as SaturdayDelivery,
	rstPackages.TrackingNumber,
	rstShipments.ShipToPhone as DeliveryPhoneNumber,
	coalesce(ThirdPartyBilling.AccountNumber,'0') as ThirdPartyBillingAccountNumber,
	case 
		when CollectOnDelivery.TypeValue is not null and CollectOnDelivery.TypeValue = 'M' then 2 
		when  CollectOnDelivery.TypeValue is not null and CollectOnDelivery.TypeValue <> 'M' then 1
		else 0 
	end as CODType,
	substring(rstShipments.ShipToContact,1,20) as ShipToContactName,
	rstShipments.ShipToState,
	rstSites.SiteState,
    Space(0) as Reference2,
    rstShipments.ShipToAddress1 as DeliveryAddressLine1,
    rstShipments.ShipToAddress2 as DeliveryAddressLine2,
    rstShipments.ShipToAddress3 as DeliveryAddressLine3,
    Space(0) as USPSBarcode,
    rstPackages.[Length] as DimLength,
    rstPackages.Width as DimWidth,
    rstPackages.Height as DimHeight,
    Space(0) as TrailerNumber,
    Space(0) as FulFillmentCentreNumber,
    Space(0) as ReservedNotUsed
from 
	rstSites (nolock)
	inner join rstOrders (nolock) on SiteId = rstOrders.Site_Id and SiteName = ?
	inner join rstShipments (nolock) on OrderId = rstShipments.Order_Id 
	inner join rstPackages (nolock) on ShipmentId = rstPackages.Shipment_Id and VoidNumber is null and CloseNumber = ? 
	inner join rstSiteAccounts (nolock) on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id and AccountNumber = ?
	inner join rstSiteAccountCAL (nolock) on SiteAccountId = rstSiteAccountCAL.SiteAccount_Id 
	inner join rstCarrierServices (nolock) on CarrierServiceId = rstShipments.CarrierService_ID 
	inner join rstCarriers (nolock) on CarrierID = rstCarrierServices.Carrier_Id and CarrierAbbreviation = 'CAL'
	left join 
		(
			Select 
				ShipmentId,
				SSValue3 as Instructions
			from 
				rstShipments 
				inner join rstShipmentSpecialServices (nolock) on ShipmentId = rstShipmentSpecialServices.Shipment_Id 
				inner join rstSpecialServices (nolock) on SpecialServiceId = rstShipmentSpecialServices.SpecialService_Id and SpecialServiceName = 'Special Instructions'
		) SpecialInstructions on rstShipments.ShipmentId = SpecialInstructions.ShipmentId
	left join 
		(
			Select 
				PackageId,
				cast(SSAmount as decimal(8,2)) as Amount	
			from 
				rstPackages 
				inner join rstPackageSpecialServices (nolock) on PackageId = Package_Id 
				inner join rstSpecialServices (nolock) on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id and SpecialServiceName = 'Insurance'
		) Insurance on rstPackages.PackageId = Insurance.PackageId
	left join 
		(
			Select 
				ShipmentId,
				1 as Selected
			from 
				rstShipments 
				inner join rstShipmentSpecialServices (nolock) on ShipmentId = rstShipmentSpecialServices.Shipment_Id 
				inner join rstSpecialServices (nolock) on SpecialServiceId = rstShipmentSpecialServices.SpecialService_Id and SpecialServiceName = 'Signature Required'
		) SignatureRequired on rstShipments.ShipmentId = SignatureRequired.ShipmentId
    left join 
		(
			Select 
				ShipmentId,
				1 as Selected
			from 
				rstShipments 
				inner join rstShipmentSpecialServices (nolock) on ShipmentId = rstShipmentSpecialServices.Shipment_Id 
				inner join rstSpecialServices (nolock) on SpecialServiceId = rstShipmentSpecialServices.SpecialService_Id and SpecialServiceName = 'Adult Signature Required'
		) AdultSignatureRequired on rstShipments.ShipmentId = AdultSignatureRequired.ShipmentId
    left join 
        (
            Select 
                ShipmentId,
                1 as Selected
            from 
                rstShipments 
                inner join rstShipmentSpecialServices (nolock) on ShipmentId = rstShipmentSpecialServices.Shipment_Id 
                inner join rstSpecialServices (nolock) on SpecialServiceId = rstShipmentSpecialServices.SpecialService_Id and SpecialServiceName = 'Residential Signature Required'
        ) ResidentialSignatureRequired on rstShipments.ShipmentId = ResidentialSignatureRequired.ShipmentId	                            
    left join 
		(
			Select 
				PackageId,
				1 as Selected	
			from 
				rstPackages 
				inner join rstPackageSpecialServices (nolock) on PackageId = Package_Id 
				inner join rstSpecialServices (nolock) on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id and SpecialServiceName = 'Saturday Delivery'
		) SaturdayDelivery on rstPackages.PackageId = SaturdayDelivery.PackageId
	left join 
		(
			Select 
				ShipmentId,
				SSValue2 as AccountNumber
			from 
				rstShipments 
				inner join rstShipmentSpecialServices (nolock) on ShipmentId = rstShipmentSpecialServices.Shipment_Id 
				inner join rstSpecialServices (nolock) on SpecialServiceId = rstShipmentSpecialServices.SpecialService_Id and SpecialServiceName = 'Billing Options'
				inner join rstSpecialServicesTypes (nolock) on SpecialServiceTypeId = rstShipmentSpecialServices.SpecialServiceType_Id and SpecialServiceId = rstSpecialServicesTypes.SpecialService_ID 
			where 
				rstSpecialServicesTypes.TypeValue = 'T'
		) ThirdPartyBilling on rstShipments.ShipmentId = ThirdPartyBilling.ShipmentId
	left join 
		(
			Select 
				PackageId,
				TypeValue,
				cast(SSAmount as decimal(8,2)) as Amount
			from 
				rstPackages 
				inner join rstPackageSpecialServices (nolock) on PackageId = Package_Id 
				inner join rstSpecialServices (nolock) on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id and SpecialServiceName = 'Collect On Delivery'
				inner join rstSpecialServicesTypes (nolock) on SpecialServiceTypeId = rstPackageSpecialServices.SpecialServiceType_Id and SpecialServiceId = rstSpecialServicesTypes.SpecialService_ID 
		) CollectOnDelivery on rstPackages.PackageId = CollectOnDelivery.PackageId
                        ";

            // The SQL's ? markers occur in the order site name, close number, account number,
            // which is the order of the Add calls below. The @ names do not appear in the SQL
            // text, so with positional markers, reordering either side would feed values into the
            // wrong filters.
            var parameters = new WeltaZo.Data.StatementParameters();
            parameters.Add("@SiteName", siteName);
            parameters.Add("@CloseNumber", closeNumber);
            parameters.Add("@AccountNumber", accountNumber);

            // Runs the query against the WeltaZo data source and leaves the result in results;
            // nothing is returned.
            WeltaZo.Data.Database.Fill(DataSources.WeltaZo, results, sql, parameters);
        }
    }
}
