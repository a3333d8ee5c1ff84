namespace WeltaZo.Carriers.End {
    using System;
    using System.Collections.Generic;
    using WeltaZo.Carriers.Rating;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using WeltaZo.Carriers.Rating.Services;
    using WeltaZo.Carriers.Rating.Weight;
#endif
    using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
    using WeltaZo.Carriers.Rating.Calculators;
    using WeltaZo.Carriers.Rating.Weights;
    using WeltaZo.Integration.DataObjects.Rating;

    /// <summary>
    /// Endicia implementation of <see cref="RatingFactory"/>
    /// </summary>
    internal class EndiciaRatingFactory : Fz.DefaultRatingModule {

        #region Public methods

        /// <summary>
        /// Creates the ship weight calculator.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="siteServiceCode">The site service code.</param>
        /// <param name="siteAccountNumber">The site account number.</param>
        /// <returns>A <see cref="ShipWeightCalculator" /></returns>
        public override IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber) {
            // Each call returns a new calculator bound to the given site, service and account.
            return new cUD.ActualWeightOnlyCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        /// <summary>
        /// Creates the carrier rate.
        /// </summary>
        /// <returns>A <see cref="CarrierRate" /></returns>
        public override IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery) {
            // shipToCountry is passed twice to fill two country parameters. The freight arguments
            // are not passed on.
            return new cUD.EndRater(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, declaredValue, isResidential, isSaturdayDelivery);
        }

        /// <summary>
        /// Creates the service selection.
        /// </summary>
        /// <param name="serviceInfo">The service info.</param>
        /// <param name="specialServiceInfo">The special service info.</param>
        /// <param name="rate">The rate.</param>
        /// <param name="specialServiceInfoList">The special service info list.</param>
        /// <returns>A <see cref="ServiceSelection" /></returns>
        public override ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList) {
            return new EndiciaServiceSelection(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }

        /// <summary>
        /// Creates the package carrier rate.
        /// </summary>
        /// <param name="siteName">Name of the site.</param>
        /// <param name="carrierAbbreviation">The carrier abbreviation.</param>
        /// <param name="serviceCode">The service code.</param>
        /// <param name="shipFrom">The ship from.</param>
        /// <param name="shipTo">The ship to.</param>
        /// <param name="package">The package.</param>
        /// <param name="shipDate">The ship date.</param>
        /// <param name="shipWeightCalculator">The ship weight calculator.</param>
        /// <returns>A <see cref="CarrierRate" /></returns>
        public override IPackageRateCalculator CreatePackageRateCalculator(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, IShipWeightCalculator shipWeightCalculator) {
            return new EndiciaPackageCarrierRate(siteName, carrierAbbreviation, serviceCode, shipFrom, shipTo, package, shipDate, shipWeightCalculator);
        }

        #endregion
    }
}
