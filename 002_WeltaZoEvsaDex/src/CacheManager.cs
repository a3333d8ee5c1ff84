/*
 * Caches values in the ASP.NET HttpRuntime cache, keyed by the string that CacheKey.ToString
 * produces, and loads a value through a delegate the caller supplies when the key is missing. Get
 * and Remove both lock on the interned key string, so equal keys share one lock object and callers
 * using the same key run one at a time.
 */
namespace WeltaZo.EvsaDex
{
    using System.Web;
    using System.Web.Caching;

    /// <summary>
    /// Server side caching
    /// </summary>
    public sealed class CacheManager
    {
        private static readonly Cache theCache = HttpRuntime.Cache;

        private CacheManager()
        {
            // static only
        }

        public delegate T Load<T>(CacheKey key);
        public static T Get<T>(CacheKey key, Load<T> load)
        {
            object value;
            lock (string.Intern(key.ToString()))
            {
                value = theCache[key.ToString()];
                // On a miss the loader runs inside the lock. A null result is returned as
                // default(T) and is not stored, so the next Get for that key calls the loader
                // again.
                if (value == null)
                {
                    value = load(key);
                    if (value == null)
                    {
                        return default(T);
                    }

                    theCache.Add(
                        key.ToString(),
                        value,
                        key.Dependency(),
                        Cache.NoAbsoluteExpiration,
                        Cache.NoSlidingExpiration,
                        CacheItemPriority.Normal,
                        null
                    );
                }
            }

            return (T)value;
        }

        public static void Remove<T>(CacheKey key)
        {
            lock (string.Intern(key.ToString()))
            {
                theCache.Remove(key.ToString());
            }
        }
    }
}
