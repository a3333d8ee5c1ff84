namespace aGK
{
    using WeltaZo.Integration.DataObjects.Shipping;

    /// <summary>
    /// Provides data from a response of creating a package to be included
    /// in a shipment via DALSALOR.
    /// </summary>
    internal class DalsalorShipPackageResult
    {
        /// <summary>
        /// Holds the results for one package; all fields are null until DalsalorShipResult fills them.
        /// </summary>
        private string packageTrackingNum;
        /// <summary>
        /// The label image as the carrier returns it; it stays null when the response has no image.
        /// </summary>
        private string imageData;
        private string sensorId;
        private PackageIdentifier identifier;

        /// <summary>
        /// Instantiate a new instance of a DALSALORShipPackageResult.
        /// </summary>
        public DalsalorShipPackageResult()
        {
        }

        public string PackageTrackingNum
        {
            get { return this.packageTrackingNum; }
            set { this.packageTrackingNum = value; }
        }

        public string ImageData
        {
            get { return this.imageData; }
            set { this.imageData = value; }
        }

        public string SensorId
        {
            get { return this.sensorId; }
            set { this.sensorId = value; }
        }

        /// <summary>
        /// The identifier from the request at the same index as this package result.
        /// </summary>
        public PackageIdentifier Identifier
        {
            get { return this.identifier; }
            set { this.identifier = value; }
        }
    }
}
