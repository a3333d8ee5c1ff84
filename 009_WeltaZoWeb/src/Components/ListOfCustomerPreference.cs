using System.Collections.Generic;
using System.Linq;
using System.Web.UI.WebControls;

using WeltaZo.Web.Management;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// CtrlLib box used to display the customer preference codes of a site
    /// </summary>
    internal sealed class ListOfCustomerPreference
    {
        #region Constructors

        private ListOfCustomerPreference()
        {
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns a list of customer preference codes as List items
        /// </summary>
        public static ListItem[] ToListItems(string siteName)
        {
            var preferenceCodes = GetListOfPreferenceCode(siteName);

            // A null list from the cache gives an empty drop-down instead of failing.
            if (preferenceCodes == null)
                return new ListItem[0];

            return (from x in preferenceCodes
                    select new ListItem(x)).ToArray();
        }

        /// <summary> Returns configured list of customer preference from cache </summary>
        /// <returns> List of site customer preference names from cache. If not found in cache, loads from config </returns>
        private static IEnumerable<string> GetListOfPreferenceCode(string siteName)
        {
            // A new key object is built per call, so cache lookup relies on CacheKey matching keys
            // by their parts, not by reference.
            return CacheManager.Get(new SiteCustomerPreferenceCacheKeyCacheKey(siteName), LoadPreferenceCode);
        }

        private static IEnumerable<string> LoadPreferenceCode(CacheKey key)
        {
            // The loader is handed the key it was called with; the cast recovers the site name
            // from it.
            var customerPreferenceCacheKey = key as SiteCustomerPreferenceCacheKeyCacheKey;

            // Any other key type yields an empty list rather than an exception.
            if (customerPreferenceCacheKey == null)
                return new string[0];

            return CustomerPreferenceHelper.GetCustomerPreferenceCode(customerPreferenceCacheKey.SiteName);
        }

        #endregion Public Methods

        /// <summary>
        /// Drops one site's cached codes so the next request reloads them; a null or empty site
        /// name does nothing.
        /// </summary>
        public static void Reset(string siteName)
        {
            if (!string.IsNullOrEmpty(siteName))
            {
                CacheManager.Remove<IEnumerable<string>>(new SiteCustomerPreferenceCacheKeyCacheKey(siteName));
            }
        }
    }

	/// <summary>
	/// Site name goes first in the key parts so each site gets its own cache entry.
	/// </summary>
	internal class SiteCustomerPreferenceCacheKeyCacheKey : CacheKey
    {
        public SiteCustomerPreferenceCacheKeyCacheKey(string siteName)
	        : base(new[] { siteName, "ListOfCustomerPreference" })
        {
            SiteName = siteName;
        }
        public string SiteName { get; private set; }
    }
}
