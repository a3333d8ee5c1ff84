using System;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Caching;

namespace App.Shipping.Support
{
    /// <summary>
    /// Basic caching service built around the HTTPCache buc utilizes a much simpler API for fetching consistent items from the cache without worry for
    /// hiting stale cache if the item has been removed
    /// </summary>
    internal sealed class CacheAccessor
    {
        /// <summary>
        /// The loader receives the typed key so it can read fields such as SiteName.
        /// </summary>
        public delegate T Load<T>(CacheKey key);
        
        
        private static readonly Cache cache = HttpRuntime.Cache;
        /// <summary>
        /// There are 32 lock stripes and each key maps to one, so loads for keys on the same stripe
        /// run one at a time.
        /// </summary>
        private static readonly object[] locks = Enumerable.ToArray<object>(Enumerable.Select<int, object>(Enumerable.Range(0, 32), (int x) => new object()));
        private CacheAccessor()
        {
        }
        
        public static T GetOrLoad<T>(CacheKey key, CacheAccessor.Load<T> load)
        {
            return CacheAccessor.GetOrLoad<T>(key, load, Cache.NoAbsoluteExpiration);
        }

        public static T GetOrLoad<T>(CacheKey key, CacheAccessor.Load<T> load, DateTime absoluteExpiration)
        {
            return CacheAccessor.GetOrLoadItem<T>(key, load, false, absoluteExpiration);
        }

        public static T GetOrLoadOrDefault<T>(CacheKey key, CacheAccessor.Load<T> load)
        {
            return CacheAccessor.GetOrLoadOrDefault<T>(key, load, Cache.NoAbsoluteExpiration);
        }

        public static T GetOrLoadOrDefault<T>(CacheKey key, CacheAccessor.Load<T> load, DateTime absoluteExpiration)
        {
            return CacheAccessor.GetOrLoadItem<T>(key, load, true, absoluteExpiration);
        }

        private static T GetOrLoadItem<T>(CacheKey key, CacheAccessor.Load<T> load, bool itemOrDefault, DateTime absoluteExpiration)
        {
            string cacheKey = key.ToString();
            // Fast path: a hit is read without taking any lock.
            object obj = CacheAccessor.cache[cacheKey];
            T result;
            if (obj != null)
            {
                // Throws InvalidCastException if the entry under this key holds another type.
                result = (T)((object)obj);
            }
            else
            {
                // Masking the sign bit keeps the index non-negative. A hash of -5 becomes
                // 2147483643, and 2147483643 % 32 = 27.
                int num = (cacheKey.GetHashCode() & 2147483647) % CacheAccessor.locks.Length;
                lock (CacheAccessor.locks[num])
                {
                    // Re-read under the lock so only one caller runs load for a missing key.
                    obj = CacheAccessor.cache[cacheKey];
                    if (obj == null)
                    {
                        obj = load(key);
                        // A null result is never cached, so the next call runs load again.
                        if (obj == null)
                        {
                            if (!itemOrDefault)
                            {
                                // GetOrLoad throws here; GetOrLoadOrDefault returns default(T)
                                // instead.
                                throw new Exception(string.Format("Cache loader did not return an object for {0}", key));
                            }
                            result = default(T);
                            return result;
                        }
                        else
                        {
                            // Cache.Add keeps an existing entry rather than overwriting it, and
                            // entries have no sliding expiration.
                            CacheAccessor.cache.Add(cacheKey, obj, null, absoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
                        }
                    }
                    result = (T)((object)obj);
                }
            }
            return result;
        }

        /// <summary>
        /// Inserts a hard absolute expiration cache entry w/ data to the cache
        /// </summary>
        public static void Set(CacheKey key, object data, DateTime absoluteExpiration)
        {
            // Stores data only when the key has no entry; an existing entry and its expiration are
            // kept. Null data throws.
            CacheAccessor.GetOrLoadItem<object>(key, (CacheKey t) => data, false, absoluteExpiration);
        }

        /// <summary>
        /// Gets an item from the cache; otherwise returns null
        /// </summary>
        public static object Get(CacheKey key)
        {
            // A null key or an empty key string returns null.
            if (key != null)
            {
                string cacheKey = key.ToString() ?? string.Empty;
                if (cacheKey.Length > 0)
                {
                    int num = (cacheKey.GetHashCode() & 2147483647) % CacheAccessor.locks.Length;
                    object result;
                    lock (CacheAccessor.locks[num])
                    {
                        result = CacheAccessor.cache[cacheKey];
                    }
                    return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Forces and immediate cache drop of a specific key
        /// </summary>
        public static void Remove<T>(CacheKey key)
        {
            if (key != null && (key.ToString() ?? string.Empty).Length > 0)
            {
                int num = (key.ToString().GetHashCode() & 2147483647) % CacheAccessor.locks.Length;
                lock (CacheAccessor.locks[num])
                {
                    CacheAccessor.cache.Remove(key.ToString());
                }
            }
        }

        /// <summary>
        /// Immediate cache drop all items of the specified type (including derived types)
        /// </summary>
        public static void RemoveAllOfType<T>()
        {
            var list = new System.Collections.Generic.List<string>();
            object syncRoot = CacheAccessor.cache;
            bool flag = false;
            try
            {
                Monitor.Enter(syncRoot, ref flag);
                // Keys are gathered while holding the cache's monitor and removed afterwards, so
                // the cache is not changed during enumeration.
                foreach (DictionaryEntry dictionaryEntry in CacheAccessor.cache)
                {
                    // The type test also matches derived types and interface implementations.
                    if (dictionaryEntry.Value is T)
                    {
                        list.Add((string)dictionaryEntry.Key);
                    }
                }
            }
            finally
            {
                if (flag)
                {
                    Monitor.Exit(syncRoot);
                }
            }
            // Each removal takes the key's stripe lock, the same lock GetOrLoadItem holds while
            // loading.
            foreach (string text in list)
            {
                int num = (text.ToString().GetHashCode() & 2147483647) % CacheAccessor.locks.Length;
                object obj = CacheAccessor.locks[num];
                flag = false;
                try
                {
                    Monitor.Enter(obj, ref flag);
                    CacheAccessor.cache.Remove(text.ToString());
                }
                finally
                {
                    if (flag)
                    {
                        Monitor.Exit(obj);
                    }
                }
            }
        }
    }
}
