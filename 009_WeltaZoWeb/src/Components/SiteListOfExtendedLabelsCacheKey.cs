/*
 * Builds a cache key from the site name plus a fixed label, and keeps the site name readable from
 * the key.
 */
namespace WeltaZo.Web.Components
{
    internal class SiteListOfExtendedLabelsCacheKey : CacheKey
    {
        public SiteListOfExtendedLabelsCacheKey(string siteName)
            : base(new[] { siteName, "ListOfExtendedLabels" })
        {
            SiteName = siteName;
        }
        public string SiteName { get; private set; }

    }
}
