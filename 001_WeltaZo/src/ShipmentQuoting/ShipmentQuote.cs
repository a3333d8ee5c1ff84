/*
 * Carries the result of a shipment quote or label request: base rate, discount, tax and total as
 * separately stored amounts, service naming, tracking and reference codes, label images as raw
 * bytes, and a named charge breakdown. None of the amounts is computed from the others here.
 */
using System;
using System.Collections.Generic;

namespace ShipmentQuoting
{
    class ShipmentQuote
    {
        private decimal baseRate;
        private decimal discountAmount;
        private string serviceName;
        private string description;
        private string trackingNumber;
        private string referenceCode;
        private IEnumerable<byte[]> labelImages;
        private Dictionary<string, decimal> chargeBreakdown;
        private decimal taxAmount;
        private decimal grandTotal;

        public ShipmentQuote()
        {
            // Charge names compare case-insensitively under the invariant culture, so Fuel and
            // FUEL reach one entry. Assigning a new dictionary through the setter replaces this
            // comparer.
            ChargeBreakdown = new Dictionary<string, decimal>(StringComparer.InvariantCultureIgnoreCase);
        }

        public decimal BaseRate { get => baseRate; set => baseRate = value; }
        public decimal DiscountAmount { get => discountAmount; set => discountAmount = value; }
        public string ServiceName { get => serviceName; set => serviceName = value; }
        public string Description { get => description; set => description = value; }
        public string TrackingNumber { get => trackingNumber; set => trackingNumber = value; }
        public string ReferenceCode { get => referenceCode; set => referenceCode = value; }
        public IEnumerable<byte[]> LabelImages { get => labelImages; set => labelImages = value; }
        public Dictionary<string, decimal> ChargeBreakdown { get => chargeBreakdown; set => chargeBreakdown = value; }
        public decimal TaxAmount { get => taxAmount; set => taxAmount = value; }
        public decimal GrandTotal { get => grandTotal; set => grandTotal = value; }
    }
}
