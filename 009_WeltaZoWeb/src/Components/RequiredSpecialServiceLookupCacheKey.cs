/*
 * Identifies a cached lookup of required special services for one site and service code. It is
 * built from the site name, the service code and the fixed part "required.ss".
 */
namespace WeltaZo.Web.Components
{
    internal class RequiredSpecialServiceLookupCacheKey : CacheKey
    {
        public RequiredSpecialServiceLookupCacheKey(string siteName, string siteServiceCode) : base(new string[]
        {
            siteName,
            siteServiceCode,
            "required.ss"
        })
        {
            SiteName = siteName;
            SiteServiceCode = siteServiceCode;
        }

        public string SiteName { get; private set; }
        public string SiteServiceCode { get; private set; }
    }
}
