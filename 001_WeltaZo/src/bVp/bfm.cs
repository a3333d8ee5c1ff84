/*
 * Builds one export row per package for a single site, close number and billing account, limited
 * to packages shipped with the LSO carrier. The class is static in practice: Cj, its one callable
 * member, holds a fixed SQL query, binds three caller values to it and passes both to
 * WeltaZo.Data.Database.Fill, which loads the rows into a DataTable the caller supplies. All
 * column values are computed inside the query. Special services on a package come in through
 * left-joined subqueries. Many output columns are fixed constants.
 */
using System;
using System.Data;
using Bx;
using WeltaZo.Integration.Resources;

namespace bVp
{
	/// <summary>
	/// Holds no state. Its work is done through the static Cj call, so it is used without creating
	/// an instance.
	/// </summary>
	internal sealed class bfm
	{
		/// <summary>
		/// The private constructor stops code outside the class from creating an instance, which
		/// fits a type whose only work is a static method.
		/// </summary>
		private bfm()
		{
		}

		static bfm()
		{
		}

		/// <summary>
		/// Returns nothing; the rows land in the results table passed in. A row is produced only
		/// when a package passes every join in the query. Its site must match siteName and its
		/// close number must match closeNumber. It must not be voided. Its shipment must be billed
		/// to accountNumber. That account must have an LSO settings row whose IsSimple is null or
		/// 0. Its service code must not be LSOP, and its carrier abbreviation must be LSO. If no
		/// package qualifies, the table gets no rows.
		/// </summary>
		public static void Cj(DataTable results, string siteName, string closeNumber, string accountNumber)
		{
			// Weights of 0.5 or less are sent as .5, and heavier ones are rounded up, so 0.3 gives
			// .5 and 2.1 gives 3. A Saturday Delivery service replaces the service code with 'S'.
			// Adult Signature Required maps to 'A', the other two signature services map to 'G',
			// and no signature service gives ''. Each BillingRef column reads whichever listed
			// column name the account's BillingReference setting holds, cut to 70 characters, or
			// empty otherwise. PickupTime keeps hh:mm of style 108, so 14:35:20 becomes 14:35.
			// ToZip keeps five characters, so 78701-1234 becomes 78701. A package with several
			// matching special services in one subquery appears once per match.
			string clause = 
@"select 
		rstPackages.TrackingNumber as AirBillNo,
		rstSiteAccounts.AccountNumber as BillToCustID,
		'B' as PaymentType,
		coalesce(SaturdayDelivery.ServiceType,rstCarrierServices.ServiceTypeCode) as ServiceType,
		coalesce(SignatureRelease.Selected,0) as ReleaseSignature,	
		substring(coalesce(SignatureRelease.SSValue3,Space(0)),1,30) as AuthorizedReleaseName,   
		case when rstPackages.ActualWeight <= .5 then .5 else ceiling(rstPackages.ActualWeight) end as PkgWeight,
		cast(rstPackages.[Length] as varchar) [Length],
		cast(rstPackages.Width as varchar) Width,
		cast(rstPackages.Height as varchar) Height,
        cast(coalesce(DeclaredValue.Amount,0) as varchar) as DeclaredValue,
		case rstSiteAccountLSO.BillingReference1
			when 'rstOrders.OrderNumber' then substring(rstOrders.OrderNumber,1,70)
			when 'rstShipments.FromReference' then substring(rstShipments.FromReference,1,70)
			when 'rstShipments.InternalShipmentNumber' then substring(rstShipments.InternalShipmentNumber,1,70)
			when 'rstShipments.ProductCode' then substring(rstShipments.ProductCode,1,70)
			when 'rstShipments.ReferenceS1' then substring(rstShipments.ReferenceS1,1,70)
			when 'rstShipments.ReferenceS2' then substring(rstShipments.ReferenceS2,1,70)
			when 'rstShipments.ReferenceS3' then substring(rstShipments.ReferenceS3,1,70)
			when 'rstShipments.ReferenceS4' then substring(rstShipments.ReferenceS4,1,70)
			when 'rstShipments.ShipmentNumber' then substring(rstShipments.ShipmentNumber,1,70)
			when 'rstShipments.ShipToCustomer' then substring(rstShipments.ShipToCustomer,1,70)
			when 'rstShipments.ShipToReference' then substring(rstShipments.ShipToReference,1,70)
			when 'rstPackages.PackageNumber' then substring(rstPackages.PackageNumber,1,70)
			when 'rstPackages.ReferenceP1' then substring(rstPackages.ReferenceP1,1,70)
			when 'rstPackages.ReferenceP2' then substring(rstPackages.ReferenceP2,1,70)
			else Space(0)
		end as BillingRef,
		convert(char(10),rstPackages.CloseDateTime,101) as PickupDate,
		convert(char(5),rstPackages.CloseDateTime,108) as PickupTime,
		'0' as PickupBoxId,
		'1' as Transmitted,
		coalesce(NullIf(rstShipments.ShipToContact,''),NullIf(rstShipments.ShipToCustomer,''),'') as ToAttnName,
		coalesce(NullIf(rstShipments.FromContact,''),rstShipments.FromCompany) as FromAttnName,
		rstShipments.ShipToCompany as ToCoName,
		rstShipments.ShipToAddress1 as ToAddress1,
		rstShipments.ShipToAddress2 as ToAddress2,
		rstShipments.ShipToCity as ToCity,
		rstShipments.ShipToState as ToState,
		substring(rstShipments.ShipToZip,1,5) as ToZip,
		rstShipments.ShipToPhone as ToPhone,
		substring(rstCompany.CompanyName,1,40) as FromCoName,
		rstSites.SiteAddress1 as FromAddress1,
		rstSites.SiteAddress2 as FromAddress2,
		rstSites.SiteCity as FromCity,
		rstSites.SiteState as FromState,
		rstSites.SiteZip as FromZip,
		rstSites.SitePhone as FromPhone,
		cast(coalesce(ResidentialDelivery.Selected,0) as varchar) as ResidentialDelivery,
		cast(coalesce(SignatureRequired.SelectedCode,'') as varchar) as SignatureRequired,
		'0' as UserDefined2,
		'0' as UserDefined3,
		'0' as UserDefined4,
		case rstSiteAccountLSO.BillingReference2
			when 'rstOrders.OrderNumber' then substring(rstOrders.OrderNumber,1,70)
			when 'rstShipments.FromReference' then substring(rstShipments.FromReference,1,70)
			when 'rstShipments.InternalShipmentNumber' then substring(rstShipments.InternalShipmentNumber,1,70)
			when 'rstShipments.ProductCode' then substring(rstShipments.ProductCode,1,70)
			when 'rstShipments.ReferenceS1' then substring(rstShipments.ReferenceS1,1,70)
			when 'rstShipments.ReferenceS2' then substring(rstShipments.ReferenceS2,1,70)
			when 'rstShipments.ReferenceS3' then substring(rstShipments.ReferenceS3,1,70)
			when 'rstShipments.ReferenceS4' then substring(rstShipments.ReferenceS4,1,70)
			when 'rstShipments.ShipmentNumber' then substring(rstShipments.ShipmentNumber,1,70)
			when 'rstShipments.ShipToCustomer' then substring(rstShipments.ShipToCustomer,1,70)
			when 'rstShipments.ShipToReference' then substring(rstShipments.ShipToReference,1,70)
			when 'rstPackages.PackageNumber' then substring(rstPackages.PackageNumber,1,70)
			when 'rstPackages.ReferenceP1' then substring(rstPackages.ReferenceP1,1,70)
			when 'rstPackages.ReferenceP2' then substring(rstPackages.ReferenceP2,1,70)
			else Space(0)
		end as BillingRef2,
		case rstSiteAccountLSO.BillingReference3
			when 'rstOrders.OrderNumber' then substring(rstOrders.OrderNumber,1,70)
			when 'rstShipments.FromReference' then substring(rstShipments.FromReference,1,70)
			when 'rstShipments.InternalShipmentNumber' then substring(rstShipments.InternalShipmentNumber,1,70)
			when 'rstShipments.ProductCode' then substring(rstShipments.ProductCode,1,70)
			when 'rstShipments.ReferenceS1' then substring(rstShipments.ReferenceS1,1,70)
			when 'rstShipments.ReferenceS2' then substring(rstShipments.ReferenceS2,1,70)
			when 'rstShipments.ReferenceS3' then substring(rstShipments.ReferenceS3,1,70)
			when 'rstShipments.ReferenceS4' then substring(rstShipments.ReferenceS4,1,70)
			when 'rstShipments.ShipmentNumber' then substring(rstShipments.ShipmentNumber,1,70)
			when 'rstShipments.ShipToCustomer' then substring(rstShipments.ShipToCustomer,1,70)
			when 'rstShipments.ShipToReference' then substring(rstShipments.ShipToReference,1,70)
			when 'rstPackages.PackageNumber' then substring(rstPackages.PackageNumber,1,70)
			when 'rstPackages.ReferenceP1' then substring(rstPackages.ReferenceP1,1,70)
			when 'rstPackages.ReferenceP2' then substring(rstPackages.ReferenceP2,1,70)
			else Space(0)
		end as BillingRef3,
		case rstSiteAccountLSO.BillingReference4
			when 'rstOrders.OrderNumber' then substring(rstOrders.OrderNumber,1,70)
			when 'rstShipments.FromReference' then substring(rstShipments.FromReference,1,70)
			when 'rstShipments.InternalShipmentNumber' then substring(rstShipments.InternalShipmentNumber,1,70)
			when 'rstShipments.ProductCode' then substring(rstShipments.ProductCode,1,70)
			when 'rstShipments.ReferenceS1' then substring(rstShipments.ReferenceS1,1,70)
			when 'rstShipments.ReferenceS2' then substring(rstShipments.ReferenceS2,1,70)
			when 'rstShipments.ReferenceS3' then substring(rstShipments.ReferenceS3,1,70)
			when 'rstShipments.ReferenceS4' then substring(rstShipments.ReferenceS4,1,70)
			when 'rstShipments.ShipmentNumber' then substring(rstShipments.ShipmentNumber,1,70)
			when 'rstShipments.ShipToCustomer' then substring(rstShipments.ShipToCustomer,1,70)
			when 'rstShipments.ShipToReference' then substring(rstShipments.ShipToReference,1,70)
			when 'rstPackages.PackageNumber' then substring(rstPackages.PackageNumber,1,70)
			when 'rstPackages.ReferenceP1' then substring(rstPackages.ReferenceP1,1,70)
			when 'rstPackages.ReferenceP2' then substring(rstPackages.ReferenceP2,1,70)
			else Space(0)
		end as BillingRef4,
		cast(IsNull(rstSiteAccountLSO.IsSimple,0) as varchar) as UseLSOSimple,
		'' as Email1,
		'' as Email2,
		'' as Email3,
		'0' as HIPPA, 
		'0' as [E1-Exception],
		'0' as [E1-Shipped],
		'0' as [E1-Delivered],
		'0' as [E2-Exception],
		'0' as [E2-Shipped],
		'0' as [E2-Delivered],
		'0' as [E3-Exception],
		'0' as [E3-Shipped],
		'0' as [E3-Delivered],
		'' as SpareFlagField1, 
		'' as SpareFlagField2,
		'' as SpareFlagField3,
		'' as OnTracTrackingNo,
		'0' as UserDefined5,
		'0' as UserDefined6
from 
    rstCompany (nolock)
	inner join rstSites (nolock) on CompanyID = Company_ID
	inner join rstOrders (nolock) on SiteId = rstOrders.Site_Id and SiteName = ?
	inner join rstShipments (nolock) on OrderId = rstShipments.Order_Id 
	inner join rstPackages (nolock) on ShipmentId = rstPackages.Shipment_Id and VoidNumber is null and CloseNumber = ?
	inner join rstSiteAccounts (nolock) on SiteId = rstSiteAccounts.Site_Id and SiteAccountId = rstShipments.SiteAccount_Id and AccountNumber = ?
	inner join rstSiteAccountLSO (nolock) on SiteAccountId = rstSiteAccountLSO.SiteAccount_Id and ISNULL(IsSimple,0) = 0
	inner join rstCarrierServices (nolock) on CarrierServiceId = rstShipments.CarrierService_ID and ServiceCode <> 'LSOP' 
	inner join rstCarriers (nolock) on CarrierID = rstCarrierServices.Carrier_Id and CarrierAbbreviation = 'LSO'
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
			1 as Selected,	
			SSValue3
		from 
			rstPackages (nolock)
			inner join rstPackageSpecialServices (nolock) on PackageId = Package_Id 
			inner join rstSpecialServices (nolock) on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id and SpecialServiceName = 'Signature Release'
	) SignatureRelease on rstPackages.PackageId = SignatureRelease.PackageId
	left join 
	(
		Select 
			PackageId,
			1 as Selected	
		from 
			rstPackages (nolock)
			inner join rstPackageSpecialServices (nolock) on PackageId = Package_Id 
			inner join rstSpecialServices (nolock) on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id and SpecialServiceName = 'Residential Delivery'
	) ResidentialDelivery on rstPackages.PackageId = ResidentialDelivery.PackageId
	left join 
	(
		Select 
			PackageId,
			case when SpecialServiceName = 'Adult Signature Required' then 'A' else 'G' end as SelectedCode
		from 
			rstPackages (nolock)
			inner join rstPackageSpecialServices (nolock) on PackageId = Package_Id 
			inner join rstSpecialServices (nolock) on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id and SpecialServiceName in ('Adult Signature Required','Signature Required', 'Direct Signature Required')
	) SignatureRequired on rstPackages.PackageId = SignatureRequired.PackageId
    left join 
    (
	    Select 
		    PackageId,
		    'S' as ServiceType	
	    from 
		    rstPackages (nolock)
		    inner join rstPackageSpecialServices (nolock) on PackageId = Package_Id 
		    inner join rstSpecialServices (nolock) on SpecialServiceId = rstPackageSpecialServices.SpecialService_Id and SpecialServiceName = 'Saturday Delivery'
    ) SaturdayDelivery on rstPackages.PackageId = SaturdayDelivery.PackageId
";
			// The query marks its inputs with three positional ? placeholders and never uses the
			// names given here. Only the order of the Add calls lines them up with the query: site
			// name first, then close number, then account number, the same order the ? marks
			// appear in the joins. Reordering the calls or the joins would move values into the
			// wrong filters.
			WeltaZo.Data.StatementParameters parameters = new WeltaZo.Data.StatementParameters();
			// Matched against SiteName on the site join, so only orders placed at this one site
			// are read.
			parameters.Add("@SiteName", (object)siteName);
			// Compared with the package's CloseNumber on the same join that drops any package with
			// a VoidNumber, so voided packages never appear even when they share the close number.
			parameters.Add("@CloseNumber", (object)closeNumber);
			// Must equal the account number of the account on the shipment. Because the LSO
			// settings join then keeps only accounts whose IsSimple is null or 0, the UseLSOSimple
			// column is always '0' in the results.
			parameters.Add("@AccountNumber", (object)accountNumber);
			// The rows are loaded into the caller's table through the WeltaZo data source.
			WeltaZo.Data.Database.Fill(DataSources.WeltaZo, results, clause, parameters);
		}
	}
}
