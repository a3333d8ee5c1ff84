/*
 * Extends PackageRate with the per-hundred PUB and NEG rates, the minimum shipment and package
 * figures, and the weight factor that the calculator divided the ship weight by.
 */
using WeltaZo.Integration.DataObjects.Rating;
using System;

namespace WeltaZo.Core.Rating.Rates
{
    [Serializable()]
    internal class CwtPackageRate : PackageRate
    {
        #region PerHundredRates

        public decimal PerHundredPubRate { get; set; }

        public decimal PerHundredNegRate { get; set; }
        #endregion
        #region Cwt Specific properties
        public decimal CwtMinShipmentWeight { get; set; }

        public decimal CwtMinPackageWeight { get; set; }

        public decimal CwtMinShipmentRate { get; set; }

        public decimal CwtMinPackageRate { get; set; }

        public decimal CWTWeightFactor { get; set; }

        #endregion
    }
}
