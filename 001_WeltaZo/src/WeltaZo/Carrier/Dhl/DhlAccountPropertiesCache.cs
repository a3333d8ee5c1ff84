using System;
using WeltaZo.Integration.DataObjects.Management;
using Fz;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using dmB;
#endif

namespace WeltaZo.Carrier.Dhl
{
    internal sealed class DhlAccountPropertiesCache
    {
        static DhlAccountPropertiesCache()
        {
        }

        private DhlAccountPropertiesCache()
        {
        }

        public static DhlAccountProperties GetAccountProperties(string fromZip)
        {
            // The origin postal code is trimmed and normalised to five characters: " 1234 "
            // becomes "01234", "123456789" becomes "12345", and null or empty becomes an empty
            // key.
            DhlAccountPropertiesCacheKey key = new DhlAccountPropertiesCacheKey(string.IsNullOrEmpty(fromZip) ? string.Empty : fromZip.Trim().Length > 5 ? fromZip.Trim().Substring(0,5) : fromZip.Trim().PadLeft(5,'0'));

            try
            {
                // Cached per normalised postal code, so codes that share the first five characters
                // share one entry.
                return App.Shipping.Support.CacheAccessor.GetOrLoad<DhlAccountProperties>(key, new App.Shipping.Support.CacheAccessor.Load<DhlAccountProperties>(LoadAccountProperties));
            }
            catch
            {
                // Any failure while loading or caching is swallowed and returns null, so callers
                // must handle a null result.
                return null;
            }

        }

        /// <summary>
        /// Cache loader; a key of any other type yields null instead of a lookup.
        /// </summary>
        public static DhlAccountProperties LoadAccountProperties(App.Shipping.Support.CacheKey key)
        {
            DhlAccountPropertiesCacheKey cacheKey = key as DhlAccountPropertiesCacheKey;
            if (cacheKey == null)
            {
                return null;
            }
            return DhlIntegration.DhlAccountManager.GetAccountByZip(cacheKey.FromZip);
        }
    }
}
