/*
 * Exception with the four standard constructors, including the protected serialization one. It
 * adds no members, so handlers tell it apart only by its type.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins
{
	[Serializable]
	public class NotAuthorizedException : Exception
	{
		public NotAuthorizedException() { }

		public NotAuthorizedException(string message) : base(message) { }

		public NotAuthorizedException(string message, Exception innerException) : base(message, innerException) { }

		protected NotAuthorizedException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
