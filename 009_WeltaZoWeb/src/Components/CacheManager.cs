/*
 * Keeps loaded values in the ASP.NET runtime cache under the text of a CacheKey, loading each one
 * through a caller-supplied delegate on a miss. Every lookup and eviction runs inside a lock taken
 * from StringLocker for that key text, so concurrent callers for one key wait for a single load
 * instead of loading twice. Entries without a key-specific dependency are tied to the cache.dep
 * file, so Clear can drop all of them at once by touching it. Put is built on Get, and Remove
 * evicts an entry and then discards its lock object.
 */
using WeltaZo.Web.Core.Engine;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Web;
using System.Web.Caching;

namespace WeltaZo.Web.Components
{
    #region CacheManager

    sealed internal class CacheManager
    {
        private static readonly System.Web.Caching.Cache theCache = System.Web.HttpRuntime.Cache;
        /// <summary>
        /// Control file in the application base directory; FileDependency watches it and Clear
        /// touches it.
        /// </summary>
        private static readonly FileInfo controlFile = new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"cache.dep"));
        private CacheManager() { }

        /// <summary>
        /// Dispatches on the key: a non-null Dependency() sends the load to
        /// GetWithCustomDependency, otherwise the entry gets the file dependency and no absolute
        /// expiry.
        /// </summary>
        public static T Get<T>(CacheKey key, Load<T> load)
        {
            if (key.Dependency() != null)
                return GetWithCustomDependency(key, load);
            else
                return Get(key, load, System.Web.Caching.Cache.NoAbsoluteExpiration);
        }

        public static T Get<T>(CacheKey key, Load<T> load, DateTime absoluteExpiration)
        {
            // Key text is the key type name plus its dot-joined parts, e.g. a FormProfileCacheKey
            // for site A, profile P, workstation W becomes "FormProfileCacheKey.A.P.W".
            var rcKey = key.ToString();
            lock (StringLocker.GetLock(rcKey))
            {
                var result = theCache[rcKey];
                if (result == null)
                {
                    result = load(key);
                    // A null load fails here rather than being cached; the sliding overload
                    // instead returns default without caching anything.
                    if (result == null) throw new InvalidOperationException();
                    // Added while holding the key lock after a miss, so no other caller of these
                    // methods can have inserted the key in between.
                    theCache.Add(key.ToString(), result, FileDependency, absoluteExpiration, 
                        System.Web.Caching.Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
                }
                return (T)result;
            }
        }

        public static T Get<T>(CacheKey key, Load<T> load, TimeSpan slidingExpiration)
        {
            var rcKey = key.ToString();
            lock (StringLocker.GetLock(rcKey))
            {
                var result = theCache[rcKey];
                if (result == null)
                {
                    result = load(key);
                    if (result == null) return default(T);
                    theCache.Add(key.ToString(), result, FileDependency, System.Web.Caching.Cache.NoAbsoluteExpiration, 
                        slidingExpiration, CacheItemPriority.Normal, null);
                }
                return (T)result;
            }
        }

        private static T GetWithCustomDependency<T>(CacheKey key, Load<T> load)
        {
            var rcKey = key.ToString();
            lock (StringLocker.GetLock(rcKey))
            {
                var result = theCache[rcKey];
                if (result == null)
                {
                    result = load(key);
                    if (result == null) throw new InvalidOperationException();
                    // The key's own dependency replaces the control file, so Clear does not evict
                    // these entries.
                    theCache.Add(key.ToString(), result, key.Dependency(), 
                        System.Web.Caching.Cache.NoAbsoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
                }
                return (T)result;
            }
        }
        public static void Put<T>(CacheKey key, T data)
        {
            Put(key, data, System.Web.Caching.Cache.NoAbsoluteExpiration);
        }
        /// <summary>
        /// Routes through Get with a loader that returns data, so if the key is already cached the
        /// stored value is kept and data is not written; null data throws.
        /// </summary>
        public static void Put<T>(CacheKey key, T data, DateTime absoluteExpiration)
        {
            Get(key, x => data, absoluteExpiration);
        }

        public static CacheDependency FileDependency
        {
            get
            {
                // Locked on the file path so that creating the file and Clear's touch of its
                // timestamp do not interleave.
                lock (StringLocker.GetLock(controlFile.FullName))
                {
                    if( ! controlFile.Exists)
                    {
                        // Creates an empty control file on first use so the dependency has a file
                        // to watch.
                        using (controlFile.Create()){}
                    }
                        
                    // A new dependency object is built for each cached entry.
                    return new CacheDependency(controlFile.FullName);
                }
            }
        }

        /// <summary>
        /// Moving the control file's write time makes every entry holding a FileDependency stale at
        /// once; if the file does not exist nothing is touched.
        /// </summary>
        public static void Clear()
        {
            lock (StringLocker.GetLock(controlFile.FullName))
            {
                if (controlFile.Exists)
                    controlFile.LastWriteTime = DateTime.Now;
                if (ServiceLoader.IsExpress)
                {
                    // In express mode also writes the current time into bin\reset.dep, only when
                    // that file already exists; write failures are ignored.
                    var controlFile1 = new FileInfo(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"bin\reset.dep")));
                    if (controlFile1.Exists)
                        try
                        {
                            File.WriteAllText(controlFile1.FullName, DateTime.Now.ToString("yyyyMMdd HH:mm:ss.fff"));
                        }
                        catch { }

                }
            }
        }

        public static void Remove<T>(CacheKey key)
        {
            var rcKey = key.ToString();
            lock (StringLocker.GetLock(rcKey))
            {
                theCache.Remove(rcKey);
            }
            // Drops the lock object after the eviction; the next GetLock for this key creates a
            // new one.
            StringLocker.Release(rcKey);
        }

        /// <summary>
        /// Loader for a miss; it receives the same key so one method can serve many keys by reading
        /// their fields.
        /// </summary>
        public delegate T Load<T>(CacheKey key);

        /// <summary>
        /// Plain numbers of seconds or minutes; nothing in this class converts them into
        /// expirations.
        /// </summary>
        public sealed class SlidingTimeouts
        {
            public sealed class Seconds
            {
                public const double Ten = 10.0;
                public const double Twenty = 20.0;
                public const double Thirty = 30.0;
                public const double Sixty = 60.0;
                public const double Ninety = 90.0;
            }

            public sealed class Minutes
            {
                public const double Two = 2.0;
                public const double Four = 4.0;
                public const double Eight = 8.0;
                public const double Tweleve = 12.0;
                public const double Sixteen = 16.0;
                public const double Twenty = 20.0;
                public const double Forty = 40.0;
                public const double Sixty = 60.0;
            }
        }

        public sealed class AbsoluteTimeouts
        {
            public sealed class Minutes
            {
                public const double Two = 2.0;
                public const double Four = 4.0;
                public const double Eight = 8.0;
                public const double Tweleve = 12.0;
                public const double Sixteen = 16.0;
                public const double Twenty = 20.0;
                public const double Forty = 40.0;
                public const double Sixty = 60.0;
            }
        }
    }
    #endregion

    #region StringLocker
    sealed internal class StringLocker
    {
        private StringLocker() { }

        /// <summary>
        /// One lock object per key text, shared by every thread; the Lazy wrapper stored for a key
        /// is itself the object callers lock on.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Lazy<Object>> keyLocks = new ConcurrentDictionary<string, Lazy<Object>>();

        public static Object GetLock(string key)
        {
            // GetOrAdd returns the already stored entry when the key exists, so callers with equal
            // strings get the same lock object.
            return keyLocks.GetOrAdd(key, new Lazy<Object>(() => new Object()));
        }

        public static void Release(string key)
        {
            Lazy<Object> result;
            keyLocks.TryRemove(key, out result);
        }
    }
    #endregion

}
