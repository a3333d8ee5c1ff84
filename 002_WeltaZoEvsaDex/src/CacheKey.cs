namespace WeltaZo.EvsaDex
{
    using System;
    using System.Web.Caching;

    /// <summary>
    /// CacheKey wrapper.  Allow for descendants to add information to be used
    /// in server side Cache.
    /// </summary>
    public class CacheKey
    {
        private readonly string key;

        public CacheKey(string key)
            : this(new string[] { key })
        { }

        public CacheKey(string[] parts)
        {
            // Null elements inside a non-empty array are allowed and join as empty text.
            if (parts == null || parts.Length == 0)
            {
                throw new ArgumentException("Invalid CacheKey parts");
            }

            this.key = string.Join(".", parts);
        }

        /// <summary>
        /// Dependency object that expires when value changes
        /// </summary>
        /// <returns></returns>
        public virtual CacheDependency Dependency()
        {
            // Null means the entry has no dependency and stays until it is removed or evicted.
            return null;
        }

        /// <summary>
        /// Cache key value.  Do not use directly.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            if (this.key == null)
            {
                return string.Empty;
            }

            return string.Format("{0}.{1}", this.GetType().Name, this.key);
        }
    }

}
