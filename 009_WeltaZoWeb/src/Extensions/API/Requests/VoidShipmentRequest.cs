/*
 * Identifies the shipment to void by site, order and shipment number, all three required.
 */
using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.API.Requests
{
    public class VoidShipmentRequest : BaseRequest
    {
        [Required]
        public string SiteName { get; set; }

        [Required]
        public string OrderNumber { get; set; }

        [Required]
        public string ShipmentNumber { get; set; }
    }
}
