/*
 * Serves shipments from the ASP.NET HttpRuntime cache, loading one through yW.yX on a miss and
 * caching it only in certain manifested or voiding states. GetShipment checks the cache, then
 * locks on the interned cache key and checks again, so only one caller per key does the load.
 * RemoveShipment takes the same lock before evicting. The package-count threshold, the sliding
 * expiration and a global off switch are read from appSettings on every use, falling back to
 * built-in defaults.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using at;
using rN;
using System.Web;
using System.Web.Caching;
using Shipment = WeltaZo.Core.Shipment;

namespace WeltaZo.DataAccess
{
    internal sealed class ShipmentCacheProvider
    {
        /// <summary>
        /// Defaults for when appSettings holds no parseable value: 36 packages and a 3.5-second
        /// sliding expiration, both set in the static constructor.
        /// </summary>
        private static readonly int DefaultPackageCountForLabelsThreshold;
        private static readonly double DefaultSlidingExpirationSeconds;
        private static readonly Cache cache;

        static ShipmentCacheProvider()
        {
            DefaultPackageCountForLabelsThreshold = 36;
            DefaultSlidingExpirationSeconds = 3.5; //seconds
            cache = HttpRuntime.Cache;
        }

        private ShipmentCacheProvider()
        {

        }

        public static Shipment GetShipment(ShipmentIdentifier identifier)
        {
            var tCacheKey = GetCacheKey(identifier);

            var tShipment = cache[tCacheKey] as Shipment;
            if (tShipment != null) {
                return tShipment;
            }

            // Double-check locking
            lock (string.Intern(tCacheKey))
            {
                // Interning makes every equal key string the same object, so all callers for one
                // shipment share this lock. Re-reading here catches an entry added by a caller
                // that held the lock first.
                tShipment = cache[tCacheKey] as Shipment;
                if (tShipment != null)
                {
                    return tShipment;
                }

                var tNewShipment = LoadShipment(identifier);
                // A null load is returned without caching, so the next call loads again.
                if (tNewShipment == null)
                {
                    return null;
                }
                // Without ShipmentInfo the status cannot be checked, so the shipment is returned
                // uncached.
                if (tNewShipment.ShipmentInfo == null)
                {
                    return tNewShipment;
                }

                if (IsCacheable(tNewShipment) == true)
                {
                    // The sliding expiration restarts on each read. With the default, an entry
                    // read at least every 3.5 seconds stays, and one left unread longer drops out.
                    cache.Add(tCacheKey, tNewShipment, null, Cache.NoAbsoluteExpiration, SlidingExpiration, CacheItemPriority.Normal, null);
                }

                return tNewShipment;
            }
        }


        public static Shipment LoadShipment(ShipmentIdentifier identifier)
        {
            return yW.yX(identifier);
        }

        public static void RemoveShipment(ShipmentIdentifier identifier)
        {
            var key = GetCacheKey(identifier);
            // Uses the same interned-key lock as GetShipment, so an eviction waits for any load of
            // the same shipment in progress, then removes whatever that load added.
            lock (string.Intern(key))
            {
                cache.Remove(key);
            }
        }

        /// <summary>
        /// A missing or non-integer ShipmentCachePackageCountForLabelsThreshold gives 36; a value
        /// of "50" gives 50.
        /// </summary>
        private static int PackageCountForLabelsThreshold
        {
            get
            {
                var configuredPackageCountForLabelsThreshold = ConfigurationManager.AppSettings["ShipmentCachePackageCountForLabelsThreshold"];
                int packageCountForLabelsThreshold;
                if (!string.IsNullOrEmpty(configuredPackageCountForLabelsThreshold) && int.TryParse(configuredPackageCountForLabelsThreshold, out packageCountForLabelsThreshold))
                {
                    return packageCountForLabelsThreshold;
                }
                return DefaultPackageCountForLabelsThreshold;
            }
        }

        /// <summary>
        /// A shipment is cacheable in GeneratedCloseManifest or LogicalVoid. In VoidInProgress it
        /// is cacheable only when every label package has a void result or the shipment is large.
        /// All other states, and null input, give false.
        /// </summary>
        private static bool IsCacheableStatus(Shipment shipment)
        {
            if (shipment != null && shipment.ShipmentInfo != null)
            {
                if (shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.GeneratedCloseManifest)
                {
                    return true;
                }

                if (shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.LogicalVoid)
                {
                    return true;
                }

                if (shipment.ShipmentInfo.ShipmentStatus == ShipmentStatus.VoidInProgress)
                {
                    // Example: PackageCountForLabels is 4 and the packages are in LogicalVoid,
                    // VoidSuccess, VoidFail and VoidSuccess. The count is 4, which equals 4, so
                    // the shipment is cacheable.
                    if (shipment.ShipmentInfo.Packages.Count(x => x.Status == PackageStatus.LogicalVoid || x.Status == PackageStatus.VoidSuccess || x.Status == PackageStatus.VoidFail) == shipment.ShipmentInfo.PackageCountForLabels)
                    {
                        return true;                        
                    }
                    // Otherwise a void still running is cached only above the threshold: 40 label
                    // packages exceed the default 36, while 36 do not.
                    if (shipment.ShipmentInfo.PackageCountForLabels > PackageCountForLabelsThreshold)
                    {
                        return true;  
                    }
                }
            }
            return false;
        }

        private static bool IsCacheable(Shipment shipment)
        {
            if (IsCacheableStatus(shipment) == false)
            {
                return false;
            }

            // Allow for an easy way to disable the all shipment cache
            // To disable: set <add key="DisableAllShipmentCache" value="True"/>            
            var configuredDisableAllShipmentCache = ConfigurationManager.AppSettings["DisableAllShipmentCache"];
            bool disableAllShipmentCache;
            // Only a value that parses as a bool and is true turns caching off; an empty or
            // unparseable setting leaves caching on.
            if (!string.IsNullOrEmpty(configuredDisableAllShipmentCache) && bool.TryParse(configuredDisableAllShipmentCache, out disableAllShipmentCache))
            {
                if (disableAllShipmentCache)
                {
                    return false;
                }
            }

            return true;
        }

        private static TimeSpan SlidingExpiration
        {
            get
            {
                // ShipmentCacheSlidingExpirationFromSeconds may be fractional: "10" gives 10
                // seconds, and a missing or unparseable value gives 3.5.
                var configuredShipmentCacheSlidingExpirationFromSeconds = ConfigurationManager.AppSettings["ShipmentCacheSlidingExpirationFromSeconds"];
                double shipmentCacheSlidingExpirationFromSeconds;
                if (!string.IsNullOrEmpty(configuredShipmentCacheSlidingExpirationFromSeconds) && double.TryParse(configuredShipmentCacheSlidingExpirationFromSeconds, out shipmentCacheSlidingExpirationFromSeconds))
                {
                    return TimeSpan.FromSeconds(shipmentCacheSlidingExpirationFromSeconds);
                }
                return TimeSpan.FromSeconds(DefaultSlidingExpirationSeconds);
            }
        }

        private static string GetCacheKey(ShipmentIdentifier identifier)
        {
            // Joins site, order and shipment number with dots; for example, site A, order 100,
            // shipment 2 gives ShipmentLookup.A.100.2.
            return string.Format("ShipmentLookup.{0}.{1}.{2}", identifier.SiteName, identifier.OrderNumber, identifier.ShipmentNumber);
        }
    }
}
