/*
 * Rating module that wires the EAC classes into Fz.DefaultRatingModule. EacPackageRate selects
 * package surcharges, EACSpecialServiceRate prices special services, MK.RouteLookup handles zones
 * and MinimumWeightCalculator computes ship weight. Freight package rating is split by site
 * service code: EACS goes to EACSShipmentAccessor and every other code to NE.Qd.
 * EacShipmentAddService creates this factory to price surcharges, so the calculators returned here
 * decide how each EAC charge is computed.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Carriers.Dalsalor.Services.RatingWorkers;
using WeltaZo.Carriers.Rating.Calculators;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Integration.DataObjects.Rating;

namespace Eac
{
    using Eac;

    internal class SiteServicesFactory : Fz.DefaultRatingModule
    {
        public override ISpecialServiceCalculator CreateSpecialServiceCalculator(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, 
            AddressInfo shipTo, List<SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope)
        {
            // The scope passed here decides which surcharge EacPackageRate may return.
            return new EacPackageRate(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope);
        }

        public override WeltaZo.Carriers.Rating.Zones.IZoneCalculator CreateZoneCalculator(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, DateTime shipDate)
        {
            return new MK.RouteLookup(siteName, siteServiceCode, carrierAbbreviation, siteAccountName,
                siteAccountNumber, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate);
        }

        public override IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            // Each call builds a new calculator keyed by site, service code and account number.
            return new Carriers.Rates.MinimumWeightCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        public override IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            // The code is compared through serviceAccess.SiteServiceCode, not the siteServiceCode
            // argument directly.
            at.ShippingService serviceAccess = new at.ShippingService(siteName, carrierAbbreviation, siteServiceCode);

            // The match ignores case, so both eacs and EACS select the flat-weight accessor.
            if (serviceAccess.SiteServiceCode.Equals("EACS", StringComparison.InvariantCultureIgnoreCase))
            {
                return new EACSShipmentAccessor(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress,
                    shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, 
                    CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
            }

            // Every other code gets NE.Qd with the weight calculator from
            // CreateShipWeightCalculator.
            return new NE.Qd(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress,
                shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, 
                CreateShipWeightCalculator(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
        }

        public override ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, 
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            // Every special service goes to EACSpecialServiceRate, which handles only the
            // Additional Handling waiver and asset protection itself.
            return new EACSpecialServiceRate(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }
    }
}
