using System;
using System.Collections.Generic;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Generic.Rating;
using WeltaZo.Generic.Rating.DataAccess;
using WeltaZo.Generic.Shipping;
using WeltaZo.Integration.DataObjects.Rating;

namespace Eac
{
    using Eac;

    internal class SiteServicesFactory : WeltaZo.Generic.Rating.SiteServicesFactory
    {
        public override Rate CreateRate(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, 
            AddressInfo shipTo, List<SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope)
        {
            return new EacPackageRate(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope);
        }

        public override RateAccessor CreateRateAccessor(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, DateTime shipDate)
        {
            return new EacRateAccessor(siteName, siteServiceCode, carrierAbbreviation, siteAccountName,
                siteAccountNumber, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate);
        }

        public override RouteAccessor CreateRouteAccessor(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new EacRouteAccessor(siteName, siteServiceCode, siteAccountNumber);
        }

        public override CalculateRateAccessor CreateCalculateRateAccessor(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            ServiceAccess serviceAccess = new ServiceAccess(siteName, carrierAbbreviation, siteServiceCode);

            // The EACS service code rates with flat actual weight instead of the normal route
            // accessor.
            if (serviceAccess.SiteServiceCode.Equals("EACS", StringComparison.InvariantCultureIgnoreCase))
            {
                return new EACSShipmentAccessor(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress,
                    shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, 
                    CreateRouteAccessor(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
            }

            return new ShipmentAccessor(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress,
                shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, 
                CreateRouteAccessor(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
        }

        public override SpecialServiceRate CreateSpecialServiceRate(ServiceInfo serviceInfo, SpecialServiceInfo specialServiceInfo, 
            PackageRate rate, List<SpecialServiceInfo> specialServiceInfoList)
        {
            return new EACSpecialServiceRate(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }
    }
}
