/*
 * Return shipment result with the same shape as ShipResponse; no added fields.
 */
namespace WeltaZo.Web.Extensions.API.Responses
{
    public class ReturnShipmentResponse : ShipResponse
    {
    }
}
