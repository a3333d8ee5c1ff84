/*
 * Cache key for the shipment export defaults of one site and carrier. It passes the site, the
 * carrier and the fixed text ShipmentExportDefaults to the CacheKey base, and keeps the site and
 * carrier readable through properties.
 */
using WeltaZo.Web.Components;

namespace WeltaZo.Web.Extensions.RpgActionServices
{
    internal class ShipmentExportDefaultsSiteCarrierCacheKey : CacheKey
    {
        public ShipmentExportDefaultsSiteCarrierCacheKey(string siteName, string carrierAbbreviation) :
            base(siteName, carrierAbbreviation, "ShipmentExportDefaults")
        {
            SiteName = siteName;
            CarrierAbbreviation = carrierAbbreviation;
        }

        public string SiteName { get; private set; }

        public string CarrierAbbreviation { get; private set; }
    }
}
