using System;
using System.Linq;
using System.Web;
using System.Web.Caching;

namespace WeltaZo.Business.Rating
{
    /// <summary>
    /// Provides synchronized access to a locally cached object
    /// </summary>
    internal sealed class HttpCache
    {
        /// <summary>
        /// This is the application-wide ASP.NET cache, so entries are shared across requests and
        /// threads.
        /// </summary>
        private static readonly Cache cache = HttpRuntime.Cache;

        /// <summary>
        /// Lock striping: 32 shared locks stop two threads from loading the same key at once
        /// without keeping one lock object per key.
        /// </summary>
        private static readonly object[] locks = Enumerable.Range(0, 32)
            .Select(x => new object())
            .ToArray();

        private HttpCache()
        {
        }

        /// <summary>
        /// Returns the cached object with a default expiration
        /// </summary>
        /// <typeparam name="T">The object type</typeparam>
        /// <param name="key">Cache Key used to store the object</param>
        /// <param name="load">Object Loader which provides an instance of the object</param>
        /// <returns>Cached object</returns>
        public static T Get<T>(CacheKey key, Load<T> load)
        {
            // With no absolute or sliding expiration, entries stay until evicted under memory
            // pressure or removed.
            return Get<T>(key, load, Cache.NoAbsoluteExpiration);
        }

        /// <summary>
        /// Returns the cached object with a specific expiration
        /// </summary>
        /// <typeparam name="T">The object type</typeparam>
        /// <param name="key">Cache Key used to store the object</param>
        /// <param name="load">Object Loader which provides an instance of the object</param>
        /// <param name="absoluteExpiration">Expiration date for the cached object</param>
        /// <returns>Cached object</returns>
        public static T Get<T>(CacheKey key, Load<T> load, DateTime absoluteExpiration)
        {
            return GetInternal<T>(key, load, false, absoluteExpiration);
        }

        /// <summary>
        /// Returns the cached object (or default) with a default expiration
        /// </summary>
        /// <typeparam name="T">The object type</typeparam>
        /// <param name="key">Cache Key used to store the object</param>
        /// <param name="load">Object Loader which provides an instance of the object</param>
        /// <returns>Cached object or default</returns>
        public static T GetOrDefault<T>(CacheKey key, Load<T> load)
        {
            return GetOrDefault<T>(key, load, Cache.NoAbsoluteExpiration);
        }

        /// <summary>
        /// Returns the cached object (or default) with a specific expiration.
        /// </summary>
        /// <typeparam name="T">The object type</typeparam>
        /// <param name="key">Cache Key used to store the object</param>
        /// <param name="load">Object Loader which provides an instance of the object</param>
        /// <param name="absoluteExpiration">Expiration date for the cached object</param>
        /// <returns>Cached object or default</returns>
        public static T GetOrDefault<T>(CacheKey key, Load<T> load, DateTime absoluteExpiration)
        {
            return GetInternal<T>(key, load, true, absoluteExpiration);
        }

        private static T GetInternal<T>(CacheKey key, Load<T> load, bool itemOrDefault, DateTime absoluteExpiration)
        {
            string cacheKey = key.ToString();

            // The fast path takes no lock; the second check inside the lock catches a load
            // finished by another thread in between.
            object value = cache[cacheKey];

            if (value != null)
            {
                return (T)value;
            }

            // Masking the sign bit keeps the index non-negative; for example a hash of -5 becomes
            // 2147483643, and 2147483643 % 32 = 27.
            int hash = (cacheKey.GetHashCode() & 0x7FFFFFFF) % locks.Length;

            lock (locks[hash])
            {
                value = cache[cacheKey];

                if (value == null)
                {
                    value = load.Invoke(key);

                    // Null results are never cached, so a missing item is looked up again on every
                    // call.
                    if (value == null)
                    {
                        if (itemOrDefault)
                        {
                            return default(T);
                        }
                        else
                        {
                            throw new Exception(string.Format("Cache loader did not return an object for {0}", key));
                        }
                    }

                    // Cache.Add does not replace an item that already exists; this value is still
                    // returned even if the cache has another one.
                    cache.Add(cacheKey, value, null, absoluteExpiration, Cache.NoSlidingExpiration,
                        CacheItemPriority.Normal, null);
                }
            }

            return (T)value;
        }

        /// <summary>
        /// Removes an object from cache using a specific key.
        /// </summary>
        /// <typeparam name="T">Object type</typeparam>
        /// <param name="key">Cache key used to locate the the object to remove</param>
        public static void Remove<T>(CacheKey key)
        {
            // Uses the same stripe as GetInternal so a removal cannot overlap a load of the same
            // key.
            int hash = (key.ToString().GetHashCode() & 0x7FFFFFFF) % locks.Length;

            lock (locks[hash])
            {
                cache.Remove(key.ToString());
            }
        }

        /// <summary>
        /// Factory method called to provide a cacheable object if it is not found in the cache
        /// </summary>
        /// <typeparam name="T">The object type</typeparam>
        /// <param name="key">Cache Key</param>
        /// <returns>Cacheable object</returns>
        public delegate T Load<T>(CacheKey key);
    }

    /// <summary>
    /// Key used to locate parts or shopments in the local cache
    /// </summary>
    internal class CacheKey
    {
        private readonly string key;

        public CacheKey(string[] parts)
        {
            if (parts == null || parts.Length == 0)
            {
                throw new ArgumentException("Invalid CacheKey parts");
            }

            // Parts are joined with dots; for example "dai", "S1", "DALSALOR", "GND" becomes
            // "dai.S1.DALSALOR.GND".
            key = string.Join(".", parts);
        }

        public override string ToString()
        {
            if (key == null)
            {
                return string.Empty;
            }

            // The type name is prepended, so a finished key reads like
            // "FromAddressInfoCacheKey.fromaddressinfo.S1".
            return string.Format("{0}.{1}", GetType().Name, key);
        }
    }
}
