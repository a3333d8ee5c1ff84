/*
 * Looks up a zone region id in rstZonesRegion by carrier service and destination country. It also
 * matches an origin postal prefix and the destination postal code against start/end ranges.
 * RegionResolverFactory returns this resolver for origin zone type "z".
 */
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using RatingLookups;
using Bx;
using System;
using System.Data;
using CarrierIntegration = WeltaZo.Integration;
using Fz;
using App.Shipping.Support;
using WeltaZo.Data;

namespace App.ZoneRegionLookup
{
    internal class PostalRegionZone : RegionZoneBase
    {
        public PostalRegionZone(CarrierServiceInfo info, OriginAddress origin, string shipToCity, string shipToState, string shipToPostalCode, string shipToCountry, CountryIsoType countryIsoType)
             : base(info, origin, shipToCity, shipToState, shipToPostalCode, shipToCountry, countryIsoType)
        { }

        /// <summary>
        /// Returns the ZoneRegionId of the first returned row. The query has no ordering, so when
        /// ranges overlap, the database decides which row is used.
        /// </summary>
        public override int GetZoneRegionId()
        {
            // Only the first three characters of the origin postal code are compared with
            // OriginZipStart/OriginZipEnd, so "30339" is tested as "303"; the destination code is
            // compared whole. Country columns are tested only when the type parameter equals their
            // code ('0', '2', '3' or '1').
            string query = @"
                        SELECT 
                            rstZonesRegion.ZoneRegionId  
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
                        WHERE 
	                        substring(@originZip, 1, 3) BETWEEN rstZonesRegion.OriginZipStart AND rstZonesRegion.OriginZipEnd
                            AND @shipToPostalCode BETWEEN rstZonesRegion.ShipToZipStart AND rstZonesRegion.ShipToZipEnd
                        ";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@serviceCode", CarrierService.ServiceCode);
            parameters.Add("@carrierAbbreviation", CarrierService.CarrierAbbreviation);
            // The same CountryIsoType value is bound to all four test parameters.
            parameters.Add("@CountryNameTest", CountryIsoType);
            parameters.Add("@CountryName", ShipToCountry);
            parameters.Add("@IsoAlpha2Test", CountryIsoType);
            parameters.Add("@IsoAlpha2", ShipToCountry);
            parameters.Add("@IsoAlpha3Test", CountryIsoType);
            parameters.Add("@IsoAlpha3", ShipToCountry);
            parameters.Add("@IsoNumeric3Test", CountryIsoType);
            parameters.Add("@IsoNumeric3", ShipToCountry);
            // The prefix is cut in SQL, so an origin code shorter than three characters is
            // compared as it is.
            parameters.Add("@originZip", Origin.IA);
            // ShipToPostalCode is passed as received, without the padding or trimming that
            // BaseZoneCalculator.NormalizeZip applies.
            parameters.Add("@shipToPostalCode", ShipToPostalCode);

            using (DatabaseClient dataInterface = new DatabaseClient(DataSources.WeltaZo))
            {
                DataSet ds = dataInterface.ExecuteDataSet(query, parameters);

                // When no range covers both codes, a not-found error naming "Region" is raised.
                if (!DatabaseClient.HasRows(ds))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Region");
                }

                return Convert.ToInt32(ds.Tables[0].Rows[0]["ZoneRegionId"]);
            }
        }
    }
}
