/*
 * Holds nullable base, fuel and shipping charges, an optional delivery date, fees keyed by name
 * and a transit-day count for one LSO charge result.
 */
using System;
using System.Collections.Generic;

namespace WeltaZo.Carriers.Lso
{
    internal class LsoChargeSummary
    {
        public decimal? BaseCharge { get; set; }

        public decimal? FuelCharge { get; set; }

        public DateTime? DeliveryDate { get; set; }

        public decimal? ShippingCharge { get; set; }

        public Dictionary<string, decimal> AccessorialFees { get; set; }

        public int TransitDays { get; set; }
    }
}
