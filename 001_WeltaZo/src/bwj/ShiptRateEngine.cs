using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Management;

namespace bwj
{
    internal class ShiptRateEngine : NE.RateEngine
    {
        /// <summary>
        /// Created once per engine and shared by every per-package service that GetShippingService
        /// builds.
        /// </summary>
        private readonly LN.ShiptRateService shiptRateService;

        public ShiptRateEngine(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, DateTime shipDate, AddressInfo shipTo, IEnumerable<PackageInfo> items, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal freightShipmentMinimumRate)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate)
        {
            this.shiptRateService = new LN.ShiptRateService(siteName, siteServiceCode, siteAccountNumber);
        }

        /// <summary>
        /// Several arguments are not passed on: freight values, declared value, residential and
        /// Saturday flags. Ship-to country is passed twice.
        /// </summary>
        protected override NE.ShippingService GetShippingService(string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, string freightClass, string freightCompany, decimal freightDiscount, decimal totalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            return new NE.RatedShippingService(this.SiteName, this.SiteServiceCode, this.CarrierAbbreviation, this.SiteAccountName, this.SiteAccountNumber, this.ShipTo.StreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, this.ShipDate, shiptRateService);
        }

        /// <summary>
        /// The aggregate rate comes from a single Shipt estimate on the combined weight and
        /// dimensions. Declared value is 0 and the residential and Saturday flags are false.
        /// </summary>
        protected override PackageRate CreateAggregatePackageRate(PackageRate aggregate)
        {
            var s = new ShiptShippingService(this.SiteName, this.CarrierAbbreviation, this.SiteServiceCode, this.SiteAccountName, this.SiteAccountNumber, this.ShipTo.StreetAddress, this.ShipTo.City, this.ShipTo.State, this.ShipTo.Zip, this.ShipTo.Country, this.ShipTo.CountryIsoType, aggregate.PackageWeight.ActualWeight,
                aggregate.PackageWeight.DimLength, aggregate.PackageWeight.DimWidth, aggregate.PackageWeight.DimHeight, this.ShipDate, 0, false, false);
            var rate = s.GetPackageRate();
            return rate;
        }
    }
}
