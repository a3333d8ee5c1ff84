/*
 * Adjusts a generic weight calculator's results for one regional carrier. It overrides the base
 * hooks for ship weight and dimensional weight. Services of type "LTR" are billed at the
 * configured maximum weight and skip the post-checks. Other services have their weights rounded by
 * EvaluateCalWeightClass, then get a configurable maximum-weight check and a minimum-weight rule
 * based on dimensions.
 */
using System;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using App.ServiceCaching;
using RatingLookups;
using Ins = WeltaZo.Integration.Resources.MessageKeys.Exceptions.Rating;
namespace App.Shipping
{
    class PackageWeightRating : LN.WeightCalculator
    {
        public PackageWeightRating(string siteName, string siteServiceCode, string siteAccountNumber)
            : base(siteName, siteServiceCode, siteAccountNumber) { }
        public PackageWeightRating(Fz.CarrierServiceInfo info) : base(info) { }

        public override WeltaZo.Integration.DataObjects.Rating.PackageWeight CalculateShipWeight(DateTime shipDate, decimal actualWeight, int length, int width, int height, int zone, bool? packageIsUnboxed)
        {
            // Starts from the base result, then only adjusts or rejects it for non-"LTR" services.
            var w = base.CalculateShipWeight(shipDate, actualWeight, length, width, height, zone, packageIsUnboxed);

            if (serviceConfig.ServiceType != "LTR")
            {
                // The maximum check runs only when the regional property is switched on. It reads
                // that setting again on every call.
                if (EvalShipWeightForMaxPackageWeight && w.ShipWeight > serviceConfig.MaxWeight)
                    throw App.Shipping.Support.ShipmentHelpers.CreateException(Ins.PackageWeightExceedsMaximum, serviceConfig.MaxWeight);

                // When afj accepts these dimensions and the rounded-up ship weight is below dFa,
                // the weight is raised to dFa.
                if (drE.dsW.dyl.afj(length, width, height) &&
                    Math.Ceiling(w.ShipWeight) < drE.dsW.dyl.dFa)
                {
                    w.ShipWeight = drE.dsW.dyl.dFa;
                    return w;
                }
            }
            return w;
        }

        protected override decimal CalculateDimWeight(int volume, decimal dimWeightFactor)
        {
            // A zero factor would make the decimal division throw, so dimensional weight is
            // reported as 0 instead.
            if (dimWeightFactor == 0) return 0;

            // For example, volume 1000 with factor 166 gives 6.024; its ceiling 7 is 0.976 away,
            // more than 0.89, so the result is 6.
            return EvaluateCalWeightClass(volume / dimWeightFactor);
        }

        protected override decimal GetShipWeight(DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            if (serviceConfig.ServiceType == "LTR")
            {
                // Weights above the maximum are rejected with the same message key that
                // CalculateShipWeight uses for other services.
                if (actualWeight > serviceConfig.MaxWeight)
                    throw new RatingException(MessageManager
                                                .GetMessage(Ins.PackageWeightExceedsMaximum, serviceConfig.MaxWeight),
                                              MessageManager
                                                .GetMessageNumber(Ins.PackageWeightExceedsMaximum));
                // For "LTR" services, any accepted weight is billed as the maximum weight.
                return serviceConfig.MaxWeight;
            }
            else if (serviceConfig.ServiceCode.Equals("CALG", StringComparison.InvariantCultureIgnoreCase) && actualWeight <= 1M)
            {
                // Every weight at or below 1 for this service code, including zero, is billed as
                // 1.
                return 1M;
            }
            else
                return EvaluateCalWeightClass(actualWeight);
        }

        /// <summary>
        /// If weight looks like it is a little over a whole number then use the whole number.
        /// </summary>
        /// <remarks>
        /// Many shipping packages don't seem to weigh in significantly over an
        /// integer value.
        /// </remarks>
        /// <param name="w"></param>
        /// <returns></returns>
        private static decimal EvaluateCalWeightClass(decimal w)
        {
            // 0.89 is an arbitrary rounding rule that says anything 
            // within .89 of the next whole number is close enough.
            if ((Math.Ceiling(w) - w) <= 0.89M) return Math.Ceiling(w);
            // For example, 2.05 is 0.95 below 3, so it drops to 2, while 2.2 rounds up to 3. Whole
            // numbers come back unchanged.
            return Math.Floor(w);
        }

        private static bool EvalShipWeightForMaxPackageWeight
        {
            get
            {
                // Each read builds a new property lookup for the "CAL" carrier.
                var svc = new CarrierData.RegionalCarrierProperties("CAL");

                // The comparison ignores case, so "true" also matches. Any other value gives
                // false.
                if (string.Compare(svc.GetProperty("EvalShipWeightForMaxPackageWeight"), bool.TrueString, true) == 0)   // default = false
                    return true;
                else
                    return false;
            }
        }
    }
}
