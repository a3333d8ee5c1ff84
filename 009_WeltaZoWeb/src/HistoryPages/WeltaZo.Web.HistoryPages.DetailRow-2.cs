/*
 * Holds settable values for one row: a tracking number, package number, carrier and service
 * strings, a status, and ship and close timestamps, with no behavior.
 */
namespace WeltaZo.Web.HistoryPages
{
    using System;

    public class DetailRow
    {
        public string TrackingNumber { get; set; }
        public int PackageNumber { get; set; }
        public string CarrierAbbreviation { get; set; }
        public string ActualService { get; set; }
        public string ServiceName { get; set; }
        public string Status { get; set; }
        public DateTime ShipDateTime { get; set; }
        public DateTime CloseDateTime { get; set; }
    }
}
