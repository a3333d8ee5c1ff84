/*
 * Reads through the process-wide HttpRuntime cache: Get returns the cached object or calls the
 * loader while locked on the interned key string, then stores the result with no expiry and the
 * key's dependency; Remove drops the entry under the same lock.
 */
using System.Web.Caching;

namespace WeltaZo.Integration.Helpers
{
	internal sealed class CacheManager
	{
		public delegate T Load<T>(CacheKey key);

		private static readonly Cache cache = System.Web.HttpRuntime.Cache;

		private CacheManager()
		{
		}

		public static T Get<T>(CacheKey key, Load<T> load)
		{
			lock (string.Intern(key.ToString()))
			{
				object obj = cache[key.ToString()];
				if (obj == null)
				{
					obj = load(key);
					if (obj == null)
					{
						// A null load result is returned as default(T) and is not cached, so the
						// next Get calls the loader again.
						return default(T);
					}
					cache.Add(key.ToString(), obj, key.GetDependency(), Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
				}
				return (T)obj;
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
}
