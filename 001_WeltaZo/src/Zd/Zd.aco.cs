/*
 * Static entry points for peak season checks and surcharge lookups; each resolves its inputs and
 * then delegates to PeakSeasonService. The season check and GetCachedSurcharges go through
 * CacheAccessor.GetOrLoad using PeakSeasonDateKey or PeakSeasonSurchargeKey, a loader callback
 * that unpacks that key, and an expiry recomputed from configuration on each call. GetSurcharges
 * calls the service directly with no cache. IsPeakSeasonService maps fixed special service names
 * to condition codes.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using WeltaZo.Integration.DataObjects.Rating;
using Fz;

namespace Zd
{
    /// <summary>
    /// Both constructors are empty, and the private instance constructor limits callers to the
    /// static members.
    /// </summary>
    class DalsalorPeakSeasonSurcharges
    {
        static DalsalorPeakSeasonSurcharges()
        { }

        private DalsalorPeakSeasonSurcharges()
        { }

        /// <summary>
        /// With the default hour 4: at 02:30 the expiry is 04:00 today, and at 10:00 today's 04:00
        /// has passed, so the expiry is 04:00 tomorrow. With hour 24 the expiry is the coming
        /// midnight, which is never in the past.
        /// </summary>
        static DateTime CacheExpiration
        {
            get
            {
                // if the resulting expire hour (specified by vendor) is in the past,
                //  then set the expire hour for tomorrow
                var now = DateTime.Now;
                var next365 = now.Date.AddHours(CacheExpireHourOfDay);
                return now <= next365 ? next365 : next365.AddDays(1);
            }
        }

        /// <summary>
        /// Fractional hours are accepted, so 4.5 means 04:30, within 0 to 24 inclusive. A missing,
        /// unparsable or out-of-range setting gives 4, and parsing uses the current culture.
        /// </summary>
        static double CacheExpireHourOfDay
        {
            get
            {
                string cacheHourStr = ConfigurationManager.AppSettings["PeakSeasonCacheExpireHourOfDay"];

                if (!string.IsNullOrEmpty(cacheHourStr)
                    && double.TryParse(cacheHourStr, out double cacheHour)
                    && cacheHour >= 0
                    && cacheHour <= 24)
                {
                    return cacheHour;
                }

                return 4;
            }
        }

        public static bool IsPeakSeasonActive(string serviceTypeCode, DateTime shipDate)
        {
            return App.Shipping.Support.CacheAccessor.GetOrLoad(new PeakSeasonDateKey(serviceTypeCode, shipDate), LoadIsPeakSeasonActive, CacheExpiration);
        }

        /// <summary>
        /// A key of any other type yields false rather than throwing.
        /// </summary>
        static bool LoadIsPeakSeasonActive(App.Shipping.Support.CacheKey key)
        {
            PeakSeasonDateKey syo = key as PeakSeasonDateKey;
            if (syo == null)
                return false;

            return WeltaZo.Carriers.Dalsalor.Gateways.PeakSeason.PeakSeasonService.IsSeasonalSurchargeInEffect(syo.ServiceTypeCode, syo.ShipDate);
        }

        public static IEnumerable<PeakSeasonSurcharge> GetSurcharges(
            AddressInfo shipFrom,
            AddressInfo shipTo,
            string serviceTypeCode,
            DateTime shipDate,
            bool isResidential,
            bool hasAdditionalHandling,
            bool hasLargePackageSurcharge)
        {
            string originCode = WeltaZo.Carriers.Dalsalor.Gateways.PeakSeason.PeakSeasonService.DetermineStateOrProvinceForSurcharge(shipFrom);
            // Unlike GetCachedSurcharges, the destination is the ISO alpha-2 country code rather
            // than DetermineStateOrProvinceForSurcharge, and RetrievePeakSeasonSurcharges runs, so the two methods may disagree.
            string destinationCode = RatingLookups.CountryLookup.ResolveCountry(shipTo.Country).IsoAlpha2;

            return WeltaZo.Carriers.Dalsalor.Gateways.PeakSeason.PeakSeasonService.RetrievePeakSeasonSurcharges(
                originCode,
                destinationCode,
                serviceTypeCode,
                shipDate,
                isResidential,
                hasAdditionalHandling,
                hasLargePackageSurcharge
                );
        }

        public static IEnumerable<PeakSeasonSurcharge> GetCachedSurcharges(
            AddressInfo shipFrom,
            AddressInfo shipTo,
            string serviceTypeCode,
            DateTime shipDate,
            bool isResidential,
            bool hasAdditionalHandling,
            bool hasLargePackageSurcharge)
        {
            string originCode = WeltaZo.Carriers.Dalsalor.Gateways.PeakSeason.PeakSeasonService.DetermineStateOrProvinceForSurcharge(shipFrom);
            // Both ends use DetermineStateOrProvinceForSurcharge, and the key holds the resolved
            // codes, so different addresses that resolve to the same codes share a cache entry.
            string destinationCode = WeltaZo.Carriers.Dalsalor.Gateways.PeakSeason.PeakSeasonService.DetermineStateOrProvinceForSurcharge(shipTo);

            return App.Shipping.Support.CacheAccessor.GetOrLoad(new PeakSeasonSurchargeKey(originCode,
                destinationCode,
                serviceTypeCode,
                shipDate,
                isResidential,
                hasAdditionalHandling,
                hasLargePackageSurcharge),
                LoadSurcharges,
                CacheExpiration
                );
        }

        static IEnumerable<PeakSeasonSurcharge> LoadSurcharges(App.Shipping.Support.CacheKey key)
        {
            // A key of any other type yields an empty array.
            PeakSeasonSurchargeKey pss = key as PeakSeasonSurchargeKey;
            if (pss == null)
                return new PeakSeasonSurcharge[] { };

            return WeltaZo.Carriers.Dalsalor.Gateways.PeakSeason.PeakSeasonService.SelectPeakSeasonSurcharges(
                pss.OriginCode,
                pss.DestinationCode,
                 pss.ServiceTypeCode,
                 pss.ShipDate,
                 pss.IsResidential,
                 pss.HasAdditionalHandling,
                 pss.HasLargePackageSurcharge
                 );
        }

        /// <summary>
        /// Whether the special service name maps to a peak season service condition abbreviation.
        /// </summary>
        public static bool IsPeakSeasonService(string specialServiceName)
        {
            return !string.IsNullOrEmpty(GetServiceConditionCode(specialServiceName));
        }

        /// <summary>
        /// Matches four names exactly and case-sensitively. Null or any other name gives an empty
        /// string, which IsPeakSeasonService reads as false.
        /// </summary>
        static string GetServiceConditionCode(string specialServiceName)
        {
            switch (specialServiceName)
            {
                case "Peak Season Commercial":
                    return "PSC";
                case "Peak Season Residential":
                    return "PSR";
                case "Peak Season Additional Handling":
                    return "SAH";
                case "Peak Season Large Package Surcharge":
                    return "SLP";
                default: return string.Empty;
            }
        }
    }
}
