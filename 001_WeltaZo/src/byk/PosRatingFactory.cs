using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using WeltaZo.Core;
using WeltaZo.Core.Rating;
using WeltaZo.Core.Rating.Rates;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Core.Rating.SpecialServices;
using WeltaZo.Core.Rating.ZoneCharts;
#endif
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace byk
{
    /// <summary>
    /// Rating factory that picks the POS calculator class for an account or service.
    /// </summary>
    internal class PosRatingFactory : Fz.DefaultRatingModule
    {
        public override WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator CreateShipWeightCalculator(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new Carriers.DalsalorWeightCalculator(siteName, siteServiceCode, siteAccountNumber);
        }

        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            if (PosHelper.UsesApi2Configuration(serviceInfo.AccountIdentifier))
            {
                return new bJQ.PostalServiceConnectSpecialService(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
            }
            return new PosSpecialServiceRateCalculator(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }

        /// <summary>
        /// The freight arguments are accepted but not passed to either calculator.
        /// </summary>
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            NE.PS serviceResolver = new NE.PS(siteName, siteServiceCode);
            // The origin country comes from the site service configuration, not from a caller
            // argument.
            string originCountry = serviceResolver.Qc(countryIsoType);
            // Accounts matching this check get their own calculator; all others use
            // PosRateCalculator with its zone reduction.
            if (PosHelper.UsesApi2Configuration(siteName, carrierAbbreviation, siteAccountName, siteAccountNumber))
            {
                // Residential and Saturday delivery are always passed as false here, whatever the
                // caller supplied.
                return new bJR.bKh(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, new Carriers.DalsalorWeightCalculator(siteName, siteServiceCode, siteAccountNumber), declaredValue, false, false);
            }
            else
            {
                // Residential and Saturday delivery are always passed as false here as well.
                return new PosRateCalculator(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, new Carriers.DalsalorWeightCalculator(siteName, siteServiceCode, siteAccountNumber), declaredValue, false, false);
            }
        }

        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceCalculator CreateSpecialServiceCalculator(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList, PackageSurchargeScope scope)
        {
            return new PosPackageSurchargeCalculator(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope);
        }

    }
}
