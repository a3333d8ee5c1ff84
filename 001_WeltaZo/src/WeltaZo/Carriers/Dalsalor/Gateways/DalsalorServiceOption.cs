/*
 * Wraps one DALSALOR site service row. The carrier, site and service codes are stored in a private
 * SiteService built by the constructor and read back through getter-only properties. The CWT
 * service code, the CWT flag and the carrier service id are public fields that stay writable after
 * construction.
 */
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Carriers.Dalsalor.Gateways
{
    internal class DalsalorServiceOption
    {
        public string CwtServiceCode;
        public bool CwtAvailable;
        public int CarrierServiceId;
        private readonly SiteService siteService;

        /// <summary>
        /// serviceLevel is copied only into the SiteService and has no getter of its own, so
        /// callers can read it only through the SiteService property.
        /// </summary>
        public DalsalorServiceOption(string carrierAbbreviation, string siteServiceCode, string carrierServiceCode, string cwtServiceCode, string serviceType, string serviceTypeCode, string serviceLevel, bool cwtAvailable, int carrierServiceId)
        {
            siteService = new SiteService();
            siteService.CarrierAbbreviation = carrierAbbreviation;
            siteService.SiteServiceCode = siteServiceCode;
            siteService.CarrierServiceCode = carrierServiceCode;
            siteService.ServiceType = serviceType;
            siteService.ServiceTypeCode = serviceTypeCode;
            siteService.ServiceLevel = serviceLevel;
            CarrierServiceId = carrierServiceId;
            CwtAvailable = cwtAvailable;
            CwtServiceCode = cwtServiceCode;
        }

        public string CarrierAbbreviation
        {
            get { return siteService.CarrierAbbreviation; }
        }

        public string SiteServiceCode
        {
            get { return siteService.SiteServiceCode; }
        }

        public string CarrierServiceCode
        {
            get { return siteService.CarrierServiceCode; }
        }

        public string ServiceType
        {
            get { return siteService.ServiceType; }
        }

        public string ServiceTypeCode
        {
            get { return siteService.ServiceTypeCode; }
        }

        /// <summary>
        /// Compares ServiceType with "PKG" by exact, case-sensitive equality, so "pkg", a blank or
        /// a null ServiceType gives false.
        /// </summary>
        public bool IsPackage
        {
            get { return ServiceType == "PKG"; }
        }

        public SiteService SiteService
        {
            get { return siteService; }
        }
    }
}
