/*
 * Rates packages on top of a wrapped rate manager. The constructor creates one weight calculator,
 * and every per-package calculator built in CreateCarrierCall shares it. After aggregation,
 * ApplyAdditionalCharges discards the aggregate's rate and returns a fresh Shipt estimate built
 * from the aggregate's weight and dimensions.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Management;

namespace bwj
{
    internal class ShiptRateEngine : NE.WrappedRateManager
    {
        /// <summary>
        /// Created once per engine and passed to each per-package calculator.
        /// </summary>
        private readonly LN.WeightCalculator shiptRateService;

        public ShiptRateEngine(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, DateTime shipDate, AddressInfo shipTo, IEnumerable<PackageInfo> items, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal freightShipmentMinimumRate)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate)
        {
            this.shiptRateService = new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        protected override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateCarrierCall(string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, string freightClass, string freightCompany, decimal freightDiscount, decimal totalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // The street address comes from the stored shipTo, while city, state and zip come from
            // this call's arguments. The country value is passed twice.
            return new NE.So(this.siteName, this.siteServiceCode, this.carrierAbbreviation, this.siteAccountName, this.siteAccountNumber, this.shipTo.StreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, this.shipDate, shiptRateService);
        }

        protected override PackageRate ApplyAdditionalCharges(PackageRate aggregate)
        {
            // Declared value is passed as 0, and residential and Saturday delivery as false. Only
            // the aggregate's actual weight and dimensions carry over.
            var s = new ShiptShippingService(this.siteName, this.carrierAbbreviation, this.siteServiceCode, this.siteAccountName, this.siteAccountNumber, this.shipTo.StreetAddress, this.shipTo.City, this.shipTo.State, this.shipTo.Zip, this.shipTo.Country, this.shipTo.CountryIsoType, aggregate.PackageWeight.ActualWeight,
                aggregate.PackageWeight.DimLength, aggregate.PackageWeight.DimWidth, aggregate.PackageWeight.DimHeight, this.shipDate, 0, false, false);
            // Sends a new live estimate request, so the returned rate replaces whatever the
            // aggregate held.
            var rate = s.GetRate();
            return rate;
        }
    }
}
