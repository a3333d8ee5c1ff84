/*
 * Rate calculator for the EACS service code. It passes every shipment detail unchanged to the
 * NE.Qd base and gives it a new FlatWeightRouteAccessor as the weight calculator, so the billable
 * weight is the floored actual weight with a minimum of 1.
 */
using System;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Integration.DataObjects.Rating;

namespace Eac
{
    internal class EACSShipmentAccessor : NE.Qd
    {
        /// <summary>
        /// SiteServicesFactory builds this only when the site service code equals EACS, ignoring
        /// case.
        /// </summary>
        public EACSShipmentAccessor(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber,
            string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry,
            CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate,
            IShipWeightCalculator swc, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry,
                countryIsoType, actualWeight, length, width, height, shipDate,
                new FlatWeightRouteAccessor(), declaredValue, isResidential, isSaturdayDelivery)
        {
        }
    }
}
