using System;
using System.Web;
using System.Runtime.Serialization;

namespace WeltaZo.Integration.Exceptions
{
	/// <summary>
	/// A separate type so callers can catch instruction errors apart from other WeltaZoException
	/// failures.
	/// </summary>
	public class WeltaZoInstructionException : WeltaZoException
	{
		public WeltaZoInstructionException()
			: base()
		{
			//This class does nothing but declaring every exception constructor that the base class does.
		}

		public WeltaZoInstructionException(string message, int number)
			: base(message, number)
		{
			//This class does nothing but declaring every exception constructor that the base class does.
		}

		public WeltaZoInstructionException(string message, int number, Exception innerException)
			: base(message, number, innerException)
		{
			//This class does nothing but declaring every exception constructor that the base class does.
		}

		/// <summary>
		/// Needed so the formatter can rebuild the exception. Being protected keeps it out of
		/// normal construction.
		/// </summary>
		protected WeltaZoInstructionException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			//This class does nothing but declaring every exception constructor that the base class does.
		}

	}
}
