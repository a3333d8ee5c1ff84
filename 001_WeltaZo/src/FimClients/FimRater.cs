/*
 * Customizes the inherited rater in two places. The OE override prices a one-pound ship weight and
 * scales both returned rates by the real weight. GetRate falls back to a carrier-service lookup
 * when no package rate is found. The constructor only forwards its arguments to the base.
 */
using System;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using VariableRate = Fz.CarrierServiceInfo;
using ShipWeightCalculator = WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator;
using FedExRater = NE.Qd;

namespace FimClients
{
    internal class FimRater : FedExRater
    {
        public FimRater(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, ShipWeightCalculator shipWeightCalculator, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, shipWeightCalculator, declaredValue, isResidential, isSaturdayDelivery)
        {
        }

        protected override PackageRate OE()
        {
            // Set the ShipWeight to one pound, to see the full variable rate. Then apply the custom ShipWeight.
            decimal shipWeightTemp = OC.ShipWeight;
            OC.ShipWeight = 1;
            PackageRate packageRate = base.OE();

            // Example: a saved weight of 3.5 with a one-pound NegRate of 2.00 gives 7.00, and a
            // PubRate of 2.50 gives 8.75. ShipWeight is then restored, so later reads see the real
            // weight.
            packageRate.NegRate = packageRate.NegRate * shipWeightTemp;
            packageRate.PubRate = packageRate.PubRate * shipWeightTemp;
            OC.ShipWeight = shipWeightTemp;

            return packageRate;
        }

        public override PackageRate GetRate()
        {
            try
            {
                return base.GetRate();
            }
            catch (PackageRateNotFoundRatingException)
            {
                // Only PackageRateNotFoundRatingException is caught. The replacement result is
                // built through OI, with zeros as its first two arguments, the current ShipWeight,
                // and the service name, code and level of the looked-up carrier service.
                var rater = VariableRate.GetCarrierService(MM, MN);
                return OI(0, 0, OC.ShipWeight, rater.CarrierAbbreviation, MN, rater.ServiceName, rater.ServiceCode, rater.ServiceName, MP, rater.ServiceLevel);
            }
        }
    }
}
