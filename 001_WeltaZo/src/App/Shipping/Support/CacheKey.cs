using System;

namespace App.Shipping.Support
{
    internal class CacheKey
    {
        private readonly string value;

        public CacheKey(params string[] parts)
        {
            if (parts == null || parts.Length == 0)
            {
                throw new ArgumentException("Invalid CacheKey parts");
            }
            // Parts are joined with "."; a part containing "." can give the same text as a
            // different split, e.g. ("a.b","c") and ("a","b.c").
            this.value = string.Join(".", parts);
        }

        public override string ToString()
        {
            // The type-name prefix keeps key types apart: SiteCacheKey("x") becomes
            // "SiteCacheKey.x".
            return (this.value == null) ? string.Empty : string.Format("{0}.{1}", this.GetType().Name, this.value);
        }
    }
}
