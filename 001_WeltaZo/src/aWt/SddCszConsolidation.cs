/*
 * Picks, for each ship-to address in one close of an account's service-901 packages, the cheapest
 * of up to four ways of pricing them together, and writes that price back onto the packages and
 * their shipments. ApplyConsolidationRates runs one union query that returns candidate prices per
 * ship-to group, ordered cheapest first. It acts only on the first row of each group and hands any
 * winner other than the package-rate option to UpdatePackageAndShipmentData. That method spreads
 * the price over the group's packages by weight, then rebuilds the shipment totals from them.
 * GetLastCloseDate separately reports the latest close time recorded for a close number.
 */
using WeltaZo.Data;
using System;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.Resources;

namespace aWt
{
    /// <summary>
    /// Has only static members and keeps no state; every call reads or writes the database directly
    /// through Database with the WeltaZo data source.
    /// </summary>
    internal sealed class SddCszConsolidation
    {
        /// <summary>
        /// Each candidate row carries a ConsolidationType label, a one-letter code (S for the two
        /// weight-bracket options, M for metro, X for the unchanged sum of package rates), a total
        /// price, a total weight and ShipToGroupKey. Only packages of this close number that are
        /// not void, have status CLOSE, use service 901 and carry none of the listed special
        /// services are counted, so packages with those services keep their own rates.
        /// </summary>
        public static void ApplyConsolidationRates(Account anAccount, int closeNumber)
        {
            #region SQL Statement

            // Four branches joined by UNION each return candidate prices per ship-to group.
            // ShipToGroupKey joins customer, company, three address lines, city, state, zip and
            // phone with '/' separators, with null parts turned into empty text, so shipments to
            // the same address and contact share a key. The final ORDER BY puts each key's rows
            // cheapest first, which the reader loop depends on. UNION also drops rows identical in
            // all five columns. UpdatePackageAndShipmentData rebuilds the same key expression to
            // find the group, so the two expressions must stay identical.
            string dlDeficitShipmentQuery = @"
select 
	'Deficit Shipment Service' as ConsolidationType,
	'S' as ConsolidationCode,
    rstCwtPubRatesView.CWTPubRate * (rstCwtPubRatesView.ShipWeightFrom / 100) as ConsolidationRate,
	v.TotalShipWeight as ConsolidationWeight,
	ShipToGroupKey
from 
(
	select 
		r.CarrierService_ID,
		Zone_Id,
		case ShipWeightFrom when 200 then coalesce(NullIf(v.CWTMinShipmentWeight,-1),ShipWeightFrom) else ShipWeightFrom end as ShipWeightFrom,
		ShipWeightTo,
		CWTPubRate,
        r.EffectiveDate,
		r.ExpirationDate
	from 
		rstCwtPubRates r
		left join 
		(
			select 
				CarrierService_ID,
				CWTMinShipmentWeight
			from 
				rstSites 
				inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
				inner join rstServiceConfigurations on SiteAccountID = SiteAccount_ID and CarrierService_ID = 901
		) v on r.CarrierService_ID = v.CarrierService_ID
	where 
		r.CarrierService_ID = 901 and ExpirationDate is null 
	) rstCwtPubRatesView 
	inner join 
	(
		select 
			case when rstShipments.ShipToCustomer is null then Space(0) else rstShipments.ShipToCustomer end + '/' + case when rstShipments.ShipToCompany is null then Space(0) else rstShipments.ShipToCompany end + '/' +	case when rstShipments.ShipToAddress1 is null then Space(0) else rstShipments.ShipToAddress1 end + '/' + case when rstShipments.ShipToAddress2 is null then Space(0) else rstShipments.ShipToAddress2 end + '/' + case when rstShipments.ShipToAddress3 is null then Space(0) else rstShipments.ShipToAddress3 end + '/' + case when rstShipments.ShipToCity is null then Space(0) else rstShipments.ShipToCity end + '/' + case when rstShipments.ShipToState is null then Space(0) else rstShipments.ShipToState end  + '/' + case when rstShipments.ShipToZip is null then Space(0) else rstShipments.ShipToZip end 	+ '/' + case when rstShipments.ShipToPhone is null then Space(0) else rstShipments.ShipToPhone end as ShipToGroupKey,
			CarrierServiceId, 
			CloseDateTime,
            Sum(rstPackages.ShipPubRate) as PackageRate,
			Sum(rstPackages.ShipWeight) as TotalShipWeight,
			min(rstShipments.zone_id) as Zone_Id,
			min(coalesce(NullIf(rstServiceConfigurations.CWTMinShipmentWeight,-1), rstCarrierServices.DefCwtMinShipmentWeight)) as MinShipmentWeight
		from 
			rstSites	
			inner join rstOrders on SiteId = rstOrders.Site_Id and SiteName = ?
			inner join rstShipments on OrderId = Order_Id 
			inner join rstPackages on ShipmentId = Shipment_Id and VoidNumber is null and CloseNumber = ? and [Status] = 'CLOSE'
			inner join rstCarrierServices on CarrierServiceId = CarrierService_Id and CarrierServiceID = 901
			inner join rstCarriers on CarrierId = rstCarrierServices.Carrier_Id and CarrierAbbreviation = 'SDD'
			inner join rstCountries on CountryId = ShipToCountry_Id 
			inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and rstShipments.SiteAccount_Id = SiteAccountId and AccountNumber = ?
			left join rstPackageSpecialServices on PackageId = Package_Id and SpecialService_Id in (901,902,903,904,905,907,909,910,911,912)
            left join rstServiceConfigurations on CarrierServiceId = rstServiceConfigurations.CarrierService_ID and SiteAccountID = rstServiceConfigurations.SiteAccount_ID
		where 
			SpecialService_Id is null and rstPackages.VoidNumber is null
		Group By 
			rstSites.SiteName,
			CarrierAbbreviation,
			CarrierServiceId,
			rstSiteAccounts.AccountName, 
			rstShipments.ShipToCustomer,
			rstShipments.ShipToCompany,
			rstShipments.ShipToAddress1,
			rstShipments.ShipToAddress2,
			rstShipments.ShipToAddress3,
			rstShipments.ShipToCity,
			rstShipments.ShipToState,
			rstShipments.ShipToZip,
			rstShipments.ShipToPhone,
			rstCountries.CountryName,
			rstPackages.CloseDateTime,
			coalesce(NullIf(rstServiceConfigurations.CWTMinShipmentWeight,-1), rstCarrierServices.DefCwtMinShipmentWeight),
			coalesce(NullIf(rstServiceConfigurations.CWTMinPackageWeight,-1), rstCarrierServices.DefCwtMinPackageWeight)
		    Having  
		    Avg (rstPackages.ShipWeight) >= coalesce(NullIf(rstServiceConfigurations.CWTMinPackageWeight,-1), rstCarrierServices.DefCwtMinPackageWeight)
		) v on 
		rstCwtPubRatesView.CarrierService_id = v.CarrierServiceId and 
		rstCwtPubRatesView.Zone_Id = v.Zone_Id and 
		rstCwtPubRatesView.ShipWeightFrom = case when v.TotalShipWeight >  v.MinShipmentWeight then 500 else v.MinShipmentWeight end and
        (v.PackageRate > rstCwtPubRatesView.CWTPubRate * (rstCwtPubRatesView.ShipWeightFrom / 100))  and
		v.CloseDateTime >= rstCwtPubRatesView.EffectiveDate and v.CloseDateTime <= case when rstCwtPubRatesView.ExpirationDate is null then v.CloseDateTime else rstCwtPubRatesView.ExpirationDate end
union 
select 
	'Shipment Service' as ConsolidationType,
	'S' as ConsolidationCode,
	(TotalShipWeight / 100) * CwtPubRate as ConsolidationRate,
	TotalShipWeight as ConsolidationWeight,
	ShipToGroupKey
from 
(
    select 
		r.CarrierService_ID,
		Zone_Id,
		case ShipWeightFrom when 200 then coalesce(NullIf(v.CWTMinShipmentWeight,-1),ShipWeightFrom) else ShipWeightFrom end as ShipWeightFrom,
		ShipWeightTo,
		CWTPubRate,
        r.EffectiveDate,
		r.ExpirationDate
	from 
		rstCwtPubRates r
		left join 
		(
			select 
				CarrierService_ID,
				CWTMinShipmentWeight
			from 
				rstSites 
				inner join rstSiteAccounts on SiteID = Site_ID and SiteName = ? and AccountNumber = ?
				inner join rstServiceConfigurations on SiteAccountID = SiteAccount_ID and CarrierService_ID = 901
		) v on r.CarrierService_ID = v.CarrierService_ID
	where 
		r.CarrierService_ID = 901 
) rstCwtPubRatesView 
inner join 
(
select 
    case when rstShipments.ShipToCustomer is null then Space(0) else rstShipments.ShipToCustomer end + '/' + case when rstShipments.ShipToCompany is null then Space(0) else rstShipments.ShipToCompany end + '/' +	case when rstShipments.ShipToAddress1 is null then Space(0) else rstShipments.ShipToAddress1 end + '/' + case when rstShipments.ShipToAddress2 is null then Space(0) else rstShipments.ShipToAddress2 end + '/' + case when rstShipments.ShipToAddress3 is null then Space(0) else rstShipments.ShipToAddress3 end + '/' + case when rstShipments.ShipToCity is null then Space(0) else rstShipments.ShipToCity end + '/' + case when rstShipments.ShipToState is null then Space(0) else rstShipments.ShipToState end  + '/' + case when rstShipments.ShipToZip is null then Space(0) else rstShipments.ShipToZip end 	+ '/' + case when rstShipments.ShipToPhone is null then Space(0) else rstShipments.ShipToPhone end as ShipToGroupKey,
    CarrierServiceId, 
    CloseDateTime,
    Sum(rstPackages.ShipWeight) as TotalShipWeight,
    min(rstShipments.zone_id) as Zone_Id
from 
    rstSites	
    inner join rstOrders on SiteId = rstOrders.Site_Id and SiteName = ?
    inner join rstShipments on OrderId = Order_Id 
    inner join rstPackages on ShipmentId = Shipment_Id and VoidNumber is null and CloseNumber = ? and [Status] = 'CLOSE'
    inner join rstCarrierServices on CarrierServiceId = CarrierService_Id and CarrierServiceID = 901
    inner join rstCarriers on CarrierId = rstCarrierServices.Carrier_Id and CarrierAbbreviation = 'SDD'
    inner join rstCountries on CountryId = ShipToCountry_Id 
    inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and rstShipments.SiteAccount_Id = SiteAccountId and AccountNumber = ?
    inner join rstCompanyCarriers on CarrierId = rstCompanyCarriers.Carrier_Id 
    inner join rstCompanyServices on CompanyCarrierId = CompanyCarrier_Id and CarrierServiceId = rstCompanyServices.CarrierService_Id
    inner join rstSiteServices on SiteId = rstSiteServices.Site_Id and CompanyServiceId = CompanyService_Id 
    left join rstPackageSpecialServices on PackageId = Package_Id and SpecialService_Id in (901,902,903,904,905,907,909,910,911,912)
    left join rstServiceConfigurations on CarrierServiceId = rstServiceConfigurations.CarrierService_ID and SiteAccountID = rstServiceConfigurations.SiteAccount_ID
where 
    SpecialService_Id is null 
	and rstPackages.ShipWeight <= 100 and rstPackages.VoidNumber is null
Group By 
    rstSites.SiteName,
    CarrierAbbreviation,
    CarrierServiceId,
    rstSiteServices.SiteServiceCode,
    rstSiteAccounts.AccountName, 
    rstShipments.ShipToCustomer,
    rstShipments.ShipToCompany,
    rstShipments.ShipToAddress1,
    rstShipments.ShipToAddress2,
    rstShipments.ShipToAddress3,
    rstShipments.ShipToCity,
    rstShipments.ShipToState,
    rstShipments.ShipToZip,
    rstShipments.ShipToPhone,
    rstCountries.CountryName,
    rstPackages.CloseDateTime,
    coalesce(NullIf(rstServiceConfigurations.CWTMinShipmentWeight,-1), rstCarrierServices.DefCwtMinShipmentWeight),
	coalesce(NullIf(rstServiceConfigurations.CWTMinPackageWeight,-1), rstCarrierServices.DefCwtMinPackageWeight)
    Having  
    Sum(rstPackages.ShipWeight)>= coalesce(NullIf(rstServiceConfigurations.CWTMinShipmentWeight,-1), rstCarrierServices.DefCwtMinShipmentWeight) and 
    Avg (rstPackages.ShipWeight) >= coalesce(NullIf(rstServiceConfigurations.CWTMinPackageWeight,-1), rstCarrierServices.DefCwtMinPackageWeight)
) v on 
    rstCwtPubRatesView.CarrierService_id = v.CarrierServiceId and 
    rstCwtPubRatesView.Zone_Id = v.Zone_Id and 
    v.TotalShipWeight between ShipWeightFrom and case when ShipWeightTo = -1 then v.TotalShipWeight else ShipWeightTo end and 
    v.CloseDateTime >= rstCwtPubRatesView.EffectiveDate and v.CloseDateTime <= case when rstCwtPubRatesView.ExpirationDate is null then v.CloseDateTime else rstCwtPubRatesView.ExpirationDate end 
union
select
	'Metro Rate' as ConsolidationType,
	'M' as ConsolidationCode,
    (select pubrate * (sum(cast(rstPackages.ShipWeight as int)) / 100)  from rstPubRates where rstPubRates.CarrierService_id = 901 and rstPubRates.ShipWeight=100 and  rstPubRates.zone_id= rstShipments.Zone_id and rstPackages.CloseDateTime >= rstPubRates.EffectiveDate and rstPackages.CloseDateTime <= case when rstPubRates.ExpirationDate is null then rstPackages.CloseDateTime else rstPubRates.ExpirationDate end)
    +
    coalesce((select pubrate from rstPubRates where rstPubRates.CarrierService_id = 901 and rstPubRates.ShipWeight= (sum(cast(rstPackages.ShipWeight as int)) % 100)  and  rstPubRates.zone_id= rstShipments.Zone_id and rstPackages.CloseDateTime >= rstPubRates.EffectiveDate and rstPackages.CloseDateTime <= case when rstPubRates.ExpirationDate is null then rstPackages.CloseDateTime else rstPubRates.ExpirationDate end),0)
    as ConsolidationRate,
	sum(cast(rstPackages.ShipWeight as int)) as ConsolidationWeight,
    case when rstShipments.ShipToCustomer is null then Space(0) else rstShipments.ShipToCustomer end + '/' + case when rstShipments.ShipToCompany is null then Space(0) else rstShipments.ShipToCompany end + '/' +	case when rstShipments.ShipToAddress1 is null then Space(0) else rstShipments.ShipToAddress1 end + '/' + case when rstShipments.ShipToAddress2 is null then Space(0) else rstShipments.ShipToAddress2 end + '/' + case when rstShipments.ShipToAddress3 is null then Space(0) else rstShipments.ShipToAddress3 end + '/' + case when rstShipments.ShipToCity is null then Space(0) else rstShipments.ShipToCity end + '/' + case when rstShipments.ShipToState is null then Space(0) else rstShipments.ShipToState end  + '/' + case when rstShipments.ShipToZip is null then Space(0) else rstShipments.ShipToZip end 	+ '/' + case when rstShipments.ShipToPhone is null then Space(0) else rstShipments.ShipToPhone end as ShipToGroupKey
From 
    rstShipments
    inner join rstPackages on rstShipments.ShipmentId = rstPackages.Shipment_ID
    inner join rstSiteAccounts on rstShipments.SiteAccount_ID = rstSiteAccounts.SiteAccountID
    inner join rstSiteAccountSdd on SiteAccountId = rstSiteAccountSdd.SiteAccount_Id
    inner join rstRouteSDDMetroRateZipCodes on rstRouteSDDMetroRateZipCodes.zipcode = left(rstShipments.shipToZip,5)
    left outer join rstPackageSpecialServices on rstPackages.packageid = rstPackageSpecialServices.Package_id and SpecialService_id in (901,902,903,904,905,907,909,910,911,912)
Where 
    exists (select 1 from rstRouteSDDMetroRateZipCodes where zipcode = left(coalesce(nullif(rstSiteAccountSdd.PostalCode,''), rstShipments.FromZip),5)) and
    rstPackageSpecialServices.Package_id is null and 
	rstPackages.ShipWeight <= 100 and 
    rstPackages.Status = 'CLOSE' and rstPackages.VoidNumber is null and 
    rstPackages.CloseNumber = ? AND
    rstSiteAccounts.AccountNumber = ? and 
    rstShipments.CarrierService_ID = 901
Group By 
    rstShipments.ShipToCustomer, 
    rstShipments.ShipToCompany, 
    rstShipments.ShipToAddress1, 
    rstShipments.ShipToAddress2, 
    rstShipments.ShipToAddress3, 
    rstShipments.ShipToCity, 
    rstShipments.ShipToState, 
    rstShipments.ShipToZip, 
    rstShipments.ShipToPhone,
    rstShipments.Zone_ID,
    rstPackages.CloseDateTime
union
select
    'Package Rate' as ConsolidationType,
    'X' as ConsolidationCode,
    sum(rstPackages.ShipPubRate) as	ConsolidationRate,
    sum(cast(rstPackages.ShipWeight as int)) as ConsolidationWeight,
    case when rstShipments.ShipToCustomer is null then Space(0) else rstShipments.ShipToCustomer end + '/' + case when rstShipments.ShipToCompany is null then Space(0) else rstShipments.ShipToCompany end + '/' +	case when rstShipments.ShipToAddress1 is null then Space(0) else rstShipments.ShipToAddress1 end + '/' + case when rstShipments.ShipToAddress2 is null then Space(0) else rstShipments.ShipToAddress2 end + '/' + case when rstShipments.ShipToAddress3 is null then Space(0) else rstShipments.ShipToAddress3 end + '/' + case when rstShipments.ShipToCity is null then Space(0) else rstShipments.ShipToCity end + '/' + case when rstShipments.ShipToState is null then Space(0) else rstShipments.ShipToState end  + '/' + case when rstShipments.ShipToZip is null then Space(0) else rstShipments.ShipToZip end 	+ '/' + case when rstShipments.ShipToPhone is null then Space(0) else rstShipments.ShipToPhone end as ShipToGroupKey
From 
    rstShipments
    inner join rstPackages on rstShipments.ShipmentId = rstPackages.Shipment_ID
    inner join rstSiteAccounts on rstShipments.SiteAccount_ID = rstSiteAccounts.SiteAccountID
    left outer join rstPackageSpecialServices on rstPackages.packageid = rstPackageSpecialServices.Package_id and SpecialService_id in (901,902,903,904,905,907,909,910,911,912)
Where 
    rstPackageSpecialServices.Package_id is null and 
    rstPackages.ShipWeight <= 100 and 
    rstPackages.Status = 'CLOSE' and rstPackages.VoidNumber is null and 
    rstPackages.CloseNumber = ? AND
    rstSiteAccounts.AccountNumber = ? and 
    rstShipments.CarrierService_ID = 901
Group By 
    rstShipments.ShipToCustomer, 
    rstShipments.ShipToCompany, 
    rstShipments.ShipToAddress1, 
    rstShipments.ShipToAddress2, 
    rstShipments.ShipToAddress3, 
    rstShipments.ShipToCity, 
    rstShipments.ShipToState, 
    rstShipments.ShipToZip, 
    rstShipments.ShipToPhone,
    rstShipments.Zone_ID
order by ShipToGroupKey,ConsolidationRate  
                    ;
                    ";

            #endregion

            // Create a parameter collection to pass to the query.
            var parameters = new StatementParameters();
            // The query uses unnamed ? markers, so values bind in the order they are added and the
            // names are only labels; the fourteen Adds follow the markers in the query text. These
            // first two feed the deficit branch's rate view. That view keeps only current 901
            // rates (no ExpirationDate) and replaces a bracket starting at 200 with the account's
            // CWTMinShipmentWeight when one is configured, -1 counting as not configured.
            parameters.Add("@DeficitRateViewSiteName", anAccount.SiteName);
            parameters.Add("@DeficitRateViewAccountNumber", anAccount.AccountNumber);
            // These three scope the deficit branch's groups by site, close number and account. A
            // group qualifies when its average package weight reaches the minimum package weight.
            // It is matched to the bracket starting at 500 when its total weight exceeds the
            // minimum shipment weight, otherwise to the bracket starting at that minimum. It is
            // offered only if its package rates sum to more than CWT rate × ShipWeightFrom / 100.
            // Example: minimum 200, total 150 lb, CWT rate 30 gives 30 × 2 = 60, offered when the
            // packages sum to more than 60.
            parameters.Add("@DeficitSiteName", anAccount.SiteName);
            parameters.Add("@DeficitCloseNumber", closeNumber);
            parameters.Add("@DeficitAccountNumber", anAccount.AccountNumber);
            // These two feed the shipment branch's rate view, built as in the deficit branch but
            // without the current-only filter; the join's EffectiveDate/ExpirationDate test picks
            // the rate in force at the close time instead, with no ExpirationDate meaning
            // open-ended.
            parameters.Add("@ShipmentRateViewSiteName", anAccount.SiteName);
            parameters.Add("@ShipmentRateViewAccountNumber", anAccount.AccountNumber);
            // These three scope the shipment branch's groups, which count only packages of 100 lb
            // or less and need the service set up through the company and site service tables. A
            // group must reach the minimum shipment weight in total and the minimum package weight
            // on average. Its total weight picks the bracket it falls in, with ShipWeightTo of -1
            // meaning no upper limit, and the price is total / 100 × CWT rate; for example 300 lb
            // at a rate of 20 gives 3 × 20 = 60.
            parameters.Add("@ShipmentSiteName", anAccount.SiteName);
            parameters.Add("@ShipmentCloseNumber",closeNumber);
            parameters.Add("@ShipmentAccountNumber", anAccount.AccountNumber);
            // These two feed the metro branch. It applies only when the first five characters of
            // the destination zip are in rstRouteSDDMetroRateZipCodes, and so is the origin: the
            // account's SDD postal code, or the shipment's FromZip when that is null or empty.
            // Weight is summed as integers, and the price is the 100 lb public rate times whole
            // hundreds plus the rate for the leftover pounds, 0 when no row matches that leftover.
            // Example: 250 lb gives 2 × the 100 lb rate plus the 50 lb rate.
            parameters.Add("@MetroCloseNumber", closeNumber);
            parameters.Add("@MetroAccountNumber",anAccount.AccountNumber);
            // These two feed the package branch, code X, which sums the packages' existing
            // ShipPubRate for the group, so the current pricing competes with the consolidated
            // options and wins whenever it is the lowest.
            parameters.Add("@PackageCloseNumber",  closeNumber);
            parameters.Add("@PackageAccountNumber", anAccount.AccountNumber);

            using(var iDataReader = Database.ExecuteReader(DataSources.WeltaZo, dlDeficitShipmentQuery,parameters))
            {
                // Holds the key of the group already handled, so every later row with that key, a
                // dearer option, is ignored.
                var currentShipToGroupKey = string.Empty;
                // Rows arrive sorted by ShipToGroupKey and then ConsolidationRate, so the first
                // row seen for a key is that group's cheapest option.
                while (iDataReader.Read())
                {
                    // The comparison ignores case, so rows whose keys differ only in letter case
                    // are treated as one group and only the first of them is acted on.
                    if(!currentShipToGroupKey.Equals(iDataReader["ShipToGroupKey"].ToString(),StringComparison.InvariantCultureIgnoreCase))
                    {
                        
                        currentShipToGroupKey = iDataReader["ShipToGroupKey"].ToString();
                        // Only the cheapest row's code is used; S and M winners lead to the same
                        // update, and the code itself is stored on each repriced package.
                        var consolidationCode = iDataReader["ConsolidationCode"].ToString();

                        // Skip over package rates because there is nothing to do
                        if (!consolidationCode.Equals("x", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Both values are read as text and converted with the current
                            // culture's number format. ConsolidationWeight is the group's total
                            // weight, which the update divides into the rate to get a price per
                            // pound.
                            var consolidationRate = Convert.ToDecimal(iDataReader["ConsolidationRate"].ToString());
                            var consolidationWeight = Convert.ToDecimal(iDataReader["ConsolidationWeight"].ToString());

                            // Update package and shipment data and assign consolidation rate to packages
                            UpdatePackageAndShipmentData(anAccount.SiteName, closeNumber, currentShipToGroupKey, consolidationCode, consolidationRate, consolidationWeight);
                        }

                    }
                }
            }
        }

        /// <summary>
        /// Runs two statements as one batch, and their order matters: the shipment totals are
        /// summed from package rates, so the packages must be repriced first. Each package in the
        /// group (same site, close number and key, not void, none of the listed special services,
        /// 100 lb or less) gets ReservedField1 set to the code, and both its public and negotiated
        /// rates set to rate / weight × its own weight. Example: a price of 60 over 150 lb gives a
        /// 50 lb package 60 / 150 × 50 = 20.
        /// </summary>
        private static void UpdatePackageAndShipmentData(string siteName, int closeNumber, string shipToGroupKey, string consolidationCode, decimal consolidationRate, decimal consolidationWeight)
        {
            #region SQL Statement
                        // In the second statement every shipment with the key gets ConsolFlag '1'
                        // and totals equal to the sum over all its non-void packages at this
                        // close. Its grand totals add package and shipment handling charges and
                        // special-service charges, with missing values counting as 0.
                        string updateRateForPackageQuery =
                            @"
                            update rstPackages set 
		                            ReservedField1 = ?,
		                            ShipPubRate = (? / cast(? as decimal)) * ShipWeight,
		                            ShipNegRate = (? / cast(? as decimal)) * ShipWeight
                            from 
	                            rstSites	
	                            inner join rstOrders on SiteId = rstOrders.Site_Id and SiteName = ?
	                            inner join rstShipments on OrderId = Order_Id 
	                            inner join rstPackages on ShipmentId = Shipment_Id and VoidNumber is null and CloseNumber = ?
	                            left outer join rstPackageSpecialServices on rstPackages.packageid = rstPackageSpecialServices.Package_id and SpecialService_Id in (901,902,903,904,905,907,909,910,911,912)
                            where 
	                            rstPackageSpecialServices.Package_id is null and 
	                            case when rstShipments.ShipToCustomer is null then Space(0) else rstShipments.ShipToCustomer end + '/' + case when rstShipments.ShipToCompany is null then Space(0) else rstShipments.ShipToCompany end + '/' +	case when rstShipments.ShipToAddress1 is null then Space(0) else rstShipments.ShipToAddress1 end + '/' + case when rstShipments.ShipToAddress2 is null then Space(0) else rstShipments.ShipToAddress2 end + '/' + case when rstShipments.ShipToAddress3 is null then Space(0) else rstShipments.ShipToAddress3 end + '/' + case when rstShipments.ShipToCity is null then Space(0) else rstShipments.ShipToCity end + '/' + case when rstShipments.ShipToState is null then Space(0) else rstShipments.ShipToState end  + '/' + case when rstShipments.ShipToZip is null then Space(0) else rstShipments.ShipToZip end 	+ '/' + case when rstShipments.ShipToPhone is null then Space(0) else rstShipments.ShipToPhone end =  ?
	                            and rstPackages.ShipWeight <= 100
                            ;
                            update 	rstShipments Set 
                                ConsolFlag = '1',
	                            TotalShipPubRate = v.PubRate,
	                            TotalShipNegRate = v.NegRate,
	                            GrandTotalPubRate = v.PubRate + IsNull(v.PackageHandlingCharge,0) + IsNull(ShipmentHandlingCharge,0) + IsNull(TotalPkgSSPubRate,0) + IsNull(SpmtSSPubRate,0),
	                            GrandTotalNegRate = v.NegRate + IsNull(v.PackageHandlingCharge,0) + IsNull(ShipmentHandlingCharge,0) + IsNull(TotalPkgSSNegRate,0) + IsNull(SpmtSSNegRate,0)
                            from 
	                            rstShipments 
	                            inner join 
	                            (
			                            select 
			                            ShipmentId,
			                            sum(rstPackages.ShipPubRate) as PubRate,
			                            sum(rstPackages.ShipNegRate) as NegRate,
			                            sum(PackageHandlingCharge) as PackageHandlingCharge
		                            from 
			                            rstSites	
			                            inner join rstOrders on SiteId = rstOrders.Site_Id and SiteName = ?
			                            inner join rstShipments on OrderId = Order_Id 
			                            inner join rstPackages on ShipmentId = Shipment_Id and VoidNumber is null and CloseNumber = ?
		                            where 
			                            case when rstShipments.ShipToCustomer is null then Space(0) else rstShipments.ShipToCustomer end + '/' + case when rstShipments.ShipToCompany is null then Space(0) else rstShipments.ShipToCompany end + '/' +	case when rstShipments.ShipToAddress1 is null then Space(0) else rstShipments.ShipToAddress1 end + '/' + case when rstShipments.ShipToAddress2 is null then Space(0) else rstShipments.ShipToAddress2 end + '/' + case when rstShipments.ShipToAddress3 is null then Space(0) else rstShipments.ShipToAddress3 end + '/' + case when rstShipments.ShipToCity is null then Space(0) else rstShipments.ShipToCity end + '/' + case when rstShipments.ShipToState is null then Space(0) else rstShipments.ShipToState end  + '/' + case when rstShipments.ShipToZip is null then Space(0) else rstShipments.ShipToZip end 	+ '/' + case when rstShipments.ShipToPhone is null then Space(0) else rstShipments.ShipToPhone end =  ?
		                            group by 
			                            ShipmentId
	                            ) v on rstShipments.ShipmentId = v.ShipmentId
                            ";
            #endregion

            // Create a parameter collection to pass to the query.
            var updateRateForPackageQueryParameters = new StatementParameters();
            // The eleven ? markers bind in this order: code, then rate and weight for the public
            // rate, rate and weight again for the negotiated rate, then site, close number and key
            // for the package update and the same three for the shipment update.
            updateRateForPackageQueryParameters.Add("@consolidationCode", consolidationCode);
            updateRateForPackageQueryParameters.Add("@consolidationRatePub", consolidationRate);
            updateRateForPackageQueryParameters.Add("@consolidationWeightPub", consolidationWeight);
            updateRateForPackageQueryParameters.Add("@consolidationRateNeg", consolidationRate);
            updateRateForPackageQueryParameters.Add("@consolidationWeightNeg", consolidationWeight);
            updateRateForPackageQueryParameters.Add("@SiteNamePkg", siteName);
            updateRateForPackageQueryParameters.Add("@CloseNumberPkg", closeNumber);
            updateRateForPackageQueryParameters.Add("@shipToGroupKeyPkg", shipToGroupKey);
            updateRateForPackageQueryParameters.Add("@SiteName", siteName);
            updateRateForPackageQueryParameters.Add("@CloseNumber", closeNumber);
            updateRateForPackageQueryParameters.Add("@shipToGroupKey", shipToGroupKey);

            // Both statements run in this single call; the affected-row count is not used, so a
            // key that matches no rows changes nothing.
            Database.ExecuteNonQuery(DataSources.WeltaZo, updateRateForPackageQuery, updateRateForPackageQueryParameters);
        }

        /// <summary>
        /// Returns the latest CloseDateTime among non-void packages with this close number for the
        /// account's site and account number, or null when none match. Unlike
        /// ApplyConsolidationRates, it takes the close number as a string and filters by neither
        /// service nor status.
        /// </summary>
        public static DateTime? GetLastCloseDate(Account anAccount, string closeNumber)
        {
            #region SQL Statement

            string muQuery = @"
                        select 
	                        Max(CloseDateTime)
                        from 
	                        rstSites 
	                        inner join rstOrders on SiteId = rstOrders.Site_Id and SiteName = ? 
	                        inner join rstShipments on OrderId = Order_Id 
	                        inner join rstPackages on ShipmentId = Shipment_Id and CloseNumber = ? and VoidNumber is null
	                        inner join rstSiteAccounts on SiteAccountId = SiteAccount_Id and SiteId = rstSiteAccounts.Site_ID and AccountNumber = ?
                        ";

            #endregion

            // Create a parameter collection to pass to the query.
            var parameters = new StatementParameters();
            // The order of these three follows the markers: site name, close number, then account
            // number.
            parameters.Add("@siteName", anAccount.SiteName);
            parameters.Add("@closeNumber", closeNumber);
            parameters.Add("@accountNumber", anAccount.AccountNumber);
            // MAX over no matching rows still yields one row holding NULL, which arrives as DBNull
            // and is returned as null below.
            var queryResult = Database.ExecuteScalar(DataSources.WeltaZo, muQuery, parameters);

            if (queryResult == null || queryResult == DBNull.Value)
            {
                return null;
            }
            // The value is turned back into a DateTime by formatting and re-parsing it with the
            // current culture; text that does not parse gives null rather than an exception.
            if (DateTime.TryParse(queryResult.ToString(), out var returnDateTime))
            {
                return returnDateTime;
            }
            return null;
        }
    }
}
