/*
 * Finds a carrier service record by its service code through AppCache, keyed by that code.
 * GetSingleFdxService passes LoadFdxService to AppCache to build the value, and that loader scans
 * the full service list.
 */
using System;
using Newtonsoft.Json;
using System.Linq;

namespace WeltaZo.FdxParameters
{
    internal sealed partial class FdxServiceMap
    {
        static FdxServiceMap()
        {

        }

        private FdxServiceMap() { }
       
        public static TFdxService GetSingleFdxService(string carrierServiceCode)
        {
            TFdxService nC = AppCache.GetOrCreateCachedValue<TFdxService>(new FdxServiceCacheKey(carrierServiceCode), LoadFdxService);
            return nC;
        }

        private static TFdxService LoadFdxService(CacheKey theKey)
        {
            // The loader accepts any CacheKey, so keys of any other type are rejected here.
            if (!(theKey is FdxServiceCacheKey k))
            {
                throw new Exception("Invalid cache key for FDX service map");
            }

            // The match ignores case, so "abc" matches "ABC"; if codes repeat, the first entry
            // wins.
            TFdxService result = FdxServiceMap.GetFdxServiceList().Where(x => String.Compare(x.serviceCodeText, k._carrierServiceCode, true) == 0).FirstOrDefault();
            if (result == null)
            {
                throw new Exception("Invalid FDX ServiceCode");
            }
            return result;
        }
    }

  
}
