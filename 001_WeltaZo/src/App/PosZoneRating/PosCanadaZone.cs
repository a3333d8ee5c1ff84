/*
 * Computes a zone for one carrier service. Service type "PM" shipped to Canada gets a table
 * lookup, and everything else uses the inherited GetZone. The lookup keys on the first three
 * characters of the origin postal code and the first letter of the destination postal code, then
 * adds 1000 to the stored zone. Any failure on either path is rethrown as a
 * service-not-available-to-destination exception.
 */
using Bx;
using App.ZoneRating;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Resources;
using RatingLookups;
using System;
using System.Data;
using CarrierData = WeltaZo.Integration.DataObjects;
using Fz;
using App.Shipping.Support;
using WeltaZo.Data;

namespace App.PosZoneRating
{
    /// <summary>
    /// Responsible for calculating zones between two countries (by zip code) for PMI
    /// </summary>
    internal class PosCanadaZone : CityStateZoneRate
    {
        public PosCanadaZone(CarrierServiceInfo info, OriginAddress origin, string shipToCity, string shipToState, string shipToPostalCode, string shipToCountry, CountryIsoType countryIsoType)
             : base(info, origin, shipToCity, shipToState, shipToPostalCode, shipToCountry, countryIsoType)
        { }

        public override Zone GetZone(DateTime? shipDate)
        {
            try
            {
                // All three conditions must hold. An empty destination postal code falls back to
                // the base lookup, which also guarantees that GetPosZone gets a non-empty
                // ShipToZip.
                if (CarrierService.ServiceTypeCode == "PM" && DestinationCountry.IsoAlpha2 == "CA" && !string.IsNullOrEmpty(ShipToZip))
                {
                    return new Zone
                    {
                        ZoneNumber = GetPosZone()
                    };
                }
                return base.GetZone(shipDate);
            }
            catch (Exception e)
            {
                throw ShipmentHelpers.CreateException(MessageKeys.Exceptions.Rating.CarrierServiceNotAvailableToDestination, CarrierService.ServiceCode, e);
            }
        }

        protected int GetPosZone()
        {
            string query = "select Zone from Zones_Pos_Pmi where Origin = @orign and DestinationCountry = @DestinationCountry and DestinationCountryIndicator = @DestinationCountryIndicator";

            StatementParameters parameters = new StatementParameters();
            // Substring needs at least three characters, so a shorter origin postal code throws
            // here and GetZone rewraps the error.
            parameters.Add("@orign", Origin.IA.Substring(0, 3));
            parameters.Add("@DestinationCountry", DestinationCountry.IsoAlpha2);
            // Only the first letter, upper-cased, is matched, so "k1a" and "K1A" both give "K".
            parameters.Add("@DestinationCountryIndicator", ShipToZip.Substring(0, 1).ToUpper());

            using (DatabaseClient dataInterface = new DatabaseClient(DataSources.WeltaZo))
            {
                using (IDataReader reader = dataInterface.ExecuteReader(query, parameters))
                {
                    if (reader.Read())
                    {
                        var zone = Convert.ToInt32(reader["Zone"]);

                        // PMI original spec did not overlap US and CA Zones.
                        // This help distinguish the difference when save and retrieve
                        if (DestinationCountry.IsoAlpha2 == "CA")
                        {
                            // For example, a stored zone of 4 is returned as 1004.
                            return zone + 1000;
                        }
                        else
                        {
                            return zone;
                        }

                    }

                    // With no matching row the zone is 1, without the 1000 offset.
                    return 1;
                }
            }
        }
    }
}
