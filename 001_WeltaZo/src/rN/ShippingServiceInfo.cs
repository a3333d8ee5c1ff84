using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Management;

namespace rN
{
    /// <summary>A site service with its carrier and the special services it offers.</summary>
    internal class ShippingServiceInfo
    {
        public string SiteName { get; set; }
        public string CarrierAbbreviation { get; set; }
        public string CarrierName { get; set; }
        public bool CarrierIsActive { get; set; }
        public bool IsGenericCarrier { get; set; }
        public string SiteServiceCode { get; set; }
        public string SiteServiceDescription { get; set; }
        public string ServiceCode { get; set; }
        public string SiteServiceName { get; set; }
        public string ServiceTypeCode { get; set; }
        public bool ServiceIsInternational { get; set; }
        public CarrierServiceType ServiceType { get; set; }
        public List<SpecialServiceInfo> SpecialServices { get; set; }
    }

    /// <summary>A special service of a site service: its name, level flag and whether it is required and active.</summary>
    internal class SpecialServiceInfo
    {
        public string Name { get; set; }
        public string PackageLevel { get; set; }
        public bool Required { get; set; }
        public bool IsActive { get; set; }
    }
}
