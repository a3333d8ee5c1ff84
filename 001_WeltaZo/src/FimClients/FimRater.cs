using System;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.Exceptions;
using VariableRate = RateTables.VariableRate;
using ShipWeightCalculator = ShipWeights.ShipWeightCalculator;
using FedExRater = FedExRating.FedExRater;

namespace FimClients
{
    /// <summary>
    /// Rates by multiplying a one-pound rate by the package's ship weight.
    /// </summary>
    internal class FimRater : FedExRater
    {
        public FimRater(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, ShipWeightCalculator shipWeightCalculator, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry, countryIsoType, actualWeight, length, width, height, shipDate, shipWeightCalculator, declaredValue, isResidential, isSaturdayDelivery)
        {
        }

        /// <summary>
        /// Rating at one pound gives the per-pound rate. For example, a one-pound rate of 2.50 and
        /// a ship weight of 4 give 10.00.
        /// </summary>
        protected override PackageRate CreateRate()
        {
            // Set the ShipWeight to one pound, to see the full variable rate. Then apply the custom ShipWeight.
            decimal shipWeightTemp = Package.ShipWeight;
            // ShipWeight is put back after the base call, but not if the base call throws, so an
            // exception leaves the package at one pound.
            Package.ShipWeight = 1;
            PackageRate packageRate = base.CreateRate();

            packageRate.NegRate = packageRate.NegRate * shipWeightTemp;
            packageRate.PubRate = packageRate.PubRate * shipWeightTemp;
            Package.ShipWeight = shipWeightTemp;

            return packageRate;
        }

        /// <summary>
        /// When no rate entry is found, falls back to a zero-based rate built from the variable
        /// rate table for this carrier and service.
        /// </summary>
        public override PackageRate Calculate()
        {
            try
            {
                return base.Calculate();
            }
            catch (PackageRateNotFoundRatingException)
            {
                // If Find returns no match, the next line fails with a NullReferenceException
                // instead of the original rating error.
                var rater = VariableRate.Find(ShipCarrierAbbreviation, ServiceCode);
                return CreateRate(0, 0, Package.ShipWeight, rater.VariableRatingCounter, ServiceCode, rater.zero, rater.RatingCounter, rater.zero, MinVariableCharge, rater.grandTotal);
            }
        }
    }
}
