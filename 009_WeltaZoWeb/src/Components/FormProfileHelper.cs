/*
 * Serves form profile DataSets per site, profile and workstation through CacheManager, loading
 * misses from one shared DataServices instance. Writes go to the database first and then evict the
 * affected cache entry, so the next GetFormProfile reloads it.
 */
using WeltaZo.Web.Core;
using System.Data;

namespace WeltaZo.Web.Components
{
    public sealed class FormProfileHelper
    {
        private static DataServices dataServices;
        static FormProfileHelper() 
        {
            dataServices = new DataServices();
        }

        private FormProfileHelper() 
        { 
        }

        public static DataSet GetFormProfile(string siteName, string profileName, string workstationName)
        {
            return CacheManager.Get(new FormProfileCacheKey(siteName, profileName, workstationName), Load);
        }

        private static DataSet Load(CacheKey key)
        {
            var profileKey = key as FormProfileCacheKey;

            if (key == null)
            {
                return null;
            }

            // On the default CacheManager path a null result here makes GetFormProfile throw
            // InvalidOperationException instead of caching it.
            return dataServices.ListFormProfileBySite(profileKey.SiteName, profileKey.ProfileName, profileKey.WorkstationName);
        }

        public static void Add(string siteName, string profileName, string workstationName, DataSet profile)
        {
            var key = new FormProfileCacheKey(siteName, profileName, workstationName);
            dataServices.AddWebPageSetup(siteName, profile);
            CacheManager.Remove<DataSet>(key);

        }

        public static void DeleteAllForWorkstation(string siteName, string profileName, string workstationName)
        {
            var key = new FormProfileCacheKey(siteName, profileName, workstationName);
            // The delete covers the whole workstation, but only this profile's cache entry is
            // evicted; other profiles for that workstation stay cached until removed or cleared.
            dataServices.DeleteWebPageSetupForWorkstation(siteName, workstationName);
            CacheManager.Remove<DataSet>(key);
        }
        
        public static void Refresh(string siteName, string profileName, System.Collections.Generic.IEnumerable<string> workstationNames)
        {
            // Eviction only; each entry reloads on its next GetFormProfile call.
            foreach (var ws in workstationNames)
            {
                CacheManager.Remove<DataSet>(new FormProfileCacheKey(siteName, profileName, ws));
            }
        }
    }
}
