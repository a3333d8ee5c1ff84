/*
 * Rates a package on actual weight alone: weights of one pound or more round up to the next half
 * pound, lighter weights keep four decimal places, and dimensional weight is recorded as zero.
 * CalculateShipWeight fills the weight record, gets the ship weight from the overridden
 * GetShipWeight, then passes the weights and dimensions to ValidateDimensions.
 */
namespace aLe
{
    internal class HalfPoundWeightRater : LN.WeightCalculator
    {
        public HalfPoundWeightRater(string siteName, string siteServiceCode, string siteAccountNumber)
            : base(siteName, siteServiceCode, siteAccountNumber)
        {
        }

        public HalfPoundWeightRater(Fz.CarrierServiceInfo info)
            : base(info)
        {
        }

        public override WeltaZo.Integration.DataObjects.Rating.PackageWeight CalculateShipWeight(System.DateTime shipDate, decimal actualWeight, int length, int width, int height, int zone, System.Nullable<bool> packageIsUnboxed)
        {
            WeltaZo.Integration.DataObjects.Rating.PackageWeight result = new WeltaZo.Integration.DataObjects.Rating.PackageWeight();
            result.ActualWeight = actualWeight;
            result.DimLength = length;
            result.DimWidth = width;
            result.DimHeight = height;
            result.DimWeightFactor = serviceConfig.DimWeightFactor;
            // Dimensions and factor are recorded, but dimensional weight stays zero, so size never
            // changes the ship weight here.
            result.DimWeight = decimal.Zero;
            result.ShipWeight = GetShipWeight(shipDate, serviceInfo.ServiceCode, actualWeight);
            ValidateDimensions(result.ActualWeight, length, width, height);
            return result;
        }

        protected override decimal GetShipWeight(System.DateTime shipDate, string serviceCode, decimal actualWeight)
        {
            if (actualWeight < decimal.One)
            {
                return System.Math.Round(actualWeight, 4);
            }
            // Doubling, taking the ceiling and halving gives half-pound steps: 2.1 becomes 4.2,
            // then 5, then 2.5; an exact 2.0 stays 2.0.
            return System.Math.Ceiling(actualWeight * new decimal(2)) / new decimal(2);
        }
    }
}
