namespace bNP
{
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using bQt;
#endif
    using WeltaZo.Integration.DataObjects.Rating;
    using NE;
    using WeltaZo.Integration.Exceptions;
    using LN;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Prices packages for this carrier's rate quotes, sharing one service context across all
    /// package rates.
    /// </summary>
    internal class PbiRateCalculator : WrappedRateManager
    {
        private readonly WeightCalculator serviceContext;

        public PbiRateCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, DateTime shipDate, AddressInfo shipTo, IEnumerable<PackageInfo> items, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal freightShipmentMinimumRate) : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate)
        {
            // Built once per calculator from the site, service code and account number, then
            // reused by every package rate.
            serviceContext = new WeightCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        protected override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateCarrierCall(string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, string freightClass, string freightCompany, decimal freightDiscount, decimal totalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // The ship-to country is passed twice, once for each of two country arguments.
            return new So(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipTo.StreetAddress,
                             shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight,
                             length, width, height, shipDate, serviceContext);
        }

        protected override PackageRate ApplyAdditionalCharges(PackageRate aggregate)
        {
            // The aggregate rate is priced from the combined package weight and dimensions, with
            // zero declared value and both delivery flags false.
            return new bOv(siteName, carrierAbbreviation, siteServiceCode, siteAccountName, siteAccountNumber, shipTo.StreetAddress, shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country, shipTo.CountryIsoType,
                              aggregate.PackageWeight.ActualWeight, aggregate.PackageWeight.DimLength, aggregate.PackageWeight.DimWidth, aggregate.PackageWeight.DimHeight, shipDate,
                              0, false, false).GetRate();
        }
    }
}
