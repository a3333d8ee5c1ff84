/*
 * Builds a cache key from site name, preference code and a fixed label, and keeps both inputs
 * readable from the key.
 */
namespace WeltaZo.Web.Components
{
	internal class SitePreferenceCodeCacheKey : CacheKey
	{
		public SitePreferenceCodeCacheKey(string siteName, string preferenceCode)
			: base(new[] { siteName, preferenceCode, "CustomerPreferenceItem" })
		{
			SiteName = siteName;
			PreferenceCode = preferenceCode;
		}
		public string SiteName { get; private set; }
		public string PreferenceCode { get; private set; }
	}
}
