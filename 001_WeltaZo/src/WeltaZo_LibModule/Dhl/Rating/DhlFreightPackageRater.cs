/*
 * Rates a freight shipment for the carrier. Each single package is priced by a standard package
 * rater that shares one rating helper built from the site, service and account number. The freight
 * rate for the whole shipment is priced by one package rater, which is given the aggregate's
 * weight and dimensions.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo_LibApi.Rating;

namespace WeltaZo_LibModule.Dhl.Rating
{
    class DhlFreightPackageRater : DS_FreightPackageRater
    {
        /// <summary>
        /// Built once in the constructor and passed to every package rater this instance creates,
        /// so they all share it.
        /// </summary>
        private readonly RatingHelper _ratingHelper;

        public DhlFreightPackageRater(string siteName, string siteServiceCode, string carrierAbbreviation,
            string siteAccountName, string siteAccountNumber,
            DateTime shipDate, AddressInfo shipTo, IEnumerable<PackageInfo> items,
            string freightCompany, decimal freightDiscount, decimal freightTotalWeight,
            decimal freightShipmentMinimumRate) : base(siteName, siteServiceCode, carrierAbbreviation,
            siteAccountName,
            siteAccountNumber, shipDate, shipTo, items,
            freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate)
        {
            _ratingHelper = new RatingHelper(siteName, siteServiceCode, siteAccountNumber);
        }

        protected override DS_PackageRater CreatePackageRater(string shipToCity, string shipToState, string shipToZip,
            string shipToCountry, CountryIsoType countryIsoType,
            decimal actualWeight, int length, int width, int height, string freightClass, string freightCompany,
            decimal freightDiscount,
            decimal totalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // The street address comes from the shipment's ship-to address, not from a parameter,
            // and the country string fills two arguments.
            return new DS_StandardPackageRater(SiteName, SiteServiceCode, CarrierAbbreviation, SiteAccountName,
                SiteAccountNumber,
                AddressInfo.StreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry,
                countryIsoType, actualWeight, length, width, height, ShipDate, _ratingHelper);
        }

        protected override PackageRate CalculateFreightRate(PackageRate aggregate)
        {
            // The aggregate is priced as a single package to the ship-to address, with declared
            // value 0 and both residential and Saturday delivery off.
            var dhlPackageRater = new DhlPackageRater(SiteName, CarrierAbbreviation, SiteServiceCode, SiteAccountName,
                SiteAccountNumber,
                AddressInfo.StreetAddress,
                AddressInfo.City, AddressInfo.State, AddressInfo.Zip, AddressInfo.Country, AddressInfo.CountryIsoType,
                aggregate.PackageWeight.ActualWeight,
                aggregate.PackageWeight.DimLength, aggregate.PackageWeight.DimWidth, aggregate.PackageWeight.DimHeight,
                ShipDate, 0, false, false);

            return dhlPackageRater.Rate();
        }
    }
}
