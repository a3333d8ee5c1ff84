namespace WeltaZo.Web.Extensions.API.Responses
{
    /// <summary>
    /// Adds the package-level identifiers to the shipment void fields.
    /// </summary>
    public class VoidPackageResponse : VoidResponse
    {
        /// <summary>
        /// Tracking number provided in request.
        /// </summary>
        public string TrackingNumber { get; set; }

        /// <summary>
        /// Package number of the voided package.
        /// </summary>
        public string PackageNumber { get; set; }
    }
}
