/*
 * Looks up a zone region id in rstZonesRegion by carrier service, destination country and origin
 * country name, with no city, state or postal filter. RegionResolverFactory returns this resolver
 * for origin zone type "c".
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
    internal class OriginCountryRegionZone : RegionZoneBase
    {
        public OriginCountryRegionZone(CarrierServiceInfo info, OriginAddress origin, string shipToCity, string shipToState, string shipToPostalCode, string shipToCountry, CountryIsoType countryIsoType)
            : base(info, origin, shipToCity, shipToState, shipToPostalCode, shipToCountry, countryIsoType)
        { }

        /// <summary>
        /// Takes ZoneRegionId from the first returned row. The query has no ordering, so when
        /// several rows match the same country pair, the database decides which one is used.
        /// </summary>
        public override int GetZoneRegionId()
        {
            // The destination country filter tests each column only when the type parameter equals
            // its code ('0', '2', '3' or '1'). The origin country is joined by exact CountryName.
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
                            inner join rstCountries OriginCountry on OriginCountry.CountryId = OriginCountry_Id and OriginCountry.CountryName = @originCountry 
                        ";

            StatementParameters parameters = new StatementParameters();
            parameters.Add("@serviceCode", CarrierService.ServiceCode);
            parameters.Add("@carrierAbbreviation", CarrierService.CarrierAbbreviation);
            // One CountryIsoType value drives all four test parameters.
            parameters.Add("@CountryNameTest", CountryIsoType);
            parameters.Add("@CountryName", ShipToCountry);
            parameters.Add("@IsoAlpha2Test", CountryIsoType);
            parameters.Add("@IsoAlpha2", ShipToCountry);
            parameters.Add("@IsoAlpha3Test", CountryIsoType);
            parameters.Add("@IsoAlpha3", ShipToCountry);
            parameters.Add("@IsoNumeric3Test", CountryIsoType);
            parameters.Add("@IsoNumeric3", ShipToCountry);
            // Origin.cq is compared with CountryName, so it must hold the name as stored in
            // rstCountries for the join to match.
            parameters.Add("@originCountry", Origin.cq);

            using (DatabaseClient dataInterface = new DatabaseClient(DataSources.WeltaZo))
            {
                DataSet ds = dataInterface.ExecuteDataSet(query, parameters);

                // No row means no region is stored for this service and country pair, and a
                // not-found error naming "Region" is thrown.
                if (!DatabaseClient.HasRows(ds))
                {
                    throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Region");
                }

                return Convert.ToInt32(ds.Tables[0].Rows[0]["ZoneRegionId"]);
            }
        }
    }
}
