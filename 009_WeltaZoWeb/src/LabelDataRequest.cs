/*
 * Holds the label parameters read from an HTTP request and derives the download file name from the
 * order number.
 */
using System.Web;

namespace WeltaZo.Web
{
    public class LabelDataRequest
    {
        public string SiteName { get; set; }
        public string OrderNumber { get; set; }
        public string ShipmentNumber { get; set; }
        public string PackageNumber { get; set; }
        public string PeripheralName { get; set; }
        public string CustomPrefix { get; set; }
        public string CustomSuffix { get; set; }
        public string WorkstationName { get; set; }
        /// <summary>
        /// URL-encoded, so an OrderNumber of "A 1" gives "Shipping-Label-A+1".
        /// </summary>
        public string ContentName { get { return HttpUtility.UrlEncode("Shipping-Label-" + OrderNumber); } }
    }
}
