/*
 * Rates a GSO package by zone, using the base rater's zone-based rate when a positive zone is
 * known and otherwise asking the GSO rate-and-transit provider for a live quote.
 * GetPackageRateByZone tries the base path first. Any exception from it, or a zone of zero or
 * less, falls back to RateProvider. RateProvider loads the GSO account and quotes by ship-from and
 * ship-to zip. It then writes the returned zone back into the shared zone field and builds the
 * rate from the quoted amount and units.
 */
using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;

namespace RuntimeMapper.Resources.CarrierSourceCode.GSO
{
    class CustomGSORater : GSORater
    {
        public CustomGSORater(string siteName, string carrierAbbreviation, string serviceCode, AddressInfo shipFrom, AddressInfo shipTo, PackageInfo package, DateTime shipDate, IShipWeightCalculator shipWeightCalculator) :
            base(siteName, carrierAbbreviation, serviceCode, shipFrom, shipTo, package, shipDate, shipWeightCalculator) { }

        protected override WeltaZo.Integration.DataObjects.Rating.PackageRate GetPackageRateByZone()
        {            
            try
            {
                // Exceptions from the base lookup are caught and dropped, so the live quote below
                // is used in their place.
                if(zone.ZoneNumber > 0)
                {
                    return base.GetPackageRateByZone();
                }
            } catch {}
            return this.RateProvider();
        }

        protected WeltaZo.Integration.DataObjects.Rating.PackageRate RateProvider()
        {
            Account account = GSOAccountSettings.GetGSOAccountSettings();
            if (account == null)
            {
                throw new WeltaZo.Integration.Exceptions.RatingException(WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required, "GSO Account"), WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Parameters.Required));
            }

            // A package without a declared value is quoted with zero.
            decimal declaredValue = package.DeclaredValue.HasValue ? package.DeclaredValue.Value : 0.00m;

            var gSORateAndTransit = CustomGSORatesAndTransitProvider.GetGSORatesAndTransitProvider(account).PackageRate(service.ServiceCarrierCode, fromAddress.Zip, toAddress.Zip, package.ActualWeight, package.DimLength, package.DimWidth, package.DimHeight, shipDate, declaredValue);
            zone.ZoneNumber = gSORateAndTransit.Zone;

            return this.BuildPackageRate(gSORateAndTransit.TransportationAmount, gSORateAndTransit.TransportationAmount, gSORateAndTransit.Units, service.Code, service.Description, service.CarrierCode, service.CarrierName);
        }
    }
}
