/*
 * Defines an exception for an address book item that cannot be found. It has the four standard
 * constructors, including the protected one used for serialization, and adds no data of its own.
 */
using System;
using System.Runtime.Serialization;

namespace WeltaZo.Plugins
{
	[Serializable]
	public class AddressBookItemNotFoundException : Exception
	{
		public AddressBookItemNotFoundException() { }
		public AddressBookItemNotFoundException(string message) : base(message) { }
		public AddressBookItemNotFoundException(string message, Exception innerException) : base(message, innerException) { }
		protected AddressBookItemNotFoundException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
