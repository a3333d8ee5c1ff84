/*
 * Supplies the rating objects for this carrier: a weight calculator, a freight package rate
 * calculator and a ShiptRateEngine for surcharges. Each is built new from the method's arguments,
 * with no other logic. The two rate methods take overlapping parameters in different orders, so
 * each call must match its own constructor.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;

namespace bwj
{
    internal class bwB : Fz.DefaultRatingModule
    {
        public override WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            // Passes the site name, service code and account number on in the order received.
            return new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        /// <summary>
        /// Only some of the parameters reach ShiptShippingService. Check its constructor order before adding or
        /// reordering arguments.
        /// </summary>
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // freightClass, freightCompany, freightDiscount and freightTotalWeight are not passed
            // on. The values from siteName through shipDate keep their order, and declaredValue,
            // isResidential and isSaturdayDelivery follow straight after shipDate.
            return new ShiptShippingService(siteName, carrierAbbreviation, siteServiceCode, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, declaredValue, isResidential, isSaturdayDelivery);
        }

        /// <summary>
        /// Every argument is handed to ShiptRateEngine unchanged and in the same order, including the freight
        /// values.
        /// </summary>
        public override NE.WrappedRateManager CreatePackageSurchargeRate(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, DateTime shipDate, AddressInfo shipTo, IEnumerable<PackageInfo> items, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal freightShipmentMinimumRate)
        {
            // Here carrierAbbreviation comes after siteServiceCode, whereas
            // CreateFreightPackageRateCalculator takes it before; keep the two orders apart when
            // editing either call.
            return new ShiptRateEngine(siteName, siteServiceCode, carrierAbbreviation,siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate);
        }
    }
}
