/*
 * Keeps the list of per-workstation doc tab settings in the HttpRuntime cache under one fixed key,
 * loading it from DocTabSettingsGateway on first use and never expiring it. GetDocTabState looks a
 * workstation up case-insensitively and falls back to DocTabFormat.None when the name is empty or
 * unmatched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Caching;

namespace WeltaZo.Plugins.Settings {
    [Serializable]
    public class DocTabSetting {
        public string WorkstationName { get; set; }
        public string LabelPrinter { get; set; }
        public DocTabFormat DocTabState { get; set; }
    }

    [Serializable]
    public class DocTabSettingsList : List<DocTabSetting> { }

    public sealed class DocTabSettingsManager {

        private static readonly Cache theCache = HttpRuntime.Cache;
        /// <summary>
        /// Key under which the list is cached; nothing in this class removes or replaces the entry
        /// once loaded.
        /// </summary>
        private static readonly string CacheKey = "DocTabs.Settings.Plugins.WeltaZo";
        private static readonly object objLock = new object();

        public DocTabSettingsManager() { }
        
        /// <summary>
        /// Top level public entry to get the DocTab settings. It simply calls
        /// the private method.
        /// </summary>
        /// <returns></returns>
        public DocTabSettingsList GetDocTabSettingsList() {
            return LoadDocTabSettingsList();
        }


        public DocTabFormat GetDocTabState(string workstationName) {
            if (string.IsNullOrEmpty(workstationName)) {
                return DocTabFormat.None;
            }

            var list = GetDocTabSettingsList();

            if (list != null) {
                // If a workstation name appears more than once, the first entry in the list wins.
                var item = list.FirstOrDefault(x => x.WorkstationName.Equals(workstationName, StringComparison.InvariantCultureIgnoreCase));
                if (item != null) {
                    return item.DocTabState;
                }
            }

            return DocTabFormat.None;
        }

        private DocTabSettingsList LoadDocTabSettingsList() {
            // The static lock makes concurrent first calls load the list only once; later calls
            // just read the cache.
            lock (objLock) {
                object maybeCache = theCache[CacheKey.ToString()];
                if (maybeCache == null) {
                    maybeCache = DocTabSettingsGateway.GetDocTabSettings();
                    theCache.Insert(CacheKey, maybeCache, null, System.Web.Caching.Cache.NoAbsoluteExpiration, System.Web.Caching.Cache.NoSlidingExpiration, CacheItemPriority.Normal, null);
                }
                // Every caller receives the same cached list instance.
                return (DocTabSettingsList)maybeCache;
            }
        }
    }
}
