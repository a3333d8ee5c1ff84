/*
 * Reads settings stored under the application, shipping, support and client paths, and caches each
 * one in the ASP.NET HttpRuntime cache under a key built from its path and name. Get loads a
 * missing setting from ApplicationProperties while holding a per-key lock, so concurrent first
 * reads of one key are serialized. PreloadCommon fills the cache with frequently used settings in
 * one pass. Refresh evicts every entry made here so that the next reads load fresh values.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using WeltaZo.Plugins.Settings;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Concurrent;

namespace WeltaZo.Web.Components
{
    internal sealed class SettingsHelper
    {
        private SettingsHelper() { }

        private static readonly string ApplicationSettingPath = "WeltaZo/Application";
        private static readonly string ShippingSettingPath = "WeltaZo/Shipping";
        private static readonly string SupportSettingPath = "WeltaZo/SupportSettings";
        private static readonly string ClientSettingPath = "WeltaZo/ClientSettings";
        /// <summary>
        /// Every key ends with this suffix, which is how Refresh tells these entries apart from
        /// others in the shared cache.
        /// </summary>
        private static readonly string KeySuffix = ":WeltaZo:Settings";
        private static readonly System.Web.Caching.Cache theCache = System.Web.HttpRuntime.Cache;
        /// <summary>
        /// Holds one lock object per cache key, created on demand and removed again by Release.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Lazy<object>> keyLocks = new ConcurrentDictionary<string, Lazy<object>>();

        public static void PreloadCommon()
        {
            var appSettingNames = new[]{
                "AddressBookSelected",
                "AddressBookLookupSmartSearch",
                "AddressBookLookupMaxResults",
                "AfterLookupNextField",
                "PrintLabel",
                "PrintLabelsToFile",
                "PrintLabelsFromServer",
                "EnableStopOrderChecking",
                "AutoOpenLongErrorWindow",
                "RequireDimensionsForParcelCarriers",
                "AddressPatternsDisabled",
                "OpenShipmentHistoryBeforeSearch",
                "DisableWarnOnHold",
                "DisableWarnOnVoid",
                "PrintLabelsToFile",
                "HidePackageTrackingLinks",
                "DisableEqualsKeyForShip",
                "DisablePlusKeyForShip",
                "DisableAsteriskKeyForScale",
                "DisableEnterKeyForLookup",
                "DisablePluginAutoShip",
                "EnableDataWizard",
                "DisablePlugins",
                "EnableFeatureInMenus",
                "OpenShipmentHistoryInNewWindow",
                "BoxSizesSort",
                "DisableShipmentPageBrowserAutocomplete"
            };

            var shipSettingNames = new[]{
                "AutoIncrementShipmentNumber",
                "UseNegRateForPackageTotalAmt",
                "AddressValidationEnabled",
                "ValidateAddressOnLookup",
                "ValidateNonOrderAddressOnShip",
                "ShowAddressValidationFormOnError",
                "ShowPackageContents",
				"QuickRate",
                "UseLastShipDate",
                "ShipmentNumberWhenEmpty",
                "OnlyPowerUsersCanShipHazmat"
            };

            // PrintLabel acts as a marker: if it is already cached, the whole preload is assumed
            // done and skipped.
            var testKey = MakeKey("PrintLabel", ApplicationSettingPath);
            if (null == theCache[testKey])
            {
                Preload(appSettingNames, shipSettingNames);
            }
        }

        /// <summary>
        /// Walks all properties once and caches only those whose name appears in one of the lists.
        /// The name alone is matched, so a listed name is cached under every path where it occurs.
        /// Entries already in the cache are kept, not replaced.
        /// </summary>
        public static void Preload(string[] applicationSettingNames, string[] shippingSettingNames)
        {
            foreach (var x in ApplicationProperties.All())
            {
                var key = MakeKey(x.Name, x.Path);
                if (applicationSettingNames.Contains(x.Name))
                {
                    if (theCache[key] == null)
                        theCache.Add(key, x, null, System.Web.Caching.Cache.NoAbsoluteExpiration,
                                       System.Web.Caching.Cache.NoSlidingExpiration,
                                       System.Web.Caching.CacheItemPriority.Normal, null);
                }
                else if (shippingSettingNames.Contains(x.Name))
                {
                    if (theCache[key] == null)
                        theCache.Add(key, x, null, System.Web.Caching.Cache.NoAbsoluteExpiration,
                                       System.Web.Caching.Cache.NoSlidingExpiration,
                                       System.Web.Caching.CacheItemPriority.Normal, null);
                }
            }
        }

        public static bool ApplicationSettingEquals(string property, string value)
        {
            return IsEqual(GetApplicationSetting(property), value);
        }

        public static bool ShippingSettingEquals(string property, string value)
        {
            return IsEqual(GetShippingSetting(property), value);
        }

        public static bool SupportSettingEquals(string property, string value)
        {
            return IsEqual(GetSupportSetting(property), value);
        }

        public static bool ClientSettingEquals(string property, string value)
        {
            return IsEqual(GetClientSetting(property), value);
        }

        public static bool IsEqual(string current, string value)
        {
            // A null value never matches. Otherwise the comparison ignores case, so "TRUE" equals
            // "true", and a null current value does not equal any text.
            if (value == null) { return false; }

            return value.Equals(current, StringComparison.OrdinalIgnoreCase);
        }

        public static string GetApplicationSetting(string property)
        {
            return Get(property, ApplicationSettingPath);
        }

        public static string GetShippingSetting(string property)
        {
            return Get(property, ShippingSettingPath);
        }

        public static string GetSupportSetting(string property)
        {
            return Get(property, SupportSettingPath);
        }

        public static string GetClientSetting(string property)
        {
            return Get(property, ClientSettingPath);
        }

        public static string Get(string property, string path)
        {
            string key = MakeKey(property, path);

            // With the per-key lock, two requests missing the same key load it once; reads of
            // different keys do not block each other.
            lock (GetLock(key))
            {
                object setting = theCache[key];
                if (setting == null)
                {
                    setting = ApplicationProperties.Get(property, path);
                    // A setting not found is not cached, so each later call asks
                    // ApplicationProperties again and returns empty.
                    if (setting == null) { return string.Empty; }

                    theCache.Add(key,
                                 setting,
                                 null,
                                 System.Web.Caching.Cache.NoAbsoluteExpiration,
                                 System.Web.Caching.Cache.NoSlidingExpiration,
                                 System.Web.Caching.CacheItemPriority.Normal,
                                 null);
                }

                // Cached items that are not IPropertyNode, or that have a null Value, are read as
                // an empty string.
                IPropertyNode propertyNode = setting as IPropertyNode;
                if (propertyNode == null || propertyNode.Value == null) { return string.Empty; }

                return propertyNode.Value;
            }
        }

        public static void Refresh()
        {
            List<string> keys = new List<string>();
            // Keys are gathered first and removed afterwards, so the cache is not changed while
            // its enumerator is open.
            IDictionaryEnumerator _enumerator = theCache.GetEnumerator();
            while (_enumerator.MoveNext())
            {
                if(_enumerator.Key.ToString().EndsWith(KeySuffix))
                    keys.Add(_enumerator.Key.ToString());
            }
            foreach (string key in keys)
            {
                lock (GetLock(key))
                {
                    theCache.Remove(key);
                }
                // Dropping the lock entry means the next GetLock for this key makes a new lock
                // object.
                Release(key);
            }
        }


        private static string MakeKey(string property, string path)
        {
            // E.g. "PrintLabel" under the application path becomes
            // "WeltaZo/Application/PrintLabel:WeltaZo:Settings".
            return path + "/" + property + KeySuffix;
        }


        public static object GetLock(string key)
        {
            // Callers lock on the returned Lazy instance itself. GetOrAdd returns the stored
            // instance, so everyone asking for one key gets the same object, even if an extra Lazy
            // is built and thrown away during a race.
            return keyLocks.GetOrAdd(key, new Lazy<object>(() => new object()));
        }
        public static void Release(string key)
        {
            Lazy<object> value;
            keyLocks.TryRemove(key, out value);
        }
    }
}
