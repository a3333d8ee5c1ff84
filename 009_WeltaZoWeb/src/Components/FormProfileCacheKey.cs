/*
 * Cache key for one form profile; site "A", profile "P", workstation "W" give
 * "FormProfileCacheKey.A.P.W", and the names stay readable for the loader.
 */
namespace WeltaZo.Web.Components
{
    public class FormProfileCacheKey : CacheKey
    {
        public FormProfileCacheKey(string siteName, string profileName, string workstationName)
            : base(new string[] { siteName, profileName, workstationName })
        {
            this.SiteName = siteName;
            this.ProfileName = profileName;
            this.WorkstationName = workstationName;
        }

        public string SiteName { get; private set; }
        public string ProfileName { get; private set; }
        public string WorkstationName { get; private set; }

    }
}
