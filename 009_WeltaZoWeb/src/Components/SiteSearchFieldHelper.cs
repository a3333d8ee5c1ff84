/*
 * Caches each site's history search fields as a DataSet, fetched through a single DataServices
 * instance created in the static constructor. GetSearchFields passes a SiteSearchFieldCacheKey and
 * Load to CacheManager.Get, with no expiry time. Refresh removes that site's entry, so the
 * following GetSearchFields goes back to Load.
 */
#region Namespace Imports

using System;
using System.Collections.Generic;
using System.Data;

using WeltaZo.Web.Core;

#endregion

namespace WeltaZo.Web.Components
{
    public sealed class SiteSearchFieldHelper
    {
        private static History history;

        private static DataServices dataServices;

        static SiteSearchFieldHelper()
        {
            history = new History();

            dataServices = new DataServices();
        }
        private SiteSearchFieldHelper()
        {
        }

        public static DataSet GetSearchFields(string siteName)
        {
            // Unlike the carrier lookups, this call passes no expiry time, so Refresh is the
            // explicit way to drop a site's fields.
            return CacheManager.Get(new SiteSearchFieldCacheKey(siteName), Load);
        }

        private static DataSet Load(CacheKey key)
        {
            var k = key as SiteSearchFieldCacheKey;

            if (key == null)
            {
                return null;
            }

            // Every call shares the static dataServices instance instead of creating a new
            // DataServices.
            return dataServices.ListHistorySearchFieldsBySite(k.SiteName);
        }

        public static void Refresh(String siteName)
        {
            CacheManager.Remove<DataSet>(new SiteSearchFieldCacheKey(siteName));
        }
    }

    /// <summary>
    /// Passes only the site name to the base constructor, with no extra fixed string.
    /// </summary>
    public class SiteSearchFieldCacheKey : CacheKey
    {
        public SiteSearchFieldCacheKey(string siteName)
            : base(siteName)
        {
            this.SiteName = siteName;
        }

        public string SiteName
        {
            get;
            private set;
        }
    }
}
