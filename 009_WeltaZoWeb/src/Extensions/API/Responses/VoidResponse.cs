/*
 * Void result echoing the site, order and shipment number that identify what was voided.
 */
using WeltaZo.Web.Extensions.API.Requests;

namespace WeltaZo.Web.Extensions.API.Responses
{
    public class VoidResponse : BaseResponse
    {
        public string SiteName { get; set; }

        public string OrderNumber { get; set; }

        public string ShipmentNumber { get; set; }
    }
}
