/*
 * Caches values in the ASP.NET HttpRuntime cache under the text of a CacheKey, and calls a
 * caller-supplied delegate to load a value on a miss. GetOrLoad and Remove lock on the interned
 * key string, so calls for the same key run one at a time. A null load result is returned as
 * default(T) and is not stored, so the next call loads again. Entries have no expiry time and
 * leave when removed, evicted by the cache, or when the key's dependency fires.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Caching;

namespace cwp
{
    internal sealed class CacheManager
    {
        private CacheManager()
        {
        }

        public delegate T Load<T>(CacheKey key);

        private static readonly Cache cache = HttpRuntime.Cache;

        public static T GetOrLoad<T>(CacheKey key, Load<T> load)
        {
            lock (string.Intern(key.ToString()))
            {
                var objVal = cache[key.ToString()];
                if (ReferenceEquals(null, objVal))
                {
                    objVal = load(key);
                    if (ReferenceEquals(null, objVal))
                    {
                        return default(T);
                    }

                    cache.Add(key.ToString(), objVal, key.GetDependency(), Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration,
                           CacheItemPriority.Normal, null);
                }

                return (T) objVal;
            }
        }

        public static void Remove<T>(CacheKey key)
        {
            lock (string.Intern(key.ToString()))
            {
                cache.Remove(key.ToString());
            }
        }
    }
    internal class CacheKey
    {
        private readonly string key;
        public CacheKey(string key) : this(new[] {key})
        {
        }

        public CacheKey(string[] parts)
        {
            if (ReferenceEquals(null, parts) || parts.Length == 0)
            {
                throw new ArgumentException("Invalid CacheKey parts");
            }
            this.key = string.Join(".", parts);
        }

        public virtual CacheDependency GetDependency()
        {
            return null;
        }

        public override string ToString()
        {
            if (ReferenceEquals(null, this.key))
            {
                return string.Empty;
            }
            // Prefixes the concrete type name, so parts {"rates","FDX"} on a plain CacheKey give
            // "CacheKey.rates.FDX", and a subclass with the same parts gets a different entry.
            return string.Format("{0}.{1}", this.GetType().Name, this.key);
        }
    }
}
