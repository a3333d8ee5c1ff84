/*
 * Picks the region resolver for a carrier service and destination country. It reads the stored
 * OriginZoneType from rstZonesRegion and maps that code to one of four RegionZoneBase subclasses.
 * Callers then call GetZoneRegionId on the returned instance, which runs its own query. A missing
 * type is reported as service-not-available-to-destination, and an unknown code as an invalid
 * origin region type.
 */
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using RatingLookups;
using Bx;
using System;
using System.Data;
using Fz;
using App.Shipping.Support;
using WeltaZo.Data;

namespace App.ZoneRegionLookup
{
    /// <summary>
    /// Responsible for returning a region zone instance matching the origin region type
    /// </summary>
    internal sealed class RegionResolverFactory
    {
        private RegionResolverFactory() { }

        public static RegionZoneBase Create(CarrierServiceInfo info, OriginAddress origin, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType)
        {
            // The ISO type enum is turned into its code string here; the query compares that
            // string with '0', '2', '3' and '1'.
            string originZoneType = GetOriginZoneType(info, origin, shipToCountry, CountryLookup.IsoTypeToCode(countryIsoType));

            // Null (no row) and empty (a database null turns into an empty string through
            // ToString) both mean that no zone type is stored.
            if (string.IsNullOrEmpty(originZoneType))
            {
                throw ShipmentHelpers.CreateException(
                    MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination,
                    info.ServiceCode);
            }

            // Matching ignores case, so "Z" and "z" both select PostalRegionZone.
            switch (originZoneType.ToLowerInvariant())
            {
                case "c": return new OriginCountryRegionZone(info, origin, shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType);
                case "s": return new StateRegionZone(info, origin, shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType);
                case "y": return new CityRegionZone(info, origin, shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType);
                case "z": return new PostalRegionZone(info, origin, shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType);
                // Any other stored code, including one with surrounding spaces, is rejected here.
                default: throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.IsNotValid, "Origin region type");
            }
        }

        /// <summary>
        /// Returns the first OriginZoneType read, or null when there is none. SELECT DISTINCT has
        /// no ORDER BY, so if a service and country have several types, the database decides which
        /// one is returned.
        /// </summary>
        private static string GetOriginZoneType(CarrierServiceInfo info, OriginAddress origin, string shipToCountry, string countryIsoType)
        {
            string query = @"
                            SELECT DISTINCT
                                rstZonesRegion.OriginZoneType  
                            FROM 
                                rstZonesRegion
                                inner join rstCarrierServices on CarrierServiceID = rstZonesRegion.CarrierService_ID and ServiceCode = @serviceCode
	                            inner join rstCarriers on CarrierID = rstCarrierServices.Carrier_ID and CarrierAbbreviation = @carrierAbbreviation
	                            inner join 
                                (
                                    select 
                                        CountryID 
                                    from 
                                        rstCountries
                                    where 
                                        CountryName = case when @CountryNameTest = '0' then @CountryName else CountryName end and
		                                IsoAlpha2 = case when @IsoAlpha2Test = '2' then @IsoAlpha2 else IsoAlpha2 end and
		                                IsoAlpha3 = case when @IsoAlpha3Test = '3' then @IsoAlpha3 else IsoAlpha3 end and
		                                IsoNumeric3 = case when @IsoNumeric3Test = '1' then @IsoNumeric3 else IsoNumeric3 end 
                                ) as ShipToCountry on ShipToCountry.CountryID = rstZonesRegion.ShipToCountry_ID
                        ";

            StatementParameters parameters = new StatementParameters();

            parameters.Add("@serviceCode", info.ServiceCode);
            parameters.Add("@carrierAbbreviation", info.CarrierAbbreviation);
            // The code string goes to all four test parameters and shipToCountry to all four value
            // parameters, so only the column named by the code filters the country.
            parameters.Add("@CountryNameTest", countryIsoType);
            parameters.Add("@CountryName", shipToCountry);
            parameters.Add("@IsoAlpha2Test", countryIsoType);
            parameters.Add("@IsoAlpha2", shipToCountry);
            parameters.Add("@IsoAlpha3Test", countryIsoType);
            parameters.Add("@IsoAlpha3", shipToCountry);
            parameters.Add("@IsoNumeric3Test", countryIsoType);
            parameters.Add("@IsoNumeric3", shipToCountry);

            using (DatabaseClient dataInterface = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = dataInterface.ExecuteReader(query, parameters))
                {
                    if (reader.Read())
                    {
                        return reader["OriginZoneType"].ToString();
                    }
                }
            }

            return null;
        }
    }
}
