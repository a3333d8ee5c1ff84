/*
 * Plain exception with the four standard constructors, including the protected serialization one.
 * It adds no members, so callers distinguish it only by its type.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins
{
	[Serializable]
    public class SiteServiceMappingNotFoundException : Exception
    {
		public SiteServiceMappingNotFoundException() { }
		public SiteServiceMappingNotFoundException(string message)
			: base(message) { }
		public SiteServiceMappingNotFoundException(string message, Exception innerException)
			: base(message, innerException) { }
		protected SiteServiceMappingNotFoundException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }
    }
}
