using System;
using System.Web;
using System.Runtime.Serialization;

namespace WeltaZo.Integration.Exceptions
{
	/// <summary>
	/// Derives from WeltaZoException, so a handler for that base type also catches faults. List
	/// this catch first.
	/// </summary>
	public class WeltaZoFaultException : WeltaZoException
	{
		public WeltaZoFaultException()
			: base()
		{
			//This class does nothing but declaring every exception constructor that the base class does.
		}

		public WeltaZoFaultException(string message, int number)
			: base(message, number)
		{
			//This class does nothing but declaring every exception constructor that the base class does.
		}

		public WeltaZoFaultException(string message, int number, Exception innerException)
			: base(message, number, innerException)
		{
			//This class does nothing but declaring every exception constructor that the base class does.
		}

		/// <summary>
		/// The runtime calls this signature when deserializing. Removing it breaks serialization.
		/// </summary>
		protected WeltaZoFaultException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			//This class does nothing but declaring every exception constructor that the base class does.
		}

	}
}
