/*
 * Adds a per-type, process-wide layer over the JSON table using the ASP.NET HttpRuntime cache;
 * entries never expire and are shared by all subclasses and instances.
 */
using System;
using System.Web;
using System.Web.Caching;

namespace WeltaZo.Plugins.Settings {
    public abstract class CachedApplicationObjectManager : ApplicationObjectManager {
        private static readonly string KeySuffix = ":WeltaZo:ApplicationObjects";
        private static readonly Cache theCache = HttpRuntime.Cache;

        public override T Find<T>() {
            string key = MakeKey(typeof(T));
            string interned = string.Intern(key);
            // Locking on the interned key string serializes loads and saves of one type across
            // instances, e.g. key
            // "WeltaZo.Plugins.Settings.CODSettingsList:WeltaZo:ApplicationObjects".
            lock (interned) {
                object cached = theCache[key];
                if (cached == null) {
                    // Types not marked serializable are never read from the database; Find returns
                    // default (null for classes) unless Save has cached an instance.
                    if (!typeof(T).IsSerializable) {
                        return default(T);
                    }
                    // fetch and cache it
                    cached = base.Find<T>();
                    if (cached == null) {
                        return new T();
                    }
                    theCache.Add(key, cached, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
                }
                return (T)cached;
            }
        }

        public override void Save<T>(T t) {
            string key = MakeKey(typeof(T));
            string interned = string.Intern(key);
            lock (interned) {
                // Non-serializable objects skip the database and exist only in this process's
                // cache.
                if (typeof(T).IsSerializable) {
                    base.Save(t);    
                }
                theCache.Insert(key, t, null, Cache.NoAbsoluteExpiration, Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
            }
        }

        private static string MakeKey(Type applicationObject) {
            return string.Format("{0}{1}", applicationObject, KeySuffix);
        }
    }
}
