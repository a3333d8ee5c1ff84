/*
 * Caches the scale, dimensioner and label printer set up for each site and workstation, through
 * CacheManager. Each device type has its own key class built from the site and workstation names.
 * The Get methods hand Load to CacheManager as the loader for their key. Init clears all three
 * entries and refills them from a single GetCommonPeripherals call, and Clear only evicts them.
 */
using System;
using System.Collections.Generic;
using System.Web;
using WeltaZo.Web.Core;
using static WeltaZo.Web.Core.dsPeripherals;
using WeltaZo.Web.Core.Engine.dsPeripherals;
using System.Collections.Concurrent;

namespace WeltaZo.Web.Components
{
    public sealed class WorkstationPeripheralHelper
    {
        private WorkstationPeripheralHelper() { }

        /// <summary>
        /// One static dsPeripherals instance is shared by every request that calls Init or Load.
        /// </summary>
        private static dsPeripherals peripherals = new dsPeripherals();

        public static dsWorkstation GetScale(string siteName, string workstationName)
        {
            // The key type tells Load which peripheral query to run for these names.
            return CacheManager.Get<dsWorkstation>(new WorkstationScaleCacheKey(siteName, workstationName), Load);
        }

        public static dsWorkstation GetDimensioner(string siteName, string workstationName)
        {
            return CacheManager.Get<dsWorkstation>(new WorkstationDimmerCacheKey(siteName, workstationName), Load);
        }

        public static dsWorkstation GetLabelPrinter(string siteName, string workstationName)
        {
            return CacheManager.Get<dsWorkstation>(new WorkstationLabelPrinterCacheKey(siteName, workstationName), Load);
        }

        /// <summary>
        /// The three old entries are removed first, so a device type missing from
        /// GetCommonPeripherals stays uncached here instead of keeping a stale value.
        /// </summary>
        public static void Init(string siteName, string workstationName)
        {
            WorkstationScaleCacheKey scaleKey = new WorkstationScaleCacheKey(siteName, workstationName);

            CacheManager.Remove<dsWorkstation>(scaleKey);

            WorkstationDimmerCacheKey dimmerkey = new WorkstationDimmerCacheKey(siteName, workstationName);

            CacheManager.Remove<dsWorkstation>(dimmerkey);

            WorkstationLabelPrinterCacheKey printerKey = new WorkstationLabelPrinterCacheKey(siteName, workstationName);

            CacheManager.Remove<dsWorkstation>(printerKey);

            foreach (var item in peripherals.GetCommonPeripherals(siteName, workstationName))
            {
                // The three tests are separate ifs, so each returned item is cached under the key
                // for its own type only.
                if (item.Key == CommonPeripheralType.Scale)
                {
                    CacheManager.Put(scaleKey, item.Value);
                }
                if (item.Key == CommonPeripheralType.Dimmensioner)
                {
                    CacheManager.Put(dimmerkey, item.Value);
                }
                if (item.Key == CommonPeripheralType.LabelPrinter)
                {
                    CacheManager.Put(printerKey, item.Value);
                }
            }
        }

        /// <summary>
        /// Only evicts; nothing is reloaded here.
        /// </summary>
        public static void Clear(string siteName, string workstationName)
        {
            CacheManager.Remove<dsWorkstation>(new WorkstationScaleCacheKey(siteName, workstationName));

            CacheManager.Remove<dsWorkstation>(new WorkstationDimmerCacheKey(siteName, workstationName));

            CacheManager.Remove<dsWorkstation>(new WorkstationLabelPrinterCacheKey(siteName, workstationName));
        }

        /// <summary>
        /// Dispatches on the runtime type of the key, since all three key classes carry the same
        /// site and workstation names. A key of any other type yields null.
        /// </summary>
        private static dsWorkstation Load(CacheKey key)
        {
            if (key is WorkstationScaleCacheKey)
            {
                var k = key as WorkstationScaleCacheKey;
                return peripherals.GetScale(k.SiteName, k.WorkstationName);
            }
            else if (key is WorkstationDimmerCacheKey)
            {
                var k = key as WorkstationDimmerCacheKey;
                return peripherals.GetDimensioner(k.SiteName, k.WorkstationName);
            }
            else if (key is WorkstationLabelPrinterCacheKey)
            {
                var k = key as WorkstationLabelPrinterCacheKey;
                return peripherals.GetLabelPrinter(k.SiteName, k.WorkstationName);
            }

            return null;
        }
    }

    /// <summary>
    /// The base receives workstation then site. All three key classes build identical arrays from
    /// the same names, so only their class tells their entries apart.
    /// </summary>
    class WorkstationScaleCacheKey : CacheKey
    {
        public WorkstationScaleCacheKey(string siteName, string workstationName)
            : base(new String[] { workstationName, siteName }) 
        {
            SiteName = siteName;
            WorkstationName = workstationName;
        }

        public string SiteName
        {
            get;
            // The setter is private, so the names stay as given to the constructor, which keeps
            // the key consistent with the array passed to the base.
            private set;
        }
        public string WorkstationName
        {
            get;
            private set;
        }
    }

    class WorkstationDimmerCacheKey : CacheKey
    {
        public WorkstationDimmerCacheKey(string siteName, string workstationName)
            : base(new String[] { workstationName, siteName }) 
        {
            SiteName = siteName;
            WorkstationName = workstationName;
        }

        public string SiteName
        {
            get;
            private set;
        }
        public string WorkstationName
        {
            get;
            private set;
        }
    }

    class WorkstationLabelPrinterCacheKey : CacheKey
    {
        public WorkstationLabelPrinterCacheKey(string siteName, string workstationName)
            : base(new String[] { workstationName, siteName })
        {
            SiteName = siteName;
            WorkstationName = workstationName;
        }

        public string SiteName
        {
            get;
            private set;
        }
        public string WorkstationName
        {
            get;
            private set;
        }
    }
}
