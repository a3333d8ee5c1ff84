using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using Fz;
using LN;
using NE;
using System;
using System.Collections.Generic;

namespace bqc
{
    internal class UmiRatingFactory : Ht
    {
        public override Mu Hk(string siteName, string siteServiceCode, string siteAccountNumber)
        {
            return new brw(siteName, siteServiceCode, siteAccountNumber);
        }
        /// <summary>
        /// When JH is set, the rate object is brN, with shipToCountry passed twice. Otherwise it is
        /// So, with "UNITED STATES" in that position and no freight, declared value, residential or
        /// Saturday values passed.
        /// </summary>
        public override PJ Hl(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            var spi = new bqo(siteName, siteServiceCode);
            if (spi.JH)
                return new brN(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, Hk(siteName, siteServiceCode, siteAccountNumber), declaredValue, isResidential, isSaturdayDelivery);
            else
                return new So(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, "UNITED STATES", countryIsoType, actualWeight, length, width, height, shipDate, null);
        }

        public override Qk Hp(ServiceInfo serviceInfo, PackageInfo packageInfo, AddressInfo shipFrom, AddressInfo shipTo, List<Se> specialServiceInfoList, WeltaZo.Core.Rating.Rates.PackageSurchargeScope scope)
        {
            return new bqb(serviceInfo, packageInfo, shipFrom, shipTo, specialServiceInfoList, scope);
        }
    }
}
