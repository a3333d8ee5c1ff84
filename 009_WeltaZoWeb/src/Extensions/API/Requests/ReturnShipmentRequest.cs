using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.API.Requests
{
    public class ReturnShipmentRequest : BaseRequest
    {
        /// <summary>
        /// Site short name.
        /// Required
        /// </summary>
        [Required]
        public string SiteName { get; set; }

        /// <summary>
        /// Order number of the package.
        /// Required
        /// </summary>
        [Required]
        public string OrderNumber { get; set; }

        /// <summary>
        /// Shipment number of the package.
        /// </summary>
        public string ShipmentNumber { get; set; }

        /// <summary>
        /// Optional; identifies the workstation processing the return.
        /// </summary>
        public string WorkstationName { get; set; }

        /// <summary>
        /// Date that the carrier will be picking up the package to return.
        /// Required
        /// </summary>
        [Required]
        public string ShipDate { get; set; }

        /// <summary>
        /// A return carries exactly one package.
        /// </summary>
        [Required]
        public PackageRequest Package { get; set; }

        /// <summary>
        /// Return-specific details; required alongside both parties.
        /// </summary>
        [Required]
        public ReturnDetail ReturnDetail { get; set; }

        /// <summary>
        /// Party the returned package is sent from.
        /// Required
        /// </summary>
        [Required]
        public ShippingParty ReturnFrom { get; set; }

        /// <summary>
        /// Party the returned package is sent to.
        /// Required
        /// </summary>
        [Required]
        public ShippingParty ReturnTo { get; set; }
    }
}
