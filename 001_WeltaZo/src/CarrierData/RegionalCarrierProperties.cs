/*
 * Serves per-carrier configuration values from an in-process cache and goes to the database only
 * on a cache miss. Each getter builds a cache key from the carrier abbreviation held by the
 * instance and the requested property name. It hands CacheAccessor that key and a loader delegate,
 * which unpacks the key and calls RegionalCarrierPropertyData. Single values carry an expiry of
 * now plus RefreshMinutes, so a changed database value is picked up once the cached entry's expiry
 * has passed.
 */
using System;
using System.Configuration;
using Bx;
using System.Collections.Generic;
using at;
using App.Shipping.Support;
namespace CarrierData {
    /// <summary>
    /// The loaders are protected virtual, so a subclass can change where values come from while the
    /// getters keep the same caching.
    /// </summary>
    internal class RegionalCarrierProperties {
        /// <summary>
        /// Set once at construction and combined with a property name to form every cache key this
        /// instance uses.
        /// </summary>
        protected readonly string carrierAbbreviation;
        #region Constructor

        public RegionalCarrierProperties(string carrierAbbreviation) {
            this.carrierAbbreviation = carrierAbbreviation;
        }
        #endregion
        #region Methods
        /// <summary>
        /// The default value is part of the cache key, so asking for the same property with
        /// defaults 5 and 10 creates two separate cache entries, each holding its own parsed or
        /// defaulted result.
        /// </summary>
        public int GetIntProperty(string propertyName, int defaultValue) {
            return CacheAccessor.GetOrLoadOrDefault<int>(new CarrierPropertyDefaultCacheKey(carrierAbbreviation, propertyName, defaultValue), LoadIntProperty, DateTime.Now.AddMinutes(RefreshMinutes));
        }
        public bool GetBoolProperty(string propertyName) {
            // Uses the same key shape as GetProperty, so both share one cached string per carrier
            // and property; that string is passed to ShipmentHelpers.fz and its result is
            // returned.
            return ShipmentHelpers.fz(CacheAccessor.GetOrLoad<string>(new CarrierPropertyCacheKey(carrierAbbreviation, propertyName), LoadProperty, DateTime.Now.AddMinutes(RefreshMinutes)));
        }
        public string GetProperty(string propertyName) {
            return CacheAccessor.GetOrLoad<string>(new CarrierPropertyCacheKey(carrierAbbreviation, propertyName), LoadProperty, DateTime.Now.AddMinutes(RefreshMinutes));
        }
        public IEnumerable<RegionalCarrierProperty> GetProperties() {
            // Unlike the single-value getters, no expiry time is passed here.
            return CacheAccessor.GetOrLoad<IEnumerable<RegionalCarrierProperty>>(new CarrierCacheKey(carrierAbbreviation), LoadProperties);
        }
        protected virtual IEnumerable<RegionalCarrierProperty> LoadProperties(CacheKey key) {
            var cache = key as CarrierCacheKey;
            if (cache != null) {
                return RegionalCarrierPropertyData.GetProperties(cache.CarrierAbbreviation);
            }
            // A key that is not a CarrierCacheKey yields an empty array and runs no query.
            return new RegionalCarrierProperty[0];
        }
        protected virtual string LoadProperty(CacheKey key) {
            var cache = key as CarrierPropertyCacheKey;
            if (cache != null) {
                // The data layer returns an empty string when no row matches, so a missing
                // property is cached as empty, not null.
                return RegionalCarrierPropertyData.GetPropertyValue(cache.CarrierAbbreviation, cache.PropertyName);
            }
            return null;

        }
        /// <summary>
        /// Example: a stored value of "15" returns 15, while "abc" or an empty value falls through
        /// to the default carried in the key.
        /// </summary>
        protected virtual int LoadIntProperty(CacheKey key) {
            var cache = key as CarrierPropertyDefaultCacheKey;
            if (cache != null) {
                var s = RegionalCarrierPropertyData.GetPropertyValue(cache.CarrierAbbreviation, cache.PropertyName);
                int value;
                if (!string.IsNullOrEmpty(s) && int.TryParse(s, out value)) {
                    return value;
                }
                return cache.DefaultValue;
            }
            // Reached only when the loader is handed a key of another type.
            throw new Exception("Unable to load numeric property.");
        }
        #endregion
        #region Properties

        /// <summary>
        /// Read from app settings on every access, so each new cache entry uses the current
        /// setting; a missing or unparsable value means 60 minutes.
        /// </summary>
        private static double RefreshMinutes {
            get {
                var s = ConfigurationManager.AppSettings["RegionalCarrierPropertiesRefreshMinutes"];
                double d;
                if (!string.IsNullOrEmpty(s) && double.TryParse(s, out d)) {
                    return d;
                }
                return 60;
            }
        }
        #endregion
    }
}
