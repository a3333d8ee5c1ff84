/*
 * Holds the tracking number, package count and ship date, all as strings, for a close's
 * over-label.
 */
namespace bfo
{
    internal class CloseLabelData
    {
        public string TrackingNumber { get; set; }

        public string PackageCount { get; set; }

        public string ShipDate { get; set; }
    }
}
