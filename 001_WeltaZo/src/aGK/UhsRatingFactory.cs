/*
 * Supplies the UHS rating objects to the default rating module. The freight package calculator is
 * a UhsPackageRateInformation built from the caller's shipment details. It carries an
 * LN.WeightCalculator made from the site, service code and account number. The special-service
 * calculator is a UhsTransitRatedPackage built from the arguments it receives.
 */
namespace aGK
{
    using System.Collections.Generic;
    using WeltaZo.Integration.Exceptions;
    using rN;

    internal class UhsRatingFactory : Fz.DefaultRatingModule
    {
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(
            string siteName,
            string carrierAbbreviation,
            string siteServiceCode,
            string siteAccountName,
            string siteAccountNumber,
            string shipToStreetAddress,
            string shipToCity,
            string shipToState,
            string shipToZip,
            string shipToCountry,
            WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType,
            decimal actualWeight,
            int length,
            int width,
            int height,
            System.DateTime shipDate,
            string freightClass,
            string freightCompany,
            decimal freightDiscount,
            decimal freightTotalWeight,
            decimal declaredValue,
            bool isResidential,
            bool isSaturdayDelivery)
        {
            // LN.WeightCalculator is built from site, service code and account number and passed in as
            // dalsalorService.
            LN.WeightCalculator serviceCode = new LN.WeightCalculator(siteName, siteServiceCode, siteAccountNumber);
            // The returned UhsPackageRateInformation is the package calculator. shipToCountry
            // fills both shipToCountryISOCode and shipToCountry, and DalsalorRateRequest turns
            // ShipToCountryIsoCode into an alpha-2 code, so callers must pass a value that
            // WeltaZo.Core.Countries.Country accepts. The freight class, company, discount and
            // total weight are not passed on.
            return new UhsPackageRateInformation(
                siteName: siteName, 
                siteServiceCode: siteServiceCode, 
                carrierAbbreviation: carrierAbbreviation, 
                siteAccountName: siteAccountName, 
                siteAccountNumber: siteAccountNumber, 
                shipToStreetAddress: shipToStreetAddress, 
                shipToCity: shipToCity, 
                shipToState: shipToState, 
                shipToZip: shipToZip, 
                shipToCountryISOCode: shipToCountry, 
                shipToCountry: shipToCountry, 
                countryIsoType: countryIsoType, 
                actualWeightWParam: actualWeight, 
                actualLengthParam: length, 
                actualWidthParam: width, 
                actualHeightParam: height, 
                shipDate: shipDate, 
                dalsalorService: serviceCode, 
                packageDeclaredValue: declaredValue, 
                isResidentialAddress: isResidential, 
                isSaturdayDelivery: isSaturdayDelivery); 
        }

        /// <summary>
        /// Passes the service, special services and rate straight to UhsTransitRatedPackage.
        /// </summary>
        public override WeltaZo.Carriers.Rating.Calculators.ISpecialServiceRateCalculator CreateSpecialServiceRateCalculator(WeltaZo.Integration.DataObjects.Rating.ServiceInfo serviceInfo, WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo specialServiceInfo, WeltaZo.Integration.DataObjects.Rating.PackageRate rate, List<WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo> specialServiceInfoList)
        {
            return new UhsTransitRatedPackage(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }
    }
}
