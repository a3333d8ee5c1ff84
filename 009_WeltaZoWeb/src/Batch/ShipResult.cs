/*
 * Wraps a shipment result and its CarrierLabel with an integer response code and a message.
 */
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Web.Batch
{
    public class ShipResult
    {
        public int ResponseCode { get; set; }
        public string ResponseMessage { get; set; }
        public CarrierLabel Label { get; set; }
        public ShipmentShipResult Result { get; set; }
    }
}
