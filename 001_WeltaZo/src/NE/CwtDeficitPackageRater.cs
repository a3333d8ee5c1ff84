/*
 * Prices a shipment at the hundredweight breakpoint at or above its ship weight. One SQL batch
 * fetches a published and a negotiated CWT rate, and the result becomes a PackageRate. GetRate
 * computes the ship weight, binds the same lane, zone, date, rating type, tier and weight values
 * into both halves of a UNION query, then reads at most one PUB row and one NEG row from the first
 * result table. Each row found has its per-unit rate scaled by its ShipWeightFrom over
 * RateSettings.CwtWeightFactor, and BuildCwtRate combines the two amounts with the minimum charge,
 * package average weight and the CWT limits from RateSettings. When only one kind is found it
 * stands in for both; when neither is, a NotFound exception is raised.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Data;
using Bx;
using WeltaZo.Carriers.Rating.Weights;
using App.Shipping.Support;

namespace NE
{
    /// <summary>
    /// Inherits its constructor state and BuildCwtRate from CwtRating.CwtPackageRateCalculator and
    /// overrides only how the rate rows are looked up and scaled.
    /// </summary>
    class CwtDeficitPackageRater : CwtRating.CwtPackageRateCalculator
    {
        /// <summary>
        /// Convenience overload that rates at tier 0; every other argument is passed through
        /// unchanged.
        /// </summary>
        public CwtDeficitPackageRater(
            string siteName,
            string siteServiceCode,
            string carrierAbbreviation,
            string siteAccountName,
            string siteAccountNumber,
            string shipToStreetAddress,
            string shipToCity,
            string shipToState,
            string shipToZip,
            string shipToCountry,
            string originCountry,
            CountryIsoType countryIsoType,
            decimal actualWeight,
            int length,
            int width,
            int height,
            DateTime shipDate,
            IShipWeightCalculator swc)
            : this(siteName,
                  siteServiceCode,
                  carrierAbbreviation,
                  siteAccountName,
                  siteAccountNumber,
                  shipToStreetAddress,
                  shipToCity,
                  shipToState,
                  shipToZip,
                  shipToCountry,
                  originCountry,
                  countryIsoType,
                  actualWeight,
                  length,
                  width,
                  height,
                  shipDate,
                  swc,
                  0)
        { }

        /// <summary>
        /// Hands every argument, including tier, to the base calculator; the class keeps no state
        /// of its own, so GetRate reads only inherited members.
        /// </summary>
        public CwtDeficitPackageRater(
            string siteName,
            string siteServiceCode,
            string carrierAbbreviation,
            string siteAccountName,
            string siteAccountNumber,
            string shipToStreetAddress,
            string shipToCity,
            string shipToState,
            string shipToZip,
            string shipToCountry,
            string originCountry,
            CountryIsoType countryIsoType,
            decimal actualWeight,
            int length,
            int width,
            int height,
            DateTime shipDate,
            IShipWeightCalculator swc,
            int tier)
            : base(
                  siteName,
                  siteServiceCode,
                  carrierAbbreviation,
                  siteAccountName,
                  siteAccountNumber,
                  shipToStreetAddress,
                  shipToCity,
                  shipToState,
                  shipToZip,
                  shipToCountry,
                  originCountry,
                  countryIsoType,
                  actualWeight,
                  length,
                  width,
                  height,
                  shipDate,
                  swc,
                  tier)
        { }

        /// <summary>
        /// Returns a rate priced at the next weight breakpoint instead of the exact ship weight,
        /// and throws when neither a published nor a negotiated breakpoint row exists.
        /// </summary>
        public override PackageRate GetRate()
        {
            // Runs before the parameters are built, since OC.ShipWeight is read below for both
            // weight filters and is passed on to BuildCwtRate.
            GetShipWeight();

            // The PUB half (Pos 1) reads rstCwtPubRates by carrier and service code, and the NEG
            // half (Pos 2) reads rstCwtNegRates through the site, its accounts and carriers. Each
            // half keeps rows for the zone, rating type and tier that are in effect on the ship
            // date and whose rate group links the resolved origin and destination country IDs.
            // ShipWeightFrom must be at or above the ship weight, and top 1 gives at most one row
            // per half. A null ExpirationDate compares the date with itself and passes. Null
            // MinimumCharge or PackageAverageWeight comes back as -1, and the literal Pos column
            // keeps the two rows distinct under UNION.
            string sqlStatement0 =
                @"
                            select top 1
	                            1 as Pos,
	                            'PUB' as RateType,
	                            rstCWTPubRates.CWTPubRate,
                                rstCwtPubRates.ShipWeightFrom,
	                            IsNull(rstCwtPubRates.MinimumCharge,-1) as MinimumCharge,
                                IsNull(rstCwtPubRates.PackageAverageWeight,-1) as PackageAverageWeight
                            from 
	                            rstCarriers 
	                            inner join rstCarrierServices on CarrierID = rstCarrierServices.Carrier_ID and CarrierAbbreviation = @PubCarrierAbbreviation and ServiceCode = @PubServiceCode
	                            inner join rstCwtPubRates on CarrierServiceID = rstCwtPubRates.CarrierService_ID and rstCwtPubRates.Zone_id = @PubZoneId and @PubShipDateA >= rstCwtPubRates.EffectiveDate and @PubShipDateB <= case when rstCwtPubRates.ExpirationDate is null then @PubShipDateC else rstCwtPubRates.ExpirationDate end
	                            inner join rstRateGroups on RateGroupID = rstCwtPubRates.RateGroup_ID and RatingType = @PubRatingType
	                            inner join 
                                (
                                    Select 
                                        (select 
                                                CountryID 
                                        from 
                                                rstCountries
                                        where 
                                                CountryName = case when @PubOriginCountryNameTest = '0' then @PubOriginCountryName else CountryName end and
                                                IsoAlpha2 = case when @PubOriginIsoAlpha2Test = '2' then @PubOriginIsoAlpha2 else IsoAlpha2 end and
                                                IsoAlpha3 = case when @PubOriginIsoAlpha3Test = '3' then @PubOriginIsoAlpha3 else IsoAlpha3 end and
                                                IsoNumeric3 = case when @PubOriginIsoNumeric3Test = '1' then @PubOriginIsoNumeric3 else IsoNumeric3 end 
                                        ) as Origin,
                                        (
                                        select 
                                                CountryID Destination
                                        from 
                                                rstCountries
                                        where 
                                                CountryName = case when @PubDestinationCountryNameTest = '0' then @PubDestinationCountryName else CountryName end and
                                                IsoAlpha2 = case when @PubDestinationIsoAlpha2Test = '2' then @PubDestinationIsoAlpha2 else IsoAlpha2 end and
                                                IsoAlpha3 = case when @PubDestinationIsoAlpha3Test = '3' then @PubDestinationIsoAlpha3 else IsoAlpha3 end and
                                                IsoNumeric3 = case when @PubDestinationIsoNumeric3Test = '1' then @PubDestinationIsoNumeric3 else IsoNumeric3 end 
                                        ) as Destination
                                ) locations on locations.Origin = rstRateGroups.OriginCountry_ID and locations.destination = rstRateGroups.ShipToCountry_ID and rstRateGroups.Carrier_Id = CarrierId
                            where 
	                            rstCwtPubRates.Tier = @PubTier
                            group by 
	                            rstCWTPubRates.CWTPubRate,
	                            rstCwtPubRates.MinimumCharge,
                                rstCwtPubRates.PackageAverageWeight,
	                            rstCWTPubRates.ShipWeightFrom
                            having 
	                            rstCWTPubRates.ShipWeightFrom >= @PubTotalWeight
                            union 
	                            select top 1
	                            2 as Pos,
	                            'NEG' as RateType,
	                            rstCwtNegRates.CWTNegRate,
                                rstCwtNegRates.ShipWeightFrom,
	                            IsNull(rstCwtNegRates.MinimumCharge,-1) as MinimumCharge,
                                IsNull(rstCwtNegRates.PackageAverageWeight,-1) as PackageAverageWeight
                            from 
	                            rstSites 
	                            inner join rstSiteAccounts on SiteID = rstSiteAccounts.Site_ID and SiteName = @NegSiteName 
	                            inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_ID
	                            inner join rstCarriers on CarrierID = rstSiteCarriers.Carrier_ID and CarrierAbbreviation = @NegCarrierAbbreviation
	                            inner join rstCarrierServices on CarrierID = rstCarrierServices.Carrier_ID and ServiceCode = @NegServiceCode
	                            inner join rstCwtNegRates on CarrierServiceID = rstCwtNegRates.CarrierService_ID and rstCwtNegRates.SiteAccount_ID = SiteAccountID and rstCWTNegRates.Zone_id = @NegZoneId and @NegShipDateA >= rstCwtNegRates.EffectiveDate and @NegShipDateB <= case when rstCwtNegRates.ExpirationDate is null then @NegShipDateC else rstCwtNegRates.ExpirationDate end
	                            inner join rstRateGroups on RateGroupID = rstCwtNegRates.RateGroup_ID and RatingType = @NegRatingType
	                            inner join 
                                (
                                    Select 
                                        (select 
                                                CountryID 
                                        from 
                                                rstCountries
                                        where 
                                                CountryName = case when @NegOriginCountryNameTest = '0' then @NegOriginCountryName else CountryName end and
                                                IsoAlpha2 = case when @NegOriginIsoAlpha2Test = '2' then @NegOriginIsoAlpha2 else IsoAlpha2 end and
                                                IsoAlpha3 = case when @NegOriginIsoAlpha3Test = '3' then @NegOriginIsoAlpha3 else IsoAlpha3 end and
                                                IsoNumeric3 = case when @NegOriginIsoNumeric3Test = '1' then @NegOriginIsoNumeric3 else IsoNumeric3 end 
                                        ) as Origin,
                                        (
                                        select 
                                                CountryID Destination
                                        from 
                                                rstCountries
                                        where 
                                                CountryName = case when @NegDestinationCountryNameTest = '0' then @NegDestinationCountryName else CountryName end and
                                                IsoAlpha2 = case when @NegDestinationIsoAlpha2Test = '2' then @NegDestinationIsoAlpha2 else IsoAlpha2 end and
                                                IsoAlpha3 = case when @NegDestinationIsoAlpha3Test = '3' then @NegDestinationIsoAlpha3 else IsoAlpha3 end and
                                                IsoNumeric3 = case when @NegDestinationIsoNumeric3Test = '1' then @NegDestinationIsoNumeric3 else IsoNumeric3 end 
                                        ) as Destination
                                ) locations on locations.Origin = rstRateGroups.OriginCountry_ID and locations.destination = rstRateGroups.ShipToCountry_ID and rstRateGroups.Carrier_Id = CarrierId 
                            where 
	                            rstCwtNegRates.Tier = @NegTier and 
	                            rstSiteAccounts.AccountName = case when len(@SiteAccountAccountNameTest) = 0 then rstSiteAccounts.AccountName else @SiteAccountAccountName end AND 
	                            rstSiteAccounts.AccountNumber = case when len(@SiteAccountAccountNumberTest) = 0 then rstSiteAccounts.AccountNumber else @SiteAccountAccountNumber end
                            group by 
	                            rstCwtNegRates.CWTNegRate,
	                            rstCwtNegRates.MinimumCharge,
                                rstCwtNegRates.PackageAverageWeight,
	                            rstCwtNegRates.ShipWeightFrom
                            having 
	                            rstCwtNegRates.ShipWeightFrom >= @NegTotalWeight
                    ;
                    ";

            // Parameter names differ between the halves, so every shared value is bound twice,
            // once with a Pub prefix and once with a Neg prefix; the three ship-date slots in each
            // half all get the same value.
            StatementParameters sqlParameters = new StatementParameters();
            sqlParameters.Add("@PubCarrierAbbreviation", ServiceInfo.CarrierAbbreviation);
            sqlParameters.Add("@PubServiceCode", ServiceInfo.ServiceCode);
            sqlParameters.Add("@PubZoneId", OA.ZoneNumber);
            sqlParameters.Add("@PubShipDateA", MQ);
            sqlParameters.Add("@PubShipDateB", MQ);
            sqlParameters.Add("@PubShipDateC", MQ);
            sqlParameters.Add("@PubRatingType", Qe);

            // MS goes to every Test parameter and MR to every origin value, so the one MS value
            // picks which rstCountries column ('0' name, '2' alpha-2, '3' alpha-3, '1' numeric) is
            // compared with MR, while the other three columns are compared with themselves.
            sqlParameters.Add("@PubOriginCountryNameTest", MS);
            sqlParameters.Add("@PubOriginCountryName", MR);
            sqlParameters.Add("@PubOriginIsoAlpha2Test", MS);
            sqlParameters.Add("@PubOriginIsoAlpha2", MR);
            sqlParameters.Add("@PubOriginIsoAlpha3Test", MS);
            sqlParameters.Add("@PubOriginIsoAlpha3", MR);
            sqlParameters.Add("@PubOriginIsoNumeric3Test", MS);
            sqlParameters.Add("@PubOriginIsoNumeric3", MR);

            // Same pattern for the destination with KW as the value; the origin and destination
            // subqueries each yield the CountryID that rstRateGroups must match.
            sqlParameters.Add("@PubDestinationCountryNameTest", MS);
            sqlParameters.Add("@PubDestinationCountryName", KW);
            sqlParameters.Add("@PubDestinationIsoAlpha2Test", MS);
            sqlParameters.Add("@PubDestinationIsoAlpha2", KW);
            sqlParameters.Add("@PubDestinationIsoAlpha3Test", MS);
            sqlParameters.Add("@PubDestinationIsoAlpha3", KW);
            sqlParameters.Add("@PubDestinationIsoNumeric3Test", MS);
            sqlParameters.Add("@PubDestinationIsoNumeric3", KW);

            // Restrict the PUB half to this tier and to breakpoints at or above the computed ship
            // weight.
            sqlParameters.Add("@PubTier", Tier);
            sqlParameters.Add("@PubTotalWeight", OC.ShipWeight);

            // Matches SiteName, which scopes the negotiated rows to that site's accounts and
            // carriers.
            sqlParameters.Add("@NegSiteName", MM);
            sqlParameters.Add("@NegCarrierAbbreviation", ServiceInfo.CarrierAbbreviation);
            sqlParameters.Add("@NegServiceCode", ServiceInfo.ServiceCode);
            sqlParameters.Add("@NegZoneId", OA.ZoneNumber);
            sqlParameters.Add("@NegShipDateA", MQ);
            sqlParameters.Add("@NegShipDateB", MQ);
            sqlParameters.Add("@NegShipDateC", MQ);
            sqlParameters.Add("@NegRatingType", Qe);

            sqlParameters.Add("@NegOriginCountryNameTest", MS);
            sqlParameters.Add("@NegOriginCountryName", MR);
            sqlParameters.Add("@NegOriginIsoAlpha2Test", MS);
            sqlParameters.Add("@NegOriginIsoAlpha2", MR);
            sqlParameters.Add("@NegOriginIsoAlpha3Test", MS);
            sqlParameters.Add("@NegOriginIsoAlpha3", MR);
            sqlParameters.Add("@NegOriginIsoNumeric3Test", MS);
            sqlParameters.Add("@NegOriginIsoNumeric3", MR);

            sqlParameters.Add("@NegDestinationCountryNameTest", MS);
            sqlParameters.Add("@NegDestinationCountryName", KW);
            sqlParameters.Add("@NegDestinationIsoAlpha2Test", MS);
            sqlParameters.Add("@NegDestinationIsoAlpha2", KW);
            sqlParameters.Add("@NegDestinationIsoAlpha3Test", MS);
            sqlParameters.Add("@NegDestinationIsoAlpha3", KW);
            sqlParameters.Add("@NegDestinationIsoNumeric3Test", MS);
            sqlParameters.Add("@NegDestinationIsoNumeric3", KW);

            sqlParameters.Add("@NegTier", Tier);
            // Each account value also serves as its own Test value: the SQL drops the AccountName
            // or AccountNumber filter when the value has length 0, so an empty string matches any
            // account of the site.
            sqlParameters.Add("@SiteAccountAccountNameTest", MO);
            sqlParameters.Add("@SiteAccountAccountName", MO);
            sqlParameters.Add("@SiteAccountAccountNumberTest", MP);
            sqlParameters.Add("@SiteAccountAccountNumber", MP);
            sqlParameters.Add("@NegTotalWeight", OC.ShipWeight);

            // The client and the DataSet are both disposed whether a rate is returned or the
            // exception is thrown.
            using (DatabaseClient sqlDataAccessAdapter = new DatabaseClient(DataSources.WeltaZo))
            {
                using (DataSet ds = sqlDataAccessAdapter.ExecuteDataSet(sqlStatement0, sqlParameters))
                {
                    // Null means the matching row was not found; the four-way choice after the
                    // reads depends on this.
                    decimal? pubRate = null;
                    decimal? negRate = null;

                    // Per-unit CWT rates as read, kept apart from the scaled amounts because
                    // BuildCwtRate takes both.
                    decimal? pubCwtRate = null;
                    decimal? negCwtRate = null;
                    decimal? minimumCharge = null;
                    decimal? packageAverageWeight = null;

                    // Select on RateType splits the union result; rows0 holds at most one row
                    // because the PUB half is top 1.
                    DataRow[] rows0 = ds.Tables[0].Select("RateType='PUB'");
                    if (rows0.Length != 0)
                    {
                        // Direct casts expect CWTPubRate as decimal and ShipWeightFrom as int in
                        // the result set; any other column type throws InvalidCastException.
                        pubCwtRate = (decimal)rows0[0]["CWTPubRate"];
                        int? shipWeightFrom = (int)rows0[0]["ShipWeightFrom"];
                        int typeBase = RateSettings.CwtWeightFactor;
                        // The division is between ints, so the quotient is a whole number before
                        // it becomes decimal; e.g. ShipWeightFrom 500 with a factor of 100 gives
                        // 5.
                        decimal? d = (shipWeightFrom / typeBase);
                        decimal? d1 = pubCwtRate;

                        // Amount for the breakpoint: 5 units at a CWT rate of 12.50 gives a
                        // pubRate of 62.50.
                        pubRate = d * d1;

                        // Minimum charge and package average weight come from this row unless a
                        // NEG row is found below, which overwrites them.
                        minimumCharge = (decimal)rows0[0]["MinimumCharge"];
                        packageAverageWeight = (int)rows0[0]["PackageAverageWeight"];
                    }

                    // Same read for the negotiated row; when both rows exist, its MinimumCharge
                    // and PackageAverageWeight are the values passed on.
                    DataRow[] rows1 = ds.Tables[0].Select("RateType='NEG'");
                    if (rows1.Length != 0)
                    {
                        negCwtRate = (decimal)rows1[0]["CWTNegRate"];
                        int? shipWeightFrom = (int)rows1[0]["ShipWeightFrom"];
                        int typeBase = RateSettings.CwtWeightFactor;
                        decimal? d = (shipWeightFrom / typeBase);
                        decimal? d1 = negCwtRate;

                        negRate = d * d1;

                        minimumCharge = (decimal)rows1[0]["MinimumCharge"];
                        packageAverageWeight = (int)rows1[0]["PackageAverageWeight"];
                    }

                    // Four outcomes: both rates found, only published, only negotiated, or none.
                    if (pubRate != null && negRate != null)
                    {
                        // Both rows found: published and negotiated amounts and per-unit rates go
                        // in as separate pairs, together with OC.ShipWeight and the CWT limits and
                        // weight factor from RateSettings.
                        return BuildCwtRate(
                            pubRate.Value,
                            negRate.Value,
                            OC.ShipWeight,
                            xH,
                            MN,
                            ServiceInfo.ServiceName,
                            ServiceInfo.ServiceCode, 
                            ServiceInfo.ServiceName,
                            MP,
                            ServiceInfo.ServiceLevel,
                            pubCwtRate.GetValueOrDefault(),
                            negCwtRate.GetValueOrDefault(),
                            RateSettings.CwtMinShipmentWeight,
                            packageAverageWeight.GetValueOrDefault(-1),
                            minimumCharge.GetValueOrDefault(-1),
                            RateSettings.CwtMinPackageRate,
                            RateSettings.CwtWeightFactor
                            );
                    }
                    else if (pubRate != null && negRate == null)
                    {
                        // Only the published row exists, so its amount and per-unit rate fill both
                        // the published and negotiated slots, making the two equal.
                        return BuildCwtRate(
                            pubRate.Value,
                            pubRate.Value,
                            OC.ShipWeight,
                            xH,
                            MN,
                            ServiceInfo.ServiceName,
                            ServiceInfo.ServiceCode,
                            ServiceInfo.ServiceName,
                            MP,
                            ServiceInfo.ServiceLevel,
                            pubCwtRate.GetValueOrDefault(),
                            pubCwtRate.GetValueOrDefault(),
                            RateSettings.CwtMinShipmentWeight,
                            packageAverageWeight.GetValueOrDefault(-1),
                            minimumCharge.GetValueOrDefault(-1),
                            RateSettings.CwtMinPackageRate,
                            RateSettings.CwtWeightFactor
                            );
                    }
                    else if (negRate != null && pubRate == null)
                    {
                        // Only the negotiated row exists; it fills both slots the same way, so the
                        // reported published rate equals the negotiated one.
                        return BuildCwtRate(
                            negRate.Value,
                            negRate.Value,
                            OC.ShipWeight,
                            xH,
                            MN,
                            ServiceInfo.ServiceName,
                            ServiceInfo.ServiceCode,
                            ServiceInfo.ServiceName,
                            MP,
                            ServiceInfo.ServiceLevel,
                            negCwtRate.GetValueOrDefault(),
                            negCwtRate.GetValueOrDefault(),
                            RateSettings.CwtMinShipmentWeight,
                            packageAverageWeight.GetValueOrDefault(-1),
                            minimumCharge.GetValueOrDefault(-1),
                            RateSettings.CwtMinPackageRate,
                            RateSettings.CwtWeightFactor
                            );
                    }
                    else
                    {
                        // No breakpoint row in either half, so rating fails with a NotFound
                        // exception instead of returning a partial rate.
                        throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "CWT Deficit Package Rate");
                    }
                }
            }
        }
    }
}
