namespace aGK
{
    using System.Collections.Generic;
    using WeltaZo.Integration.Exceptions;
    using rN;

    internal class UhsRatingFactory : Fz.Ht
    {
        /// <summary>
        /// Freight class, company, discount and total weight are accepted but not passed on, so UHS
        /// rating ignores them.
        /// </summary>
        public override NE.PJ Hl(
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
            // LN.Mw is built from site, service code and account number and passed in as
            // dalsalorService.
            LN.Mw serviceCode = new LN.Mw(siteName, siteServiceCode, siteAccountNumber);
            return new aHa(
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
        /// Passes the service, special services and rate straight to aKH.
        /// </summary>
        public override NE.Rz Hn(WeltaZo.Integration.DataObjects.Rating.ServiceInfo serviceInfo, NE.Se specialServiceInfo, WeltaZo.Integration.DataObjects.Rating.PackageRate rate, List<NE.Se> specialServiceInfoList)
        {
            return new aKH(serviceInfo, specialServiceInfo, rate, specialServiceInfoList);
        }
    }
}
