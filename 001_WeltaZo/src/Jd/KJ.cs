using System;
using System.Data;
using App.Shipping.Support;
using App.ZoneRating;
using Bx;
using Fz;
using RatingLookups;
using WeltaZo.Data;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;

namespace Jd
{
    /// <summary>
    /// Finds what package rating needs before a rate row can be read: the origin of a site, the
    /// rate group of a carrier between two countries and the zone calculator of a service.
    /// </summary>
    internal static class KJ
    {
        /// <summary>
        /// The zone calculator of the site service, with the site's ship-from address as origin.
        /// </summary>
        public static BaseZoneCalculator KK(string siteName, string siteServiceCode, string siteAccountNumber, string siteAccountName, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, string ratingType = null)
        {
            return KK(CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode), KP(siteName, siteServiceCode, siteAccountNumber, siteAccountName), shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType, ratingType);
        }

        /// <summary>
        /// The carriers that keep their zones elsewhere than in rstZones get their own calculator;
        /// every other service is zoned from rstZones.
        /// </summary>
        public static BaseZoneCalculator KK(CarrierServiceInfo info, OriginAddress origin, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, string ratingType)
        {
            switch ((info.CarrierAbbreviation ?? string.Empty).ToUpper())
            {
                case "LSO":
                    return new LsoZoneResolver(info, origin, shipToCountry, countryIsoType, shipToZip);
                case "CAL":
                    return new Jc(info, origin, shipToCountry, countryIsoType, shipToZip);
                case "GSO":
                    return new Jo(info, origin, shipToCountry, countryIsoType, shipToZip);
                case "PMD":
                    return new RoutePairValidator(info, origin, shipToCountry, countryIsoType, shipToZip);
                case "SDD":
                    return new SameDayZoneRate(info, origin, shipToCountry, countryIsoType, shipToZip);
                case "POS":
                    return new InternationalZoneRate(info, origin, shipToCountry, countryIsoType, shipToZip);
                default:
                    return new BaseZoneCalculator(info, origin, shipToCountry, countryIsoType, shipToZip);
            }
        }

        /// <summary>
        /// The rate group of the site service's carrier between the two countries, or null when the
        /// carrier has none.
        /// </summary>
        public static Ie KL(string siteName, string siteServiceCode, string originIsoAlpha2, string shipToIsoAlpha2)
        {
            return KL(CarrierServiceInfo.GetCarrierService(siteName, siteServiceCode), originIsoAlpha2, shipToIsoAlpha2);
        }

        public static Ie KL(CarrierServiceInfo info, string originIsoAlpha2, string shipToIsoAlpha2)
        {
            return CacheAccessor.GetOrLoadOrDefault<Ie>(new RateGroupCacheKey(info.CarrierAbbreviation, originIsoAlpha2, shipToIsoAlpha2), LoadRateGroup);
        }

        private static Ie LoadRateGroup(CacheKey key)
        {
            RateGroupCacheKey groupKey = (RateGroupCacheKey)key;
            const string sql = @"
                select 
                    rstRateGroups.RateGroupID,
                    rstRateGroups.RatingType
                from 
                    rstRateGroups
                    inner join rstCarriers on CarrierID = rstRateGroups.Carrier_Id
                    inner join rstCountries Origin on Origin.CountryID = rstRateGroups.OriginCountry_ID
                    inner join rstCountries ShipTo on ShipTo.CountryID = rstRateGroups.ShipToCountry_ID
                where 
                    CarrierAbbreviation = @CarrierAbbreviation and 
                    Origin.IsoAlpha2 = @OriginIsoAlpha2 and 
                    ShipTo.IsoAlpha2 = @ShipToIsoAlpha2
                ";
            StatementParameters parameters = new StatementParameters()
                .Add("@CarrierAbbreviation", groupKey.CarrierAbbreviation)
                .Add("@OriginIsoAlpha2", groupKey.ShipFromIsoAlpha2)
                .Add("@ShipToIsoAlpha2", groupKey.ShipToIsoAlpha2);
            using (DatabaseClient client = new DatabaseClient(DataSources.WeltaZo))
            using (IDataReader reader = client.ExecuteReader(sql, parameters))
            {
                if (!reader.Read())
                {
                    return null;
                }
                return new Ie
                {
                    Ij = Convert.ToInt32(reader["RateGroupID"]),
                    Im = reader["RatingType"].ToString(),
                    Gu = groupKey.ShipFromIsoAlpha2,
                    Gx = groupKey.ShipToIsoAlpha2
                };
            }
        }

        /// <summary>
        /// The site's ship-from address; a country that is not found counts as the United States.
        /// </summary>
        public static OriginAddress KP(string siteName, string siteServiceCode, string siteAccountNumber, string siteAccountName)
        {
            AddressInfo shipFrom = WeltaZo.Business.Rating.RateSheetAccess.GetFromAddressInfo(siteName);
            Country country = CountryLookup.ResolveCountry(shipFrom.Country);
            return new OriginAddress
            {
                cq = country == null ? "United States" : country.CountryName,
                IA = shipFrom.Zip,
                Iu = shipFrom.City,
                Ix = shipFrom.State
            };
        }
    }
}
