/*
 * Rates a freight shipment as a whole. GetRate takes the per-package rates from the base class and
 * combines them through a FreightRateAggregator built with the shipment minimum rate. It then
 * applies shipment-scope special services and, last, the additional charges.
 */
using System;
using System.Collections.Generic;
using WeltaZo.Core.Rating.Rates;
using WeltaZo.Integration.DataObjects.Rating;

namespace NE
{
    internal class FreightShipmentRater : WrappedRateManager
    {
        protected readonly FreightRateAggregator ShipmentCalculator;

        public FreightShipmentRater(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber, DateTime shipDate, AddressInfo shipTo, IEnumerable<PackageInfo> items, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal freightShipmentMinimumRate)
            : base(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipDate, shipTo, items, freightCompany, freightDiscount, freightTotalWeight, freightShipmentMinimumRate)
        {
            ShipmentCalculator = new FreightRateAggregator(freightShipmentMinimumRate);
        }

        public override PackageRate GetRate()
        {
            var packageRates = base.GetPackageRates();
            var rate = ShipmentCalculator.AggregateRates(packageRates);
            // Null stands for the package because these services apply to the combined shipment
            // rate.
            ApplySpecialServices(null, ref rate, SpecialServiceScope.Shipment);
            return ApplyAdditionalCharges(rate);
        }

        /// <summary>
        /// Returns the aggregator's consolidation of the stored package list rather than the
        /// packages as given.
        /// </summary>
        protected override List<PackageInfo> GetPackagesToRate()
        {
            return ShipmentCalculator.ConsolidatePackages(packages);
        }
    }
}
