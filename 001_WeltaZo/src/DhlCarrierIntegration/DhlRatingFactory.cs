using WeltaZo.Carriers.Dhl.Proxy.ValidateResponse;
using dm = WeltaZo.Integration.DataObjects.Management;
using rt = WeltaZo.Integration.DataObjects.Rating;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;

namespace DhlCarrierIntegration
{
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using dg = WeltaZo.Carriers.Dhl.Proxy.ManifestRequestDetails;
#endif
    /// <summary>
    /// Each method picks the waybill implementation when DhlServiceRules reports a waybill service,
    /// and the legacy or standard one otherwise.
    /// </summary>
    internal class DhlRatingFactory : Fz.DefaultRatingModule
    {
        #region Rate

        /// <summary>
        /// The two constructors order their arguments differently. DhlRateQuote takes the account
        /// before the service code and the ship date right after the country, while LegacyRateQuote
        /// takes the service code first and the ship date after the dimensions.
        /// </summary>
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName,
                            string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState,
                            string shipToZip, string shipToCountry,
                            rt.CountryIsoType countryIsoType, decimal actualWeight, Int32 length, Int32 width, Int32 height, DateTime shipDate, string freightClass,
                            string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential,
                            bool isSaturdayDelivery)
        {
            if ((new DhlServiceRules(siteName, siteServiceCode)).IsWaybillService)
            {
                return new DhlRateQuote(siteName, carrierAbbreviation, siteAccountName, siteAccountNumber, siteServiceCode, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipDate, countryIsoType, actualWeight, length, width, height, declaredValue, isResidential, isSaturdayDelivery);
            }
            else
            {
                return new WeltaZo_LibModule.Dhl.Rating.DhlPackageRater(siteName, carrierAbbreviation, siteServiceCode, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, declaredValue, isResidential, isSaturdayDelivery);
            }
        }

        /// <summary>
        /// Every service gets the same rate result type.
        /// </summary>
        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(rt.ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, WeltaZo.Integration.DataObjects.Rating.PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            return new dfx.DhlPackageRate(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }

        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreatePackageRateCalculator(string siteName, string carrierAbbreviation, string serviceCode, WeltaZo.Integration.DataObjects.Rating.AddressInfo shipFrom, WeltaZo.Integration.DataObjects.Rating.AddressInfo shipTo, WeltaZo.Integration.DataObjects.Rating.PackageInfo package, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator)
        {
            if ((new DhlServiceRules(siteName, serviceCode)).IsWaybillService)
            {
                return new dfx.DhlRate(siteName, carrierAbbreviation, serviceCode, shipFrom, shipTo, package, shipDate, shipWeightCalculator);
            }
            else
            {
                return new NE.Oz(siteName, carrierAbbreviation, serviceCode, shipFrom, shipTo, package, shipDate, shipWeightCalculator);
            }
        }

        /// <summary>
        /// Every service shares the same ship weight calculator.
        /// </summary>
        public override WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        #endregion
    }
}
