/*
 * Identifies cached shipment export defaults for one site and carrier pair, passing both values
 * plus a fixed "ShipmentExportDefaults" tag to the CacheKey base and keeping them readable as
 * properties.
 */
using WeltaZo.Web.Components;

namespace WeltaZo.Web.Extensions.API
{
    class ShipmentExportDefaultsSiteCarrierCacheKey : CacheKey
    {
        public ShipmentExportDefaultsSiteCarrierCacheKey(string siteName, string carrierAbbreviation)
            : base(siteName, carrierAbbreviation, "ShipmentExportDefaults")
        {
            SiteName = siteName;
            CarrierAbbreviation = carrierAbbreviation;
        }

        public string SiteName { get; private set; }

        public string CarrierAbbreviation { get; private set; }
    }
}
