/*
 * Builds a dotted string key for the ASP.NET cache from one or more parts, prefixed with the
 * runtime type name so that subclasses with equal parts still get distinct keys.
 */
using System;
using System.Web.Caching;

namespace WeltaZo.Integration.Helpers
{
	internal class CacheKey
	{
		private readonly string value;

		public CacheKey(string key)
			: this(new string[] { key })
		{
		}

		public CacheKey(string[] parts)
		{
			if (parts == null || parts.Length == 0)
			{
				throw new System.ArgumentException("Invalid CacheKey parts");
			}
			value = string.Join(".", parts);
		}

		public virtual CacheDependency GetDependency()
		{
			return null;
		}

		public override string ToString()
		{
			if (value == null)
			{
				return string.Empty;
			}
			// Example: new CacheKey(new[] { "a", "b" }) gives "CacheKey.a.b".
			return string.Format("{0}.{1}", GetType().Name, value);
		}
	}
}
