/*
 * Carries the message ID, source and destination IDs, order number and shipper ID for a ship
 * request; it has no logic.
 */
namespace WeltaZo.EvsaDex
{
    public class ShipRequestData
    {
        public long MessageID { get; set; }
        public string SourceID { get; set; }
        public string DestinationID { get; set; }
        public string OrderNumber { get; set; }
        public string ShipperID { get; set; }
    }
}
