/*
 * Chooses the rating request objects for PBI: plain rating uses the shared StandardRatingRequest,
 * while freight and multi-stop freight rating build PBI-specific request types from the caller's
 * arguments.
 */
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Rating;
using WeltaZo.Rating.Requests;
using WeltaZo.Rating.Freight;
using System;
using System.Collections.Generic;

namespace PbiCarrier
{
    internal class PbiRateRequestFactory : RateRequestFactory
    {
        /// <summary>
        /// No PBI-specific type is used for plain rating, and the three arguments are passed
        /// through unchanged.
        /// </summary>
        public override RatingRequestBase GetRateRequest(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new StandardRatingRequest(siteName, siteServiceCode, siteAccountNumber);
        }

        public override FreightRatingRequestBase GetFreightRateRequest(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // PbiFreightRatingRequest receives the arguments in their original order except
            // freightClass, freightCompany, freightDiscount and freightTotalWeight, which are not
            // passed to it, so declaredValue follows shipDate directly.
            return new PbiFreightRatingRequest(siteName, carrierAbbreviation, siteServiceCode, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, declaredValue, isResidential, isSaturdayDelivery);
        }

        public override MultiStopFreightRatingRequestBase GetMultiStopFreightRateRequest(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, DateTime shipDate, AddressInfo shipTo, IEnumerable<PackageInfo> items, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal freightShipmentMinimumRate)
        {
            // Unlike the single-stop freight request, every argument, including the freight
            // company, discount, total weight and minimum rate, is forwarded unchanged and in the
            // same order.
            return new PbiMultiStopFreightRatingRequest(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate);
        }
    }
}
