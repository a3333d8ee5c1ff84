/*
 * Prices one package at a per-hundred weight rate. A single SQL query collects PUB, NEG and CORP
 * rate rows that match the carrier service, zone, ship date, tier, route and weight band. GetRate
 * then prices the first PUB row and the preferred NEG-or-CORP row as ship weight divided by a site
 * weight factor, times the per-hundred rate. The settings and service info loaded in the
 * constructor are reused by every GetRate call, and Tier can be changed between calls. If only one
 * side matches, it fills both the PUB and NEG amounts; if neither matches, an exception is thrown.
 * BuildCwtRate copies the figures and the calculator's own state into a CwtPackageRate.
 */
using Bx;
using Fz;
using LN;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Resources;
using System;
using System.Data;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Data;
using App.ServiceCaching;

namespace CwtRating
{
    /// <summary>
    /// Overrides GetRate from NE.Qd, and keeps the row choice and the result building in virtual
    /// methods so a subclass can change either one.
    /// </summary>
    internal class CwtPackageRateCalculator : NE.Qd
    {
        #region Members & Constructors

        /// <summary>
        /// Loaded once per instance from the site name, service code and account number. GetRate
        /// divides by its CwtWeightFactor for every charge, and CwtMinShipmentWeight and
        /// CwtMinPackageRate are copied onto the result unchanged.
        /// </summary>
        protected readonly ServiceConfiguration RateSettings;
        /// <summary>
        /// Supplies the carrier abbreviation and service code bound into all three query branches,
        /// and the service name and level copied onto the result. It is looked up from the site
        /// name and site service code, not from the carrierAbbreviation argument.
        /// </summary>
        protected readonly CarrierServiceInfo ServiceInfo;
        /// <summary>
        /// Nullable backing value for Tier. The constructors always assign it, so the fallback of 0
        /// in Tier applies only if a subclass later sets it to null.
        /// </summary>
        protected int? TierValue;

        #endregion

        /// <summary>
        /// Forwards every argument and fixes the tier at 0.
        /// </summary>
        public CwtPackageRateCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, IShipWeightCalculator swc) : this(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, swc, 0) { }

