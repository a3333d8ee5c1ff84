using System;
using System.Collections.Generic;

using WeltaZo.Core;
using WeltaZo.Core.Rating;
using WeltaZo.Core.Rating.Rates;

using WeltaZo.Integration.DataObjects.Rating;

using at;
using LN;
using NE;


namespace aOv {
    /// <summary>
    /// Rate factory for this carrier; it hands out carrier-specific surcharge, surcharge-request
    /// and shipping-charge objects.
    /// </summary>
    class DalsalorRateFactory : Fz.DefaultRatingModule
    {

        #region Factory Methods

        /// <summary>
        ///  PackageSurchargeFactory implementation for Dalsalor-specific Package Surcharges
        /// </summary>
        /// <param name="serviceInfo"></param>
        /// <param name="specialServiceInfo"></param>
        /// <param name="rate"></param>
        /// <param name="specialServiceInfoList"></param>
        /// <returns></returns>
        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            // Every package surcharge is built as DalsalorPackageSurcharge, so the oversize and weight
            // rules in that class apply to all of them.
            return new DalsalorPackageSurcharge(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }
        #endregion Factory Methods

        #region Methods

        /// <summary>
        /// ServiceSurchargeRequestFactory implementation for Dalsalor
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="siteServiceCode"></param>
        /// <param name="carrierAbbreviation"></param>
        /// <param name="siteAccountName"></param>
        /// <param name="siteAccountNumber"></param>
        /// <param name="shipToCity"></param>
        /// <param name="shipToState"></param>
        /// <param name="shipToZip"></param>
        /// <param name="shipToCountry"></param>
        /// <param name="originCountry"></param>
        /// <param name="countryIsoType"></param>
        /// <param name="shipDate"></param>
        /// <returns></returns>
        public override WeltaZo.Carriers.Rating.Zones.IZoneCalculator CreateZoneCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, DateTime shipDate)
        {
            // The request object only changes how its key is built; the arguments are passed
            // through unchanged.
            return new DalsalorServiceSurchargeRequest(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                            shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate);
        }

        /// <summary>
        /// PackageSurchargeRequestFactory implementation for Dalsalor
        /// </summary>
        /// <param name="serviceInfo"></param>
        /// <param name="packageInfo"></param>
        /// <param name="shipFrom"></param>
        /// <param name="shipTo"></param>
        /// <param name="specialServiceInfoList"></param>
        /// <param name="scope"></param>
        /// <returns></returns>
        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceCalculator CreateSpecialServiceCalculator(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope)
        {
            // The package surcharge request is built as SddSpecialServiceRates, with every argument passed through
            // unchanged.
            return new SddSpecialServiceRates(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope);
        }


        /// <summary>
        /// ShippingChargesDataFactory for Dalsalor implementation.
        /// </summary>
        /// <param name="siteName"></param>
        /// <param name="carrierAbbreviation"></param>
        /// <param name="siteServiceCode"></param>
        /// <param name="siteAccountName"></param>
        /// <param name="siteAccountNumber"></param>
        /// <param name="shipToStreetAddress"></param>
        /// <param name="shipToCity"></param>
        /// <param name="shipToState"></param>
        /// <param name="shipToZip"></param>
        /// <param name="shipToCountry"></param>
        /// <param name="countryIsoType"></param>
        /// <param name="actualWeight"></param>
        /// <param name="length"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="shipDate"></param>
        /// <param name="declaredValue"></param>
        /// <param name="isResidential"></param>
        /// <param name="isSaturdayDelivery"></param>
        /// <returns></returns>
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry,
                                                                        CountryIsoType countryIsoType,
                                                                        decimal actualWeight, int length, int width, int height,
                                                                        DateTime shipDate,
                                                                        string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight,
                                                                        decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // The service rate model is read for the site and service code; it gives the origin
            // country and a default account number.
            NE.PS serviceRateModel = new NE.PS(siteName, siteServiceCode);
            // The origin country comes from the service rate model and not from the caller, so it
            // follows the site's service setup.
            string originCountry = serviceRateModel.Qc(countryIsoType);
            // An empty or null account number is replaced by the one set up on the site service,
            // so the contract lookup below always gets a number to work with.
            if (string.IsNullOrEmpty(siteAccountNumber))
            {
                siteAccountNumber = serviceRateModel.PW.SiteAccountNumber;
            }

            // The contract service is looked up with the account number after that replacement, so
            // it must come after the default above.
            WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator contractService = this.CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber);
            // The freight arguments (class, company, discount and total weight) are not passed on,
            // so they have no effect on this carrier's charges.
            return new SddPackageRate(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                            shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType,
                            actualWeight, length, width, height,
                            shipDate, contractService,
                            declaredValue, isResidential, isSaturdayDelivery);

        }

        #endregion
    }
}
