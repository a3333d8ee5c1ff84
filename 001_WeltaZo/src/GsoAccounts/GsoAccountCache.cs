/*
 * Keeps the GSO account in a shared cache. GetGsoAccount asks CacheHelper for the entry under a
 * fixed key and passes LoadAccount as the loader that reads from GsoAccountStore; ClearGsoAccount
 * removes the entry under a key built the same way.
 */
using WeltaZo.Integration.DataObjects.Management;
using Caching;


using WeltaZo.Integration.DataObjects;
using GsoAccountData;

namespace GsoAccounts
{
    internal sealed class GsoAccountCache
    {
        static GsoAccountCache() { }
        private GsoAccountCache() { }

        public static Account GetGsoAccount()
        {
            try
            {
                return CacheHelper.GetReference<Account>(GetCachedKey, LoadAccount);
            }
            catch
            {
                // Any exception, from the cache or from the loader, is swallowed and returned as
                // null, so callers must check for null.
                return null;
            }
        }

        public static Account LoadAccount(CacheKey key)
        {
            return GsoAccountStore.GetGsoAccount();
        }

        public static void ClearGsoAccount()
        {
            CacheHelper.RemoveReference<Account>(GetCachedKey);
        }

        private static CacheKey GetCachedKey
        {
            get { return new CacheKey(new string[] { CacheRegions.CommonCache, "GsoAccount" }); }
        }
    }
}
