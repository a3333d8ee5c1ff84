/*
 * Prices a single freight shipment from a published rate table. The constructors store the site,
 * account, route and weight inputs and resolve the carrier service. They then call
 * LoadSiteAccount, which takes the freight company and discount from the site's account when the
 * caller left them empty or zero. GetRate queries the rate row that matches the freight class,
 * origin and ship-to ranges, weight bracket and ship date, along with the next heavier bracket.
 * CreatePackageRate turns those figures into a PackageRate, and ShipToZip normalises the
 * destination code that both query branches compare against.
 */
using System;
using Bx;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using Fz;
using WeltaZo.Data;
using WeltaZo.Carriers.Rating.Calculators;
using App.Shipping.Support;

namespace NE
{
    /// <summary>
    /// The protected fields below are set only by the constructor and LoadSiteAccount; GetRate,
    /// CreatePackageRate and ShipToZip only read them, so one instance rates one shipment.
    /// </summary>
    internal class FreightPackageRater : IPackageRateCalculator
    {
        protected string SiteName;
        protected string SiteAccountName;
        protected string SiteAccountNumber;
        protected string SiteServiceCode;
        protected OriginAddress Origin;
        protected CarrierServiceInfo CarrierService;
        protected string ShipToZipCode;
        protected DateTime ShipDate;
        protected string FreightCompany;
        protected string FreightClass;
        /// <summary>
        /// A percentage taken off the published charge: the rate query multiplies by (100 -
        /// FreightDiscount) * .01, so 70 keeps 30 percent. Zero counts as not supplied, and
        /// LoadSiteAccount replaces it with the account's value.
        /// </summary>
        protected decimal FreightDiscount;
        /// <summary>
        /// TotalWeight drives the charge arithmetic in the rate query, while TotalShipWeight picks
        /// both the matching weight bracket and the deficit bracket.
        /// </summary>
        protected decimal TotalWeight;
        protected decimal TotalShipWeight;

        /// <summary>
        /// Passes an empty freight company and a zero discount, so both come from the site account
        /// row that LoadSiteAccount finds, if there is one.
        /// </summary>
        public FreightPackageRater(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToZip, DateTime shipDate, string freightClass, decimal totalWeight, decimal totalShipWeight)
            : this(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToZip, shipDate, string.Empty, freightClass, 0, totalWeight, totalShipWeight)
        {
        }

        /// <summary>
        /// Passes the result of Jd.KJ.KP over the site, service code and account values to the full
        /// constructor as its origin.
        /// </summary>
        public FreightPackageRater(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToZip, DateTime shipDate, string freightCompany, string freightClass, decimal freightDiscount, decimal totalWeight, decimal totalShipWeight)
            : this(Jd.KJ.KP(siteName, siteServiceCode, siteAccountNumber, siteAccountName),
                siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToZip, shipDate, freightCompany, freightClass, freightDiscount, totalWeight, totalShipWeight)
        {
        }

        public FreightPackageRater(OriginAddress origin, string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToZip, DateTime shipDate, string freightCompany, string freightClass, decimal freightDiscount, decimal totalWeight, decimal totalShipWeight)
        {
            if (string.IsNullOrEmpty(freightClass))
            {
                ShipmentHelpers.CreateException(MessageKeys.Exceptions.Parameters.Required, "Freight Class");
            }

            Origin = origin;
            SiteName = siteName;
            SiteServiceCode = siteServiceCode;
            CarrierService = CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode);
            SiteAccountName = siteAccountName;
            SiteAccountNumber = siteAccountNumber;
            ShipToZipCode = shipToZip;
            ShipDate = shipDate;
            FreightCompany = freightCompany;
            FreightClass = freightClass;
            FreightDiscount = freightDiscount;
            TotalWeight = totalWeight;
            TotalShipWeight = totalShipWeight;
            // Runs last because it reads SiteName, the account name and number, and
            // CarrierService.CarrierAbbreviation, which must all be set first. Since it is virtual
            // and called from the constructor, an override runs before a derived class's
            // constructor body.
            LoadSiteAccount();
        }

