/*
 * Chooses the rate for a set of packages under hundredweight rules, and falls back to the wrapped
 * manager's own rating when the total weight is below the CWT minimum shipment weight. Above it,
 * GetRate gathers the base rate, an optional deficit breakpoint rate and a plain CWT rate,
 * skipping any that fail with WeltaZoException, and keeps the first after sorting. It then adds
 * candidates for a per-package minimum weight and a minimum shipment rate, sorts again on the
 * published rate and returns the first, or null. Minimums come from the gathered CwtPackageRate
 * results when positive, otherwise from the site's service configuration.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Carriers.Rating.Calculators;
using LN;
using App.ServiceCaching;

namespace NE
{
    /// <summary>
    /// WrappedRateManager's GetRate gives the non-CWT rate, and its site, service, account, shipTo,
    /// shipDate and packages members feed every calculator built here.
    /// </summary>
    class CwtPriceDeficitWrapper : WrappedRateManager
    {
        /// <summary>
        /// Site and service CWT settings, loaded once in the constructor; source of the fallback
        /// minimum weights and rate.
        /// </summary>
        protected readonly ServiceConfiguration CwtLimits;
        /// <summary>
        /// Weight calculator handed to every CWT calculator built in GetRate; set to a default when
        /// none is supplied.
        /// </summary>
        protected readonly IShipWeightCalculator ServiceWeightConfig;
        /// <summary>
        /// When false, GetRate skips the deficit breakpoint candidate.
        /// </summary>
        protected readonly bool IncludeDeficitWeightRate;
        /// <summary>
        /// Tier passed to the deficit and CWT calculators.
        /// </summary>
        protected readonly int RateTier;

        /// <summary>
        /// Defaults to including the deficit rate.
        /// </summary>
        public CwtPriceDeficitWrapper(
            string siteName,
            string siteServiceCode,
            string carrierAbbreviation,
            string siteAccountName,
            string siteAccountNumber,
            DateTime shipDate,
            AddressInfo shipTo,
            IEnumerable<PackageInfo> items,
            IShipWeightCalculator swc)
            : this(siteName,
                   siteServiceCode,
                   carrierAbbreviation,
                   siteAccountName,
                   siteAccountNumber,
                   shipDate,
                   shipTo,
                   items,
                   swc,
                   true)
        { }

        /// <summary>
        /// Defaults to tier 0.
        /// </summary>
        public CwtPriceDeficitWrapper(
            string siteName,
            string siteServiceCode,
            string carrierAbbreviation,
            string siteAccountName,
            string siteAccountNumber,
            DateTime shipDate,
            AddressInfo shipTo,
            IEnumerable<PackageInfo> items,
            IShipWeightCalculator swc,
            bool includeDeficitWeightRate)
            : this(siteName,
                   siteServiceCode,
                   carrierAbbreviation,
                   siteAccountName,
                   siteAccountNumber,
                   shipDate,
                   shipTo,
                   items,
                   swc,
                   includeDeficitWeightRate,
                   0)
        { }

        /// <summary>
        /// Default-ordered comparer used for the first sort of gathered rates.
        /// </summary>
        protected PackageRateComparer RateComparer = new PackageRateComparer();
        /// <summary>
        /// The base receives an empty string and three zero decimals for its remaining arguments.
        /// </summary>
        public CwtPriceDeficitWrapper(
            string siteName,
            string siteServiceCode,
            string carrierAbbreviation,
            string siteAccountName,
            string siteAccountNumber,
            DateTime shipDate,
            AddressInfo shipTo,
            IEnumerable<PackageInfo> items,
            IShipWeightCalculator swc,
            bool includeDeficitWeightRate,
            int tier)
            : base(
                  siteName,
                  siteServiceCode,
                  carrierAbbreviation,
                  siteAccountName,
                  siteAccountNumber,
                  shipDate,
                  shipTo,
                  items,
                  string.Empty,
                  decimal.Zero,
                  decimal.Zero,
                  decimal.Zero)
        {
            RateTier = tier;
            IncludeDeficitWeightRate = includeDeficitWeightRate;

            // A null swc is replaced by an LN.WeightCalculator for the same site, service and
            // account number.
            IShipWeightCalculator swc2 = swc ?? new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber);
            ServiceWeightConfig = swc2;
            CwtLimits = SiteRateSettingsFactory.GetService(siteName, siteServiceCode, siteAccountNumber);
        }

        public override PackageRate GetRate()
        {
            decimal ship_weight = GetTotalWeight(packages);
            // E.g. a total of 150 against a configured minimum of 200 skips every CWT candidate
            // below.
            if (ship_weight < CwtLimits.CwtMinShipmentWeight)
            {
                // run the pub or neg rates and return
                return base.GetRate();
            }

            List<PackageRate> rates = new List<PackageRate>();

            // First candidate is the wrapped manager's rate, gathered through the same exception
            // filter.
            TryAddRate(rates);
                        
            // Deficit candidate priced at the next breakpoint; shipTo.Country serves as both
            // ship-to and origin country, matched by country name, with zero dimensions.
            if(IncludeDeficitWeightRate)
                TryAddRate(rates, new CwtDeficitPackageRater(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipTo.StreetAddress, shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country, shipTo.Country, CountryIsoType.CountryName, ship_weight, 0, 0, 0, shipDate, ServiceWeightConfig, RateTier));
            // Plain CWT candidate at the actual total weight.
            TryAddRate(rates, new CwtRating.CwtPackageRateCalculator(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipTo.StreetAddress, shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country, shipTo.Country, CountryIsoType.CountryName, ship_weight, 0, 0, 0, shipDate, ServiceWeightConfig, RateTier));

            // Only the first rate after this sort goes into rates2; the full list is still read
            // below for the CWT minimums.
            rates.Sort(RateComparer);

            List<PackageRate> rates2 = new List<PackageRate>();
            if (rates.Count > 0)
            {
                rates2.Add(rates[0]);
            }

            // Per-package minimum candidate: a minimum of 5 with 4 packages is rated at a total of
            // 20.
            decimal weight = GetMinPackageWeight(rates);
            if (weight > decimal.Zero)
            {
                decimal total_weight = weight * (decimal)packages.Count;
                TryAddRate(rates2, new CwtRating.CwtPackageRateCalculator(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipTo.StreetAddress, shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country, shipTo.Country, CountryIsoType.CountryName, total_weight, 0, 0, 0, shipDate, ServiceWeightConfig, RateTier));
            }

            decimal floor_rate = GetMinShipmentRate(rates);
            if (floor_rate > decimal.Zero)
            {
                decimal floor_weight = GetMinShipmentWeight(rates);
                // The So result is used only for its other fields, because both of its rates are
                // then overwritten with floor_rate.
                PackageRate package_rate = new So(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipTo.StreetAddress, shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country, shipTo.Country, CountryIsoType.CountryName, floor_weight, 0, 0, 0, shipDate, ServiceWeightConfig).GetRate();
                package_rate.PubRate = floor_rate;
                package_rate.NegRate = floor_rate;
                rates2.Add(package_rate);
            }

            // Final ordering on the published rate; the first entry is the one returned.
            rates2.Sort(new PackageRateComparer(PackageRateComparer.RateToCompare.Pub, true));

            // Empty only when every candidate failed and no floor rate applied.
            if(rates2.Count == 0)
            {
                return null;
            }

            return rates2[0];
        }

        /// <summary>
        /// Largest positive CwtMinPackageWeight among the CwtPackageRate results, else the
        /// configured value.
        /// </summary>
        private decimal GetMinPackageWeight(List<PackageRate> rates)
        {
            if(rates != null && rates.Count() > 0)
            {
                IEnumerable<CwtPackageRate> cwt_rates = rates.OfType<CwtPackageRate>();
                if(cwt_rates != null && cwt_rates.Count() > 0)
                {
                    decimal return_value = cwt_rates.Max(x => x.CwtMinPackageWeight);
                    if(return_value > decimal.Zero)
                    {
                        return return_value;
                    }
                }
            }

            return CwtLimits.CwtMinPackageWeight;
        }

        /// <summary>
        /// Largest positive CwtMinShipmentRate among the CwtPackageRate results, else the
        /// configured minimum shipment rate; zero skips the floor candidate.
        /// </summary>
        private decimal GetMinShipmentRate(List<PackageRate> rates)
        {
            if (rates != null && rates.Count() > 0)
            {
                IEnumerable<CwtPackageRate> cwt_rates = rates.OfType<CwtPackageRate>();
                if (cwt_rates != null && cwt_rates.Count() > 0)
                {
                    decimal return_value = cwt_rates.Max(x => x.CwtMinShipmentRate);
                    if (return_value > decimal.Zero)
                    {
                        return return_value;
                    }
                }
            }

            return CwtLimits.CwtMinShipmentRate;
        }

        /// <summary>
        /// Falls back to the configured CwtMinShipmentWeight when no CwtPackageRate result gives a
        /// positive value.
        /// </summary>
        private decimal GetMinShipmentWeight(List<PackageRate> rates)
        {
            if (rates != null && rates.Count() > 0)
            {
                IEnumerable<CwtPackageRate> cwt_rates = rates.OfType<CwtPackageRate>();
                if (cwt_rates != null && cwt_rates.Count() > 0)
                {
                    decimal return_value = cwt_rates.Max(x => x.CwtMinShipmentRate);
                    if (return_value > decimal.Zero)
                    {
                        return return_value;
                    }
                }
            }

            return CwtLimits.CwtMinShipmentWeight;
        }

        /// <summary>
        /// Only WeltaZoException means "no rate for this option"; any other exception still
        /// propagates.
        /// </summary>
        private void TryAddRate(List<PackageRate> rates)
        {
            try
            {
                PackageRate rate = base.GetRate();
                rates.Add(rate);
            }
            catch (WeltaZoException) { }
        }

        /// <summary>
        /// Same filter for a supplied calculator, so a missing rate leaves the list shorter instead
        /// of stopping GetRate.
        /// </summary>
        private void TryAddRate(List<PackageRate> rates, IPackageRateCalculator rater)
        {
            try
            {
                PackageRate rate = rater.GetRate();
                rates.Add(rate);
            }
            catch (WeltaZoException) { }
        }
    }
}
