/*
 * Carries the charges, zone, billed units and optional expected delivery date that a GSO shipment
 * creation returns to its caller.
 */
using System;

namespace RuntimeMapper.Resources.CarrierSourceCode.GSO
{
    class CarrierResponse
    {
        public int Zone { get; set; }

        public decimal TransportationAmount { get; set; }

        public decimal FuelSurchargeAmount { get; set; }

        public decimal CodFee { get; set; }

        public decimal Units { get; set; }

        public DateTime? ExpectedDeliveryDate { get; set; }
    }
}