        /// <summary>
        /// Returns the caller's ship and actual weights as given. The rate query uses no
        /// dimensions, and they are zero here.
        /// </summary>
        public virtual PackageWeight GetShipWeight()
        {
            return new PackageWeight
            {
                ShipWeight = TotalShipWeight,
                ActualWeight = TotalWeight,
                DimHeight = 0,
                DimLength = 0,
                DimWidth = 0
            };
        }

        /// <summary>
        /// The Deficit subquery takes the bracket with the lowest ShipWeightFrom at or above
        /// TotalShipWeight, with no upper-bound test, and left-joins it by class. For a ship weight
        /// of 1200 with brackets starting at 1000 and 2000, Standard uses 1000 and Deficit uses
        /// 2000. Only the first result row is read.
        /// </summary>
        public virtual PackageRate GetRate()
        {
            // Standard keeps rows whose origin and ship-to ranges contain the codes (stored
            // ship-to bounds are compared with spaces removed), whose bracket contains
            // TotalShipWeight (a ShipWeightTo of -1 means open-ended), and that are in effect on
            // ShipDate. With rate 50, weight 1200 and discount 70, pub is 50 * 12 = 600 and neg is
            // 600 * 30 * .01 = 180. At weight 20000 or more the discount is skipped, so neg equals
            // pub.
            var query = @"
                    select 
								Standard.FreightClass as FreightClass,
								Standard.FreightRatePerHundred as FreightRatePerHundred,
								Standard.FreightMinimumCharge as FreightMinimumCharge,
								Standard.FreightPubRate as FreightPubRate,
								Standard.FreightNegRate as FreightNegRate,
								Deficit.FreightRatePerHundred as DeficitFreightRatePerHundred,
								Deficit.ShipWeightFrom as DeficitWeight
							from 
								(
									select
										FreightClass,
										rstFreightPubRates.FreightPubRate as FreightRatePerHundred,
										case when rstFreightPubRates.MinimumCharge is null then 0 else rstFreightPubRates.MinimumCharge end as FreightMinimumCharge,
										case when rstFreightPubRates.FreightPubRate is null then 0 else rstFreightPubRates.FreightPubRate end * (cast(@totalWeight as decimal) / 100 ) AS FreightPubRate,
								        case when rstFreightPubRates.FreightPubRate is null then 0 else rstFreightPubRates.FreightPubRate end * case when cast(@NoDiscountTotalWeightTest as decimal) >= 20000 then (cast(@NoDiscountTotalWeight as decimal) / 100 ) else (cast(@freightDiscountTotalWeight as decimal) / 100 ) * (100 - @freightDiscount) * .01 end AS FreightNegRate
									from 
										rstFreightPubRates
									where 
										rstFreightPubRates.FreightCompany = @freightCompany AND
										rstFreightPubRates.FreightClass = @freightClass AND
										rstFreightPubRates.OriginCountry_ID = 223 AND
										rstFreightPubRates.OriginZipStart <= @originZipStart AND 
										rstFreightPubRates.OriginZipEnd >= @originZipEnd AND 
										replace(rstFreightPubRates.ShipToZipStart,space(1),space(0)) <= @shipToZipStart AND
										replace(rstFreightPubRates.ShipToZipEnd,space(1),space(0)) >= @shipToZipEnd AND
										rstFreightPubRates.ShipWeightFrom <= @totalShipWeightFrom AND
										(rstFreightPubRates.ShipWeightTo >= @totalShipWeightTo or rstFreightPubRates.ShipWeightTo = -1) AND
										rstFreightPubRates.EffectiveDate <= @EffectiveDate AND
										((rstFreightPubRates.ExpirationDate IS NULL) OR ((rstFreightPubRates.ExpirationDate >= @ExpirationDate)))
								) Standard
								left join (
									select top 1 
										FreightClass,
										rstFreightPubRates.FreightPubRate as FreightRatePerHundred,
										ShipWeightFrom
									from 
										rstFreightPubRates
									where 
										rstFreightPubRates.FreightCompany = @deficitFreightCompany AND
										rstFreightPubRates.FreightClass = @deficitFreightClass AND
										rstFreightPubRates.OriginCountry_ID = 223 AND
										rstFreightPubRates.OriginZipStart <= @deficitOriginZipStart AND 
										rstFreightPubRates.OriginZipEnd >= @deficitOriginZipEnd AND 
										replace(rstFreightPubRates.ShipToZipStart,space(1),space(0)) <= @deficitShipToZipStart AND
										replace(rstFreightPubRates.ShipToZipEnd,space(1),space(0)) >= @deficitShipToZipEnd AND
										rstFreightPubRates.EffectiveDate <= @deficitEffectiveDate AND
										((rstFreightPubRates.ExpirationDate IS NULL) OR ((rstFreightPubRates.ExpirationDate >= @deficitExpirationDate)))
									group by 
										FreightClass,ShipWeightFrom,ShipWeightTo,FreightPubRate,MinimumCharge
									having 
										rstFreightPubRates.ShipWeightFrom >= @deficitTotalShipWeightFrom 
									order by 
										ShipWeightFrom
								) Deficit on Standard.FreightClass = Deficit.FreightClass
                    ";

            var shipToZip = ShipToZip();

            // Each placeholder has its own name even when values repeat: TotalWeight and ShipDate
            // are each bound four times. Adding or renaming a placeholder in the query needs a
            // matching Add here.
            var parameters = new StatementParameters();
            parameters.Add("@totalWeight", TotalWeight);
            parameters.Add("@NoDiscountTotalWeightTest", TotalWeight);
            parameters.Add("@NoDiscountTotalWeight", TotalWeight);
            parameters.Add("@freightDiscountTotalWeight", TotalWeight);
            parameters.Add("@freightDiscount", FreightDiscount);
            parameters.Add("@freightCompany", FreightCompany);
            // The class is compared as a number, so a value such as "92.5" converts, but a
            // non-numeric class makes Convert.ToSingle throw FormatException before the query
            // runs.
            parameters.Add("@freightClass", Convert.ToSingle(FreightClass));
            parameters.Add("@originZipStart", Origin.IA);
            parameters.Add("@originZipEnd", Origin.IA);
            parameters.Add("@shipToZipStart", shipToZip);
            parameters.Add("@shipToZipEnd", shipToZip);
            parameters.Add("@totalShipWeightFrom", TotalShipWeight);
            parameters.Add("@totalShipWeightTo", TotalShipWeight);
            parameters.Add("@EffectiveDate", ShipDate);
            parameters.Add("@ExpirationDate", ShipDate);
            parameters.Add("@deficitFreightCompany", FreightCompany);
            parameters.Add("@deficitFreightClass", Convert.ToSingle(FreightClass));
            parameters.Add("@deficitOriginZipStart", Origin.IA);
            parameters.Add("@deficitOriginZipEnd", Origin.IA);
            parameters.Add("@deficitShipToZipStart", shipToZip);
            parameters.Add("@deficitShipToZipEnd", shipToZip);
            parameters.Add("@deficitEffectiveDate", ShipDate);
            parameters.Add("@deficitExpirationDate", ShipDate);
            parameters.Add("@deficitTotalShipWeightFrom", TotalShipWeight);

            using (var database = new DatabaseClient(DataSources.WeltaZo))
            {
                using (var reader = database.ExecuteReader(query, parameters))
                {
                    // When no published row matches, a not-found exception is thrown instead of a
                    // zero rate.
                    if (!reader.Read())
                    {
                        throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Freight Package Rate");
                    }

                    var pubRate = Convert.ToDecimal(reader["FreightPubRate"]);
                    var negRate = Convert.ToDecimal(reader["FreightNegRate"]);
                    var freightMinimumCharge = Convert.ToDecimal(reader["FreightMinimumCharge"]);
                    var freightRatePerHundred = Convert.ToDecimal(reader["FreightRatePerHundred"]);
                    // If no heavier bracket exists, the left join gives nulls; they become zero
                    // here, and CreatePackageRate treats zero as no deficit.
                    var deficitWeight = DatabaseClient.IsNull(reader["DeficitWeight"]) ? decimal.Zero : Convert.ToDecimal(reader["DeficitWeight"]);
                    var deficitRatePerHundred = DatabaseClient.IsNull(reader["DeficitFreightRatePerHundred"]) ? decimal.Zero : Convert.ToDecimal(reader["DeficitFreightRatePerHundred"]);

                    return CreatePackageRate(pubRate, negRate, freightMinimumCharge, freightRatePerHundred, deficitWeight, deficitRatePerHundred);
                }
            }
        }

