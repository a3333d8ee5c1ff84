using System.ComponentModel.DataAnnotations;

namespace WeltaZo.Web.Extensions.API.Requests
{
    public class LabelRequest : BaseRequest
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
        /// Required
        /// </summary>
        [Required]
        public string ShipmentNumber { get; set; }

        /// <summary>
        /// Package number of the package.
        /// Required
        /// </summary>
        [Required]
        public int PackageNumber { get; set; }
        /// <summary>
        /// When false the label is returned in its stored type; otherwise a PDF is requested.
        /// </summary>
        public bool LabelAsPdf { get; set; }
    }
}