        /// <summary>
        /// Hands the shipment details to the base with decimal.Zero and two false flags, then
        /// stores the tier and loads the two lookups GetRate depends on.
        /// </summary>
        public CwtPackageRateCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, IShipWeightCalculator swc, int tier) : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, swc, decimal.Zero, false, false)
        {
            TierValue = tier;
            RateSettings = SiteRateSettingsFactory.GetService(siteName, siteServiceCode, siteAccountNumber);
            ServiceInfo = CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode);
        }

        #region Properties

        /// <summary>
        /// Read when the query parameters are bound, so a value assigned between GetRate calls
        /// decides which tier rows the next call matches.
        /// </summary>
        public virtual int Tier { get => TierValue.GetValueOrDefault(); set => TierValue = value; }

        #endregion

        /// <summary>
        /// Runs one query, reads the first PUB row and the first NEG row (or the first CORP row
        /// when there is no NEG row), prices each one, and returns a CwtPackageRate. It throws
        /// CwtPackageRateNotFoundRatingException when neither side yields a row.
        /// </summary>
        public override PackageRate GetRate()
        {
            // Called before any parameter is bound, so it runs ahead of every read of
            // OC.ShipWeight in the weight-band filters and in the charge arithmetic.
            GetShipWeight();

            DataSet rates;
            // The three union branches are tagged Pos 1 PUB, 2 NEG and 3 CORP, and each matches
            // carrier, service code, zone, tier and rating type. A null ExpirationDate turns the
            // upper date bound into the ship date itself, which leaves the range open-ended. A
            // ShipWeightTo of -1 (or null) becomes the ship weight through nullif/coalesce, so a
            // band of 200 to -1 matches a weight of 250. A null MinimumCharge or
            // PackageAverageWeight comes back as -1.
            const string Query = @"
                    select 
	                    1 as Pos,
	                    'PUB' as RateType,
	                    rstCWTPubRates.CWTPubRate as CwtRate,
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
	                    rstCwtPubRates.Tier = @PubTier and 
	                    @PubTotalWeightA between rstCWTPubRates.ShipWeightFrom and coalesce(nullif(rstCWTPubRates.ShipWeightTo,-1),@PubTotalWeightB)
                    union
                    select 
	                    2 as Pos,
	                    'NEG' as RateType,
	                    rstCwtNegRates.CWTNegRate as CwtRate,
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
	                    @NegTotalWeightA between rstCwtNegRates.ShipWeightFrom and coalesce(nullif(rstCwtNegRates.ShipWeightTo,-1),@NegTotalWeightB) and
	                    rstSiteAccounts.AccountName = case when len(@SiteAccountAccountNameTest) = 0 then rstSiteAccounts.AccountName else @SiteAccountAccountName end AND 
	                    rstSiteAccounts.AccountNumber = case when len(@SiteAccountAccountNumberTest) = 0 then rstSiteAccounts.AccountNumber else @SiteAccountAccountNumber end
                    union
                    select 
	                    3 as Pos,
	                    'CORP' as RateType,
	                    rstCWTCorpRates.CWTCorpRate as CwtRate,
	                    IsNull(rstCWTCorpRates.MinimumCharge,-1) as MinimumCharge,
                        IsNull(rstCWTCorpRates.PackageAverageWeight,-1) as PackageAverageWeight
                    from 
	                    rstCarriers 
	                    inner join rstCarrierServices on CarrierID = rstCarrierServices.Carrier_ID and CarrierAbbreviation = @CorpCarrierAbbreviation and ServiceCode = @CorpServiceCode
	                    inner join rstCWTCorpRates on CarrierServiceID = rstCWTCorpRates.CarrierService_ID and rstCWTCorpRates.Zone_id = @CorpZoneId and @CorpShipDateA >= rstCWTCorpRates.EffectiveDate and @CorpShipDateB <= case when rstCWTCorpRates.ExpirationDate is null then @CorpShipDateC else rstCWTCorpRates.ExpirationDate end
	                    inner join rstRateGroups on RateGroupID = rstCWTCorpRates.RateGroup_ID and RatingType = @CorpRatingType
	                    inner join 
                        (
                            Select 
                                (select 
                                        CountryID 
                                from 
                                        rstCountries
                                where 
                                        CountryName = case when @CorpOriginCountryNameTest = '0' then @CorpOriginCountryName else CountryName end and
                                        IsoAlpha2 = case when @CorpOriginIsoAlpha2Test = '2' then @CorpOriginIsoAlpha2 else IsoAlpha2 end and
                                        IsoAlpha3 = case when @CorpOriginIsoAlpha3Test = '3' then @CorpOriginIsoAlpha3 else IsoAlpha3 end and
                                        IsoNumeric3 = case when @CorpOriginIsoNumeric3Test = '1' then @CorpOriginIsoNumeric3 else IsoNumeric3 end 
                                ) as Origin,
                                (
                                select 
                                        CountryID Destination
                                from 
                                        rstCountries
                                where 
                                        CountryName = case when @CorpDestinationCountryNameTest = '0' then @CorpDestinationCountryName else CountryName end and
                                        IsoAlpha2 = case when @CorpDestinationIsoAlpha2Test = '2' then @CorpDestinationIsoAlpha2 else IsoAlpha2 end and
                                        IsoAlpha3 = case when @CorpDestinationIsoAlpha3Test = '3' then @CorpDestinationIsoAlpha3 else IsoAlpha3 end and
                                        IsoNumeric3 = case when @CorpDestinationIsoNumeric3Test = '1' then @CorpDestinationIsoNumeric3 else IsoNumeric3 end 
                                ) as Destination
                        ) locations on locations.Origin = rstRateGroups.OriginCountry_ID and locations.destination = rstRateGroups.ShipToCountry_ID and rstRateGroups.Carrier_Id = CarrierId 
                    where 
	                    rstCWTCorpRates.Tier = @CorpTier and 
	                    @CorpTotalWeightA between rstCWTCorpRates.ShipWeightFrom and coalesce(nullif(rstCWTCorpRates.ShipWeightTo,-1),@CorpTotalWeightB)
                    ";

            // Each named parameter appears only once in the SQL text. Values used in several
            // places are therefore bound again under the A, B and C suffixes, and each branch gets
            // its own Pub, Neg or Corp copy.
            StatementParameters db = new StatementParameters();
            db.Add("@PubCarrierAbbreviation", ServiceInfo.CarrierAbbreviation);
            db.Add("@PubServiceCode", ServiceInfo.ServiceCode);
            // All three branches get the same zone number, so PUB, NEG and CORP rows are looked up
            // for the same zone.
            db.Add("@PubZoneId", OA.ZoneNumber);
            db.Add("@PubShipDateA", MQ);
            db.Add("@PubShipDateB", MQ);
            db.Add("@PubShipDateC", MQ);
            db.Add("@PubRatingType", Qe);
            // The same MS value fills all four origin Test slots. The SQL compares a column with
            // MR only when its Test value equals that column's code: '0' name, '2' alpha-2, '3'
            // alpha-3, '1' numeric-3. Because the codes differ, at most one filter is active. With
            // MS equal to '2', only IsoAlpha2 is checked against MR, and the other three columns
            // are compared with themselves.
            db.Add("@PubOriginCountryNameTest", MS);
            db.Add("@PubOriginCountryName", MR);
            db.Add("@PubOriginIsoAlpha2Test", MS);
            db.Add("@PubOriginIsoAlpha2", MR);
            db.Add("@PubOriginIsoAlpha3Test", MS);
            db.Add("@PubOriginIsoAlpha3", MR);
            db.Add("@PubOriginIsoNumeric3Test", MS);
            db.Add("@PubOriginIsoNumeric3", MR);
            // Destination matching mirrors origin matching, with the same MS selector and KW as
            // the value, so origin and destination are always matched on the same column.
            db.Add("@PubDestinationCountryNameTest", MS);
            db.Add("@PubDestinationCountryName", KW);
            db.Add("@PubDestinationIsoAlpha2Test", MS);
            db.Add("@PubDestinationIsoAlpha2", KW);
            db.Add("@PubDestinationIsoAlpha3Test", MS);
            db.Add("@PubDestinationIsoAlpha3", KW);
            db.Add("@PubDestinationIsoNumeric3Test", MS);
            db.Add("@PubDestinationIsoNumeric3", KW);
            // Tier is read here, once for each branch, at the moment of binding.
            db.Add("@PubTier", Tier);
            // Bound twice because the SQL uses the weight both as the value being tested and as
            // the upper bound for open-ended weight bands.
            db.Add("@PubTotalWeightA", OC.ShipWeight);
            db.Add("@PubTotalWeightB", OC.ShipWeight);

            // Only the NEG branch is restricted to a site; PUB and CORP rows apply to any site
            // that uses this carrier service.
            db.Add("@NegSiteName", MM);
            db.Add("@NegCarrierAbbreviation", ServiceInfo.CarrierAbbreviation);
            db.Add("@NegServiceCode", ServiceInfo.ServiceCode);
            db.Add("@NegZoneId", OA.ZoneNumber);
            db.Add("@NegShipDateA", MQ);
            db.Add("@NegShipDateB", MQ);
            db.Add("@NegShipDateC", MQ);
            db.Add("@NegRatingType", Qe);
            db.Add("@NegOriginCountryNameTest", MS);
            db.Add("@NegOriginCountryName", MR);
            db.Add("@NegOriginIsoAlpha2Test", MS);
            db.Add("@NegOriginIsoAlpha2", MR);
            db.Add("@NegOriginIsoAlpha3Test", MS);
            db.Add("@NegOriginIsoAlpha3", MR);
            db.Add("@NegOriginIsoNumeric3Test", MS);
            db.Add("@NegOriginIsoNumeric3", MR);
            db.Add("@NegDestinationCountryNameTest", MS);
            db.Add("@NegDestinationCountryName", KW);
            db.Add("@NegDestinationIsoAlpha2Test", MS);
            db.Add("@NegDestinationIsoAlpha2", KW);
            db.Add("@NegDestinationIsoAlpha3Test", MS);
            db.Add("@NegDestinationIsoAlpha3", KW);
            db.Add("@NegDestinationIsoNumeric3Test", MS);
            db.Add("@NegDestinationIsoNumeric3", KW);
            db.Add("@NegTier", Tier);
            db.Add("@NegTotalWeightA", OC.ShipWeight);
            db.Add("@NegTotalWeightB", OC.ShipWeight);
            // Each account filter is skipped when its Test value has length 0, because the column
            // is then compared with itself. The Test and value slots receive the same MO or MP, so
            // a non-empty account name or number limits NEG rows to that account, while an empty
            // one lets every account of the site match.
            db.Add("@SiteAccountAccountNameTest", MO);
            db.Add("@SiteAccountAccountName", MO);
            db.Add("@SiteAccountAccountNumberTest", MP);
            db.Add("@SiteAccountAccountNumber", MP);

            // The CORP branch uses the same filters as PUB but reads rstCWTCorpRates; its rows are
            // used only when no NEG row matches.
            db.Add("@CorpCarrierAbbreviation", ServiceInfo.CarrierAbbreviation);
            db.Add("@CorpServiceCode", ServiceInfo.ServiceCode);
            db.Add("@CorpZoneId", OA.ZoneNumber);
            db.Add("@CorpShipDateA", MQ);
            db.Add("@CorpShipDateB", MQ);
            db.Add("@CorpShipDateC", MQ);
            db.Add("@CorpRatingType", Qe);
            db.Add("@CorpOriginCountryNameTest", MS);
            db.Add("@CorpOriginCountryName", MR);
            db.Add("@CorpOriginIsoAlpha2Test", MS);
            db.Add("@CorpOriginIsoAlpha2", MR);
            db.Add("@CorpOriginIsoAlpha3Test", MS);
            db.Add("@CorpOriginIsoAlpha3", MR);
            db.Add("@CorpOriginIsoNumeric3Test", MS);
            db.Add("@CorpOriginIsoNumeric3", MR);
            db.Add("@CorpDestinationCountryNameTest", MS);
            db.Add("@CorpDestinationCountryName", KW);
            db.Add("@CorpDestinationIsoAlpha2Test", MS);
            db.Add("@CorpDestinationIsoAlpha2", KW);
            db.Add("@CorpDestinationIsoAlpha3Test", MS);
            db.Add("@CorpDestinationIsoAlpha3", KW);
            db.Add("@CorpDestinationIsoNumeric3Test", MS);
            db.Add("@CorpDestinationIsoNumeric3", KW);
            db.Add("@CorpTier", Tier);
            db.Add("@CorpTotalWeightA", OC.ShipWeight);
            db.Add("@CorpTotalWeightB", OC.ShipWeight);

            // Both the client and the DataSet are disposed when these blocks are left, including
            // when the method returns or throws from inside them.
            using (DatabaseClient client = new DatabaseClient(DataSources.WeltaZo))
            {
                using (rates = client.ExecuteDataSet(Query, db))
                {
                    // Each of these stays null until its row is read; the final branches decide on
                    // the result by testing pub and neg against null.
                    decimal? pub = null;
                    decimal? neg = null;
                    decimal? pubCwt = null;
                    decimal? negCwt = null;
                    decimal? minRate = null;
                    decimal? avgPackWeight = null;

                    // Filters the first result table in memory by the RateType tag, and only
                    // element 0 of the matches is read.
                    DataRow[] pubResults = rates.Tables[0].Select("RateType='PUB'");
                    DataRow[] negResults;
                    decimal shipmentSizeInHundreds;

                    if (pubResults.Length > 0)
                    {
                        // These casts unbox, so CwtRate and MinimumCharge must arrive as decimal
                        // and PackageAverageWeight as int; any other column type raises
                        // InvalidCastException.
                        pubCwt = (decimal)pubResults[0]["CwtRate"];

                        // With ship weight 250 and factor 100, shipmentSizeInHundreds is 2.5, and
                        // a per-hundred rate of 12.40 gives pub = 31.00. A factor of 0 throws
                        // DivideByZeroException.
                        shipmentSizeInHundreds = (OC.ShipWeight / RateSettings.CwtWeightFactor);
                        pub = shipmentSizeInHundreds * pubCwt;
                        // Holds -1 when the database column was null.
                        minRate = (decimal)pubResults[0]["MinimumCharge"];
                        avgPackWeight = (int)pubResults[0]["PackageAverageWeight"];
                    }

                    // NEG rows take priority over CORP rows, and whichever is chosen is treated as
                    // the NEG side from here on.
                    negResults = SelectNegOrCorpRates(rates.Tables[0]);
                    if (negResults.Length > 0)
                    {
                        negCwt = (decimal)negResults[0]["CwtRate"];
                        shipmentSizeInHundreds = (OC.ShipWeight / RateSettings.CwtWeightFactor);
                        neg = shipmentSizeInHundreds * negCwt;
                        // Overwrites the values taken from the PUB row, so when both sides exist
                        // the result carries the minimum charge and average package weight of the
                        // NEG or CORP row.
                        minRate = (decimal)negResults[0]["MinimumCharge"];
                        avgPackWeight = (int)negResults[0]["PackageAverageWeight"];
                    }

                    // Both sides were found, so the PUB and NEG charges and per-hundred rates stay
                    // separate. In this positional call avgPackWeight lands in cwtMinPackageWeight
                    // and minRate in cwtMinShipmentRate. The -1 defaults cannot take effect,
                    // because a row was read whenever pub or neg is set.
                    if (pub != null && neg != null)
                        return BuildCwtRate(pub.Value, neg.Value, OC.ShipWeight, xH, MN, ServiceInfo.ServiceName, ServiceInfo.ServiceCode, ServiceInfo.ServiceName, MP, ServiceInfo.ServiceLevel, pubCwt.GetValueOrDefault(), negCwt.GetValueOrDefault(), RateSettings.CwtMinShipmentWeight, avgPackWeight.GetValueOrDefault(-1), minRate.GetValueOrDefault(-1), RateSettings.CwtMinPackageRate, RateSettings.CwtWeightFactor);
                    // Only PUB was found, so its charge and per-hundred rate fill both the PUB and
                    // NEG arguments, and the result shows equal PubRate and NegRate.
                    if (pub != null && neg == null)
                        return BuildCwtRate(pub.Value, pub.Value, OC.ShipWeight, xH, MN, ServiceInfo.ServiceName, ServiceInfo.ServiceCode, ServiceInfo.ServiceName, MP, ServiceInfo.ServiceLevel, pubCwt.GetValueOrDefault(), pubCwt.GetValueOrDefault(), RateSettings.CwtMinShipmentWeight, avgPackWeight.GetValueOrDefault(-1), minRate.GetValueOrDefault(-1), RateSettings.CwtMinPackageRate, RateSettings.CwtWeightFactor);
                    // Only NEG or CORP was found, so its figures are reported on both sides, and
                    // minRate and avgPackWeight also come from that row.
                    if (neg != null && pub == null)
                        return BuildCwtRate(neg.Value, neg.Value, OC.ShipWeight, xH, MN, ServiceInfo.ServiceName, ServiceInfo.ServiceCode, ServiceInfo.ServiceName, MP, ServiceInfo.ServiceLevel, negCwt.GetValueOrDefault(), negCwt.GetValueOrDefault(), RateSettings.CwtMinShipmentWeight, avgPackWeight.GetValueOrDefault(-1), minRate.GetValueOrDefault(-1), RateSettings.CwtMinPackageRate, RateSettings.CwtWeightFactor);
                    // Reached only when neither a PUB row nor a NEG/CORP row was found.
                    throw new CwtPackageRateNotFoundRatingException();
                }
            }
        }
        /// <summary>
        /// Returns all NEG rows when there is at least one, otherwise all CORP rows, which may be
        /// none. A null or empty table gives an empty array.
        /// </summary>
        protected virtual DataRow[] SelectNegOrCorpRates(DataTable rates)
        {
            if (rates != null && rates.Rows.Count > 0)
            {
                DataRow[] neg;
                neg = rates.Select("RateType='NEG'");
                if (neg.Length > 0)
                    return neg;
                return rates.Select("RateType='CORP'");
            }
            return new DataRow[0];
        }
        /// <summary>
        /// Only the two charges are rounded; the per-hundred rates and minimum figures are stored
        /// as passed. Site name, ship date, zone, package weights and account identity come from
        /// the instance, not from the parameters.
        /// </summary>
        protected virtual CwtPackageRate BuildCwtRate(decimal pubRate, decimal negRate, decimal shipWeight, string carrierAbbreviation, string siteServiceCode, string siteServiceDescription, string carrierServiceCode, string carrierServiceDescription, string accountNumber, int serviceLevel, decimal perHundredPubRate, decimal perHundredNegRate, decimal cwtMinShipmentWeight, decimal cwtMinPackageWeight, decimal cwtMinShipmentRate, decimal cwtMinPackageRate, decimal cwtWeightFactor)
        {
            CwtPackageRate pr = new CwtPackageRate();
            // decimal.Round with two places rounds midpoints to the even digit, so 31.005 becomes
            // 31.00 and 31.015 becomes 31.02.
            pr.PubRate = decimal.Round(pubRate, 2);
            pr.NegRate = decimal.Round(negRate, 2);

            pr.PerHundredPubRate = perHundredPubRate;
            pr.PerHundredNegRate = perHundredNegRate;
            pr.CwtMinPackageWeight = cwtMinPackageWeight;
            pr.CwtMinPackageRate = cwtMinPackageRate;
            pr.CwtMinShipmentRate = cwtMinShipmentRate;
            pr.CwtMinShipmentWeight = cwtMinShipmentWeight;
            pr.CWTWeightFactor = cwtWeightFactor;

            pr.CarrierAbbreviation = carrierAbbreviation;
            pr.CarrierServiceCode = carrierServiceCode;
            pr.CarrierServiceDescription = carrierServiceDescription;
            pr.SiteServiceCode = siteServiceCode;
            pr.SiteServiceDescription = siteServiceDescription;
            pr.SiteName = MM;
            pr.ShipDate = MQ;
            pr.ServiceLevel = serviceLevel;
            // A new Zone and a new PackageWeight are created on each call and filled from OA and
            // OC.
            pr.Zone = new Zone();
            pr.Zone.ZoneNumber = OA.ZoneNumber;
            pr.PackageWeight = new PackageWeight();
            pr.PackageWeight.ActualWeight = OC.ActualWeight;
            pr.PackageWeight.ShipWeight = OC.ShipWeight;
            pr.PackageWeight.DimWeight = OC.DimWeight;
            pr.PackageWeight.DimWeightFactor = OC.DimWeightFactor;
            pr.PackageWeight.DimHeight = OC.DimHeight;
            pr.PackageWeight.DimLength = OC.DimLength;
            pr.PackageWeight.DimWidth = OC.DimWidth;
            // Combines the carrierAbbreviation argument with MM, MP and MO from the instance.
            pr.AccountIdentifier = new AccountIdentifier();
            pr.AccountIdentifier.SiteName = MM;
            pr.AccountIdentifier.CarrierAbbreviation = carrierAbbreviation;
            pr.AccountIdentifier.SiteAccountNumber = MP;
            pr.AccountIdentifier.SiteAccountName = MO;
            return pr;
        }
    }
}
