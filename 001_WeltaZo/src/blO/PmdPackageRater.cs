/*
 * Rates a PMD package with a hundredweight calculator, and falls back to a zero-priced rate when
 * none is found. OH builds a CwtPackageRateCalculator from the rater's stored shipment fields. If
 * the result is not a CwtPackageRate, OH throws PackageRateNotFoundRatingException; otherwise it
 * copies the per-hundred amounts into the plain rate fields. GetRate wraps the base rating call
 * and, on that exception, returns a rate built from the carrier service configuration.
 */
using System;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using Fz;
using LN;
using NE;

namespace blO
{
    /// <summary>
    /// This class is used for rating PMD shipments depending on the actual weight.
    /// </summary>
    internal class PmdPackageRater : NE.Qd
    {
        protected readonly PmdZoneProvider zoneProvider;

        public PmdPackageRater(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName,
            string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState,
            string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height,
            DateTime shipDate, WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator shipWeightCalculator, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress,
                shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, shipWeightCalculator,
                declaredValue,
                isResidential, isSaturdayDelivery)
        {
            // Built from the same site, account, destination and ship date arguments as the base,
            // without the street address.
            this.zoneProvider = new PmdZoneProvider(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber,
                shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, shipDate);
        }

        public override PackageRate GetRate()
        {
            try
            {
                // Only PackageRateNotFoundRatingException is caught; any other exception from the
                // base rating call reaches the caller.
                return base.GetRate();
            }
            catch (PackageRateNotFoundRatingException)
            {
                Fz.CarrierServiceInfo rateConfiguration = Fz.CarrierServiceInfo.GetCarrierService(this.MM, this.MN);

                // Both prices are zero, so a package with no rate entry still gets a rate instead
                // of an error; its identifying fields come from the looked-up configuration.
                return OI(decimal.Zero, decimal.Zero,
                    this.OC.ShipWeight,
                    rateConfiguration.CarrierAbbreviation, this.MN, rateConfiguration.ServiceName, rateConfiguration.ServiceCode,
                    rateConfiguration.ServiceName, this.MP, rateConfiguration.ServiceLevel);
            }
        }

        protected override PackageRate OH(LN.ServiceConfiguration config)
        {
            // The as cast turns any result that is not a CwtPackageRate, including null, into null
            // for the check below.
            var rate =
                new CwtRating.CwtPackageRateCalculator(
                    this.MM, this.MN, this.xH, this.MO, this.MP, this.Qf, this.Jz, this.JA, this.KX, this.KW, this.MR,
                    RatingLookups.CountryLookup.CodeToIsoType(this.MS), this.OC.ActualWeight, this.OC.DimLength, this.OC.DimWidth, this.OC.DimHeight,
                    this.MQ, this.Pc).GetRate() as CwtPackageRate;

            if (rate == null)
            {
                throw new PackageRateNotFoundRatingException();
            }

            // PubRate and NegRate are overwritten with the per-hundred amounts, so callers reading
            // them get the hundredweight charge.
            rate.PubRate = rate.PerHundredPubRate;
            rate.NegRate = rate.PerHundredNegRate;

            return rate;
        }
    }
}