        /// <summary>
        /// Finds the site account in one of three ways, joined by union: by account name at the
        /// site, by account number at the site, or as the site's default account for the carrier
        /// abbreviation.
        /// </summary>
        public virtual void LoadSiteAccount()
        {
            // UNION drops identical rows but has no ORDER BY, so when branches return different
            // accounts, the query does not fix which row is read first.
            var query = @" 
                        select
	                        rstSiteAccounts.AccountName,
	                        rstSiteAccounts.AccountNumber,
                            rstSiteAccountGEN.FreightRateActive,
                            rstSiteAccountGEN.FreightCompany, 
                            rstSiteAccountGEN.FreightDiscount
                        from 
                            rstSites 
                            inner join rstSiteAccounts on SiteId = Site_ID and SiteName = @ByAccountNameSiteName
                            inner join rstSiteAccountGEN on SiteAccountID = rstSiteAccountGEN.SiteAccount_ID
                        where 
                            rstSiteAccounts.AccountName = @AccountName  
                        union
                        select
	                        rstSiteAccounts.AccountName,
	                        rstSiteAccounts.AccountNumber,
                            rstSiteAccountGEN.FreightRateActive,
                            rstSiteAccountGEN.FreightCompany, 
                            rstSiteAccountGEN.FreightDiscount
                        from 
                            rstSites 
                            inner join rstSiteAccounts on SiteId = Site_ID and SiteName = @ByAccountNumberSiteName
                            inner join rstSiteAccountGEN on SiteAccountID = rstSiteAccountGEN.SiteAccount_ID
                        where 
                            rstSiteAccounts.AccountNumber = @AccountNumber  
                        union
                        select 
	                        rstSiteAccounts.AccountName,
	                        rstSiteAccounts.AccountNumber,
	                        rstSiteAccountGEN.FreightRateActive,
                            rstSiteAccountGEN.FreightCompany, 
                            rstSiteAccountGEN.FreightDiscount
                        from 
	                        rstSites
	                        inner join rstSiteCarriers on SiteID = rstSiteCarriers.Site_Id 
	                        inner join rstCarriers on CarrierId = rstSiteCarriers.Carrier_Id and CarrierAbbreviation = @ByDefaultAccountCarrier
                            inner join rstSiteAccounts on SiteId = rstSiteAccounts.Site_Id and SiteCarrierId = SiteCarrier_ID and DefaultAccount = 1
	                        inner join rstSiteAccountGEN on SiteAccountId = SiteAccount_Id 
                        where 
	                        SiteName = @ByDefaultAccountSite
                    ";

            var parameters = new StatementParameters();
            parameters.Add("@ByAccountNameSiteName", SiteName);
            parameters.Add("@AccountName", SiteAccountName);
            parameters.Add("@ByAccountNumberSiteName", SiteName);
            parameters.Add("@AccountNumber", SiteAccountNumber);
            parameters.Add("@ByDefaultAccountCarrier", CarrierService.CarrierAbbreviation);
            parameters.Add("@ByDefaultAccountSite", SiteName);

            using (var database = new DatabaseClient(DataSources.WeltaZo))
            {
                using (var reader = database.ExecuteReader(query, parameters))
                {
                    // When no account is found, the freight company and discount stay as the
                    // caller passed them, and the query in GetRate then runs with those values.
                    if (!reader.Read())
                    {
                        return;
                    }

                    // Caller-supplied values take priority; the account's freight company is used
                    // only when none was passed.
                    if (string.IsNullOrEmpty(FreightCompany))
                    {
                        FreightCompany = reader["FreightCompany"].ToString();
                    }

                    // A zero discount counts as not supplied, so a caller cannot keep zero when
                    // the account has a discount. A null account discount leaves it at zero.
                    if (FreightDiscount == decimal.Zero)
                    {
                        if (reader["FreightDiscount"] == DBNull.Value)
                        {
                            FreightDiscount = default(decimal);
                        }
                        else
                        {
                            FreightDiscount = Convert.ToDecimal(reader["FreightDiscount"]);
                        }
                    }

                    // Unlike the freight settings, the name and number are always replaced from
                    // the matched row, so a lookup by number also fills in the name, and the
                    // reverse.
                    SiteAccountName = reader["AccountName"].ToString();
                    SiteAccountNumber = reader["AccountNumber"].ToString();
                }
            }
        }

