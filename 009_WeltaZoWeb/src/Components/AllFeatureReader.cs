/*
 * Keeps the full feature list in CacheManager under one fixed key. Get asks for that entry and
 * passes GetAll, which loads the list through FeatureFetcher.GetAllFeatures. Reset removes the
 * entry, so the next Get goes back to FeatureFetcher.
 */
using System.Collections.Generic;
using WeltaZo.Web.Core.Engine;

namespace WeltaZo.Web.Components
{
    /// <summary>
    /// Wrapper around machine-cached versions of features
    /// because it appeares this query has very infrequent changes
    /// </summary>
    public sealed class AllFeatureReader
    {
        private AllFeatureReader()
        {
            
        }

        static AllFeatureReader()
        {
        }

        public static IEnumerable<Feature> Get()
        {
            // A new key object is built on each call. It carries only the fixed name set in
            // AllFeatureCacheKey, so Get and Reset refer to the same entry.
            return CacheManager.Get(new AllFeatureCacheKey(), GetAll);
        }

        /// <summary>
        /// The key argument is not used.
        /// </summary>
        private static IEnumerable<Feature> GetAll(CacheKey key)
        {
            return FeatureFetcher.GetAllFeatures();
        }

        public static void Reset()
        {
            // The value type here must match the IEnumerable<Feature> that Get stores.
            CacheManager.Remove<IEnumerable<Feature>>(new AllFeatureCacheKey());
        }
    }

    internal class AllFeatureCacheKey:CacheKey
    {
        public AllFeatureCacheKey()
            : base("All.Features")
        {
            
        }
    }
}
