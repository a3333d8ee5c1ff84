/*
 * Creates an RsdRatingManager for the shared rating factory interface, mapping the factory's
 * argument list onto the RSD constructor.
 */
using System;
using WeltaZo.Core.Rating;
using WeltaZo.Integration.DataObjects.Rating;

namespace WeltaZo.Carriers.Rsd.Native
{
    internal class RsdRatingManagerFactory : RatingManagerFactory
    {
        public override RatingManagerBase CreateRatingManager(string siteName,
                                                              string carrierAbbreviation,
                                                              string siteServiceCode,
                                                              string siteAccountName,
                                                              string siteAccountNumber,
                                                              string shipToStreetAddress,
                                                              string shipToCity,
                                                              string shipToState,
                                                              string shipToZip,
                                                              string shipToCountry,
                                                              CountryIsoType countryIsoType,
                                                              decimal actualWeight,
                                                              int length,
                                                              int width,
                                                              int height,
                                                              DateTime shipDate,
                                                              string freightClass,
                                                              string freightCompany,
                                                              decimal freightDiscount,
                                                              decimal freightTotalWeight,
                                                              decimal declaredValue,
                                                              bool isResidential,
                                                              bool isSaturdayDelivery)
        {
            // The factory receives carrierAbbreviation before siteServiceCode, while the
            // constructor takes siteServiceCode first, so the two are swapped here; keep that
            // order when editing. shipToCountry fills both the ship-to and origin country
            // arguments, and freightClass, freightCompany, freightDiscount and freightTotalWeight
            // are not passed on. A new manager is created on every call, so each rating resolves
            // site and account configuration again. Exceptions from the constructor, such as a
            // missing site service or missing RSD account properties, propagate from here
            // unchanged.
            return new RsdRatingManager(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, declaredValue, isResidential, isSaturdayDelivery);
        }
    }
}