        /// <summary>
        /// Copies the query figures and the instance's service, account and weight fields into a
        /// PackageRate flagged as a freight rate, with the zone fixed at 0.
        /// </summary>
        protected virtual PackageRate CreatePackageRate(decimal pubRate, decimal negRate, decimal minimumCharge, decimal freightRatePerHundred, decimal deficitWeight, decimal deficitRatePerHundred)
        {
            var packageRate = new PackageRate();
            // decimal.Round uses banker's rounding by default, so 180.125 becomes 180.12 and
            // 180.135 becomes 180.14.
            packageRate.PubRate = decimal.Round(pubRate, 2);
            packageRate.NegRate = decimal.Round(negRate, 2);
            packageRate.Zone = new Zone
            {
                ZoneNumber = 0
            };
            packageRate.CarrierAbbreviation = CarrierService.CarrierAbbreviation;
            packageRate.CarrierServiceCode = CarrierService.ServiceCode;
            packageRate.CarrierServiceDescription = CarrierService.ServiceName;
            packageRate.ServiceLevel = CarrierService.ServiceLevel;
            packageRate.ShipDate = ShipDate;
            packageRate.SiteServiceCode = SiteServiceCode;
            packageRate.SiteServiceDescription = CarrierService.ServiceName;
            packageRate.PackageWeight = new PackageWeight();
            // Both package weights are TotalWeight and the dimensions are -1, while
            // FreightTotalWeight below carries TotalShipWeight.
            packageRate.PackageWeight.ActualWeight = TotalWeight;
            packageRate.PackageWeight.ShipWeight = TotalWeight;
            packageRate.PackageWeight.DimHeight = -1;
            packageRate.PackageWeight.DimLength = -1;
            packageRate.PackageWeight.DimWidth = -1;
            packageRate.SiteName = SiteName;
            packageRate.AccountIdentifier = new AccountIdentifier();
            packageRate.AccountIdentifier.SiteName = SiteName;
            packageRate.AccountIdentifier.CarrierAbbreviation = CarrierService.CarrierAbbreviation;
            packageRate.AccountIdentifier.SiteAccountNumber = SiteAccountNumber;
            packageRate.AccountIdentifier.SiteAccountName = SiteAccountName;
            packageRate.IsFreightRate = true;
            packageRate.FreightClass = FreightClass;
            packageRate.FreightDiscount = FreightDiscount;
            packageRate.FreightMinimumCharge = minimumCharge;
            packageRate.FreightTotalWeight = TotalShipWeight;
            packageRate.FreightRatePerHundred = freightRatePerHundred;

            // The deficit fields are set only for positive values, so the zero that stands in for
            // a missing join is never written.
            if (deficitWeight > decimal.Zero)
            {
                packageRate.FreightDeficitWeight = deficitWeight;
            }
            if (deficitRatePerHundred > decimal.Zero)
            {
                packageRate.FreightDeficitRatePerHundred = deficitRatePerHundred;
            }
            return packageRate;
        }

        /// <summary>
        /// Removes everything except letters and digits and upper-cases the rest. "12345-6789"
        /// becomes "123456789" and then "12345", "1234" pads to "01234", and "K1A 0B6" comes back
        /// as "K1A0B6". A null ShipToZipCode makes Regex.Replace throw ArgumentNullException.
        /// </summary>
        protected virtual string ShipToZip()
        {
            var regexCleanUp = new System.Text.RegularExpressions.Regex("[^A-Z0-9]",
                System.Text.RegularExpressions.RegexOptions.Compiled |
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            var cleanZipCode = regexCleanUp.Replace(ShipToZipCode, string.Empty).ToUpper().Trim();
            var isNumeric = System.Text.RegularExpressions.Regex.IsMatch(cleanZipCode, "^[0-9]+$", System.Text.RegularExpressions.RegexOptions.None);

            // An empty cleaned code fails the ^[0-9]+$ test and is returned empty.
            if (isNumeric)
            {
                return cleanZipCode.PadLeft(5, '0').Substring(0, 5);
            }

            return cleanZipCode;
        }
    }
}
