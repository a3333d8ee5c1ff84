/*
 * Identifies a cached lookup of available special services for one site and service code. It is
 * built from the site name, the service code and the fixed part "available.ss".
 */
namespace WeltaZo.Web.Components
{
    internal class AvailableSpecialServiceLookupCacheKey : CacheKey
    {
        public AvailableSpecialServiceLookupCacheKey(string siteName, string siteServiceCode) : base(new string[]
        {
            siteName,
            siteServiceCode,
            "available.ss"
        })
        {
            SiteName = siteName;
            SiteServiceCode = siteServiceCode;
        }

        public string SiteName { get; private set; }
        public string SiteServiceCode { get; private set; }
    }
}
