/*
 * Finds a zone number by querying rstZones by carrier service, origin and destination country ids,
 * and origin and destination postal codes that fall inside stored start/end ranges. The
 * destination country is resolved once in the constructor. Postal codes in US jurisdiction are
 * padded or cut to five characters before the query. Subclasses override GetZone or QueryZoneId
 * and reuse the protected fields.
 */
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using RatingLookups;
using Bx;
using System;
using CarrierIntegration = WeltaZo.Integration;
using Fz;
using App.Shipping.Support;
using WeltaZo.Data;

namespace App.ZoneRating
{
    internal class BaseZoneCalculator
    {
        protected readonly CarrierServiceInfo CarrierService;
        protected readonly OriginAddress Origin;
        protected readonly Country DestinationCountry;
        protected readonly string ShipToZip;

        public BaseZoneCalculator(CarrierServiceInfo info, OriginAddress origin, string shipToCountry, CountryIsoType countryIsoType, string shipToZip)
        {
            CarrierService = info;
            Origin = origin;
            ShipToZip = shipToZip;
            // Resolved at construction, so GetZone's exception wrapping does not cover anything
            // this call raises.
            DestinationCountry = CountryLookup.ResolveCountry(shipToCountry, countryIsoType);
        }

        /// <summary>
        /// Returns the zone between origin zip code and destination zip code
        /// </summary>
        /// <param name="shipDate">The desired ship/delivery date</param>
        /// <returns>The zone number associated to the origin and destination</returns>
        public virtual Zone GetZone(DateTime? shipDate)
        {
            try
            {
                return new Zone
                {
                    ZoneNumber = QueryZoneId(CarrierService, Origin, DestinationCountry, ShipToZip, shipDate)

                };
            }
            catch (Exception e)
            {
                // Any failure, including the not-found error from QueryZoneId, is rethrown under
                // the service-not-available message with the original exception passed along.
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, CarrierService.ServiceCode, e);
            }
        }

        /// <summary>
        /// Gets the zone id from the zones table
        /// </summary>
        /// <param name="info">The carrier service info</param>
        /// <param name="origin">The origin info</param>
        /// <param name="shipToCountry">The destination country</param>
        /// <param name="shipToZip">The destination zip code</param>
        /// <returns>The zone id</returns>
        protected virtual int QueryZoneId(CarrierServiceInfo info, OriginAddress origin, Country shipToCountry, string shipToZip, DateTime? shipDate)
        {
            // Country ids come from the origin's cq value and the destination country name.
            CountryLookup.CountryPair countryIds = CountryLookup.ResolveCountryPair(origin.cq, shipToCountry.CountryName);

            // A row matches only when both postal codes fall inside that row's inclusive BETWEEN
            // ranges.
            string query = @"SELECT 
    rstZones.ZoneId 
FROM 
    rstZones (nolock)
WHERE 
	rstZones.CarrierService_ID = @CarrierServiceID and 
	rstZones.OriginCountry_ID = @OriginID and 
	rstZones.ShipToCountry_ID = @ShipToID and 
    (@OriginZip between rstZones.OriginZipStart AND rstZones.OriginZipEnd) AND
    (@ShipToZip between rstZones.ShipToZipStart AND rstZones.ShipToZipEnd)
                    ";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@CarrierServiceID", info.CarrierServiceId);
            parameters.Add("@OriginID", countryIds.OriginId);
            parameters.Add("@ShipToID", countryIds.DestinationId);
            parameters.Add("@OriginZip", NormalizeZip(origin.IA, origin.cq));
            parameters.Add("@ShipToZip", NormalizeZip(shipToZip, shipToCountry.CountryName));

            using (DatabaseClient da = new DatabaseClient(DataSources.WeltaZo))
            {
                object zoneId = da.ExecuteScalar(query, parameters);

                // When IsNull reports no value, a not-found error naming "Zone ID" is thrown
                // instead of returning a default.
                if (DatabaseClient.IsNull(zoneId))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Zone ID");
                }

                return Convert.ToInt32(zoneId);
            }
        }

        /// <summary>
        /// Returns empty for null or empty input. For US jurisdiction, "123" becomes "00123" and
        /// "12345-6789" becomes "12345"; other countries keep the value unchanged.
        /// </summary>
        protected string NormalizeZip(string input, string country)
        {
            if (string.IsNullOrEmpty(input))
            {
                return string.Empty;
            }

            if (CountryLookup.IsUsJurisdiction(country))
            {
                if (input.Length < 5)
                {
                    return input.PadLeft(5, '0');
                }
                else if (input.Length > 5)
                {
                    return input.Substring(0, 5);
                }
            }

            return input;
        }
    }
}
