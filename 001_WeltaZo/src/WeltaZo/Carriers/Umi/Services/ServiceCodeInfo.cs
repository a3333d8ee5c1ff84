namespace WeltaZo.Carriers.Umi.Services
{
    /// <summary>
    /// The UMI service map of a service code (rstServiceMapUmi): its USPS service type and
    /// packaging codes, the processing categories of the data matrix and the PLD file, the indicia
    /// imprint and the USPS service names.
    /// </summary>
    internal class ServiceCodeInfo
    {
        public string BaseServiceCode { get; set; }

        public string ServiceType { get; set; }

        public string PackageType { get; set; }

        public string ProcessingCategoryDataMatrix { get; set; }

        public string ProcessingCategoryLabel { get; set; }

        public string UspsIndicium { get; set; }

        public string UspsService { get; set; }

        public string UspsServiceDCR { get; set; }
    }
}
