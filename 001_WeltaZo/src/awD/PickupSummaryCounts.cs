namespace awD
{
    /// <summary>
    /// The package counts of a pickup summary report (PickupSummaryReportRepository.Load fills them
    /// from the close's pickup summary).
    /// </summary>
    internal class PickupPackageCounts
    {
        public int TotalPackages { get; set; }
        public int OneDayDomestic { get; set; }
        public int TwoDayDomestic { get; set; }
        public int ThreeDayDomestic { get; set; }
        public int InternationalShipments { get; set; }
        public int InternationalPackages { get; set; }
        public int CodPackages { get; set; }
    }

    /// <summary>
    /// The barcode of a pickup summary report: the packages it counts, the barcode's data (the
    /// application identifier with its check digit) and the same in readable groups.
    /// </summary>
    internal class PickupSummaryBarcode
    {
        public int PackageCount { get; set; }
        public int PackagesPickedUp { get; set; }
        public string ReadableData { get; set; }
        public string Data { get; set; }
    }
}
