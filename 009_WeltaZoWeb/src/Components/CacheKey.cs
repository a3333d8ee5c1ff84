using System;
using System.Web.Caching;

namespace WeltaZo.Web.Components
{
    #region CacheKey

    public class CacheKey
    { /*
      Not to be confused with Cache Dependencies - which is for clearing the cache whenever another entity is changed
      Cache keys are for uniquely identifying the cached entity 
      */
        private readonly string key;

        /// <summary>
        /// Parts are joined with ".", so {"a.b","c"} and {"a","b.c"} both give "a.b.c".
        /// </summary>
        public CacheKey(string[] parts)
        {
            if (parts == null || parts.Length == 0)
                throw new ArgumentException("Invalid CacheKey parts");
            key = String.Join(".", parts);
        }

        public virtual CacheDependency Dependency() { return null; }

        #region Base Members

        public override string ToString()
        {
            if (key == null) return String.Empty;
            // The type name prefix keeps subclasses with equal parts apart, e.g.
            // "FormProfileCacheKey.S.P.W".
            return String.Format("{0}.{1}", this.GetType().Name, key);
        }

        #endregion
    }
    #endregion

}
