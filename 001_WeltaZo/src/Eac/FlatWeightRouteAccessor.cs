/*
 * Weight calculator that ignores dimensions and zone. The billable weight is the actual weight
 * rounded down to a whole number, with 1 as the minimum. Example: 0.4 bills as 1, and 12.9 bills
 * as 12.
 */
using System;
using WeltaZo.Carriers.Rating.Weights;
using WeltaZo.Integration.DataObjects.Rating;

namespace Eac
{
    internal class FlatWeightRouteAccessor : IShipWeightCalculator
    {
        public PackageWeight CalculateShipWeight(DateTime shipDate, decimal actualWeight, int length, int width, int height, int zone, bool? packageIsUnboxed)
        {
            // Weights under 1 take this branch because flooring them would give 0.
            if (actualWeight < 1m)
            {
                return new PackageWeight
                {
                    ShipWeight = 1m,
                    ActualWeight = actualWeight,
                    DimLength = 0,
                    DimWeight = 0m,
                    DimHeight = 0,
                    DimWeightFactor = 1,
                    DimWidth = 1
                };
            }

            return new PackageWeight
            {
                ShipWeight = decimal.Floor(actualWeight),
                ActualWeight = actualWeight,
                DimLength = 0,
                DimWeight = 0m,
                DimHeight = 0,
                DimWeightFactor = 1,
                DimWidth = 1
            };
        }
    }
}
