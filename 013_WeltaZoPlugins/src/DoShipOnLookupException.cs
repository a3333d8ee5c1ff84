/*
 * Plain exception type with the four standard constructors, including the protected serialization
 * one. It adds no data of its own.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins
{
	[Serializable]
	public class DoShipOnLookupException : Exception
	{
		public DoShipOnLookupException() { }
		public DoShipOnLookupException(string message)
			: base(message) { }
		public DoShipOnLookupException(string message, Exception innerException)
			: base(message, innerException) { }
		protected DoShipOnLookupException(SerializationInfo info, StreamingContext context)
			: base(info, context) { }
	}
}
