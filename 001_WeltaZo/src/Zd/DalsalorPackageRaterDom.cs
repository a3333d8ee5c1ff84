/*
 * Rates one domestic DALSALOR package by calling the inherited GetRate, with checks before and
 * after it. When Qi holds and an app setting does not switch the check off, a service with
 * indicator "D" is rejected before any rate is fetched if DalsalorRoutes.AllowsSaturdayCommitment
 * refuses it. If no rate is found, service type codes "72" and "17" get a zero rate while other
 * services still fail. Every rate built through OI has zone numbers above 1000 reduced modulo
 * 1000.
 */
using System;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using Fz;
using LN;
using NE;

namespace Zd
{
    /// <summary>
    /// Domestic DALSALOR rater that adds a Saturday delivery check, a zero-rate fallback for two
    /// services and zone normalisation on top of the base rater.
    /// </summary>
    internal class DalsalorPackageRaterDom : Qd
    {
        public DalsalorPackageRaterDom(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator, decimal declaredValue,
             bool isResidential, bool isSaturdayDelivery)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, shipWeightCalculator, declaredValue, isResidential, isSaturdayDelivery)
        {
        }

        public override PackageRate GetRate()
        {
            // The check runs before base.GetRate, and its exception is thrown outside the try
            // below, so it is never turned into a zero rate.
            if (Qi && !IsSaturdayDeliveryValidationDisabled)
            {
                Fz.CarrierServiceInfo service = Fz.CarrierServiceInfo.GetCarrierService(MM, MN);
                if (service.ServiceIndicator == "D" && !WeltaZo.Carriers.Dalsalor.Routing.DalsalorRoutes.AllowsSaturdayCommitment(service.ServiceTypeCode, KX, Jz))
                {
                    throw App.Shipping.Support.ShipmentHelpers.CreateException(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination);
                }
            }
            try
            {
                return base.GetRate();
            }
            catch (PackageRateNotFoundRatingException)
            {
                // The service is looked up again here because the earlier lookup is scoped to the
                // if block and only runs when the Saturday check applies.
                Fz.CarrierServiceInfo service = Fz.CarrierServiceInfo.GetCarrierService(MM, MN);
                if (service.ServiceTypeCode == "72" || service.ServiceTypeCode == "17")
                {
                    // OI is virtual, so this zero rate also goes through the override below and
                    // gets the same zone reduction as a normal rate.
                    return OI(Decimal.Zero, Decimal.Zero, OC.ShipWeight, service.CarrierAbbreviation, MN, service.ServiceName, service.ServiceCode, service.ServiceName, MP, service.ServiceLevel);
                }
                // Any other service rethrows the original exception with its stack trace kept.
                throw;
            }
            
        }

        protected override PackageRate OI(decimal pubRate, decimal negRate, decimal shipWeight, string carrierAbbreviation, string siteServiceCode, string siteServiceDescription, string carrierServiceCode, string carrierServiceDescription, string accountNumber, int serviceLevel)
        {
            PackageRate packageRate = base.OI(pubRate, negRate, shipWeight, carrierAbbreviation, siteServiceCode, siteServiceDescription, carrierServiceCode, carrierServiceDescription, accountNumber, serviceLevel);
            // Zone 1005 becomes 5 and zone 2003 becomes 3; zone 1000 itself is left as is because
            // the test is strictly greater than 1000.
            if (packageRate.Zone.ZoneNumber > 1000)
                packageRate.Zone.ZoneNumber = packageRate.Zone.ZoneNumber % 1000;
            return packageRate;
        }

        private static bool IsSaturdayDeliveryValidationDisabled
        {
            get
            {
                // Read from app settings on every access, with no caching. A missing, empty or
                // unparsable value such as "yes" gives false, so validation stays on;
                // bool.TryParse accepts "true" and "false" in any letter case.
                string str = System.Configuration.ConfigurationManager.AppSettings["DisableDalsalorDomSatComRatingValidation"];
                bool result;
                if (!string.IsNullOrEmpty(str) && bool.TryParse(str, out result))
                    return result;
                return false;
            }
        }
    }
}
