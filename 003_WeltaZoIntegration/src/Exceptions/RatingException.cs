using System;
using System.Web;
using System.Runtime.Serialization;
using WeltaZo.Integration.Resources;

namespace WeltaZo.Integration.Exceptions
{
	public class RatingException : WeltaZoException
	{
		public RatingException()
			: base()
		{
			//This class does nothing but declaring every exception constructor that the base class does.
		}

		public RatingException(string message, int number)
			: base(message, number)
		{
			//This class does nothing but declaring every exception constructor that the base class does.
		}

		public RatingException(string message, int number, Exception innerException)
			: base(message, number, innerException)
		{
			//This class does nothing but declaring every exception constructor that the base class does.
		}

		protected RatingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			//This class does nothing but declaring every exception constructor that the base class does.
		}
	}

	/// <summary>
	/// Derives from RatingException, so its catch block must come before any RatingException
	/// handler or the compiler rejects the order.
	/// </summary>
	public class PackageRateNotFoundRatingException : RatingException
	{
		/// <summary>
		/// Computed once when the type initializes. If the lookup throws, every use of this type
		/// fails with TypeInitializationException.
		/// </summary>
		private static readonly string message = MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Package Rate");
		private static readonly int messageNumber = MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound);

		/// <summary>
		/// Every instance gets the same NotFound message and number. Callers can only add an inner
		/// exception.
		/// </summary>
		public PackageRateNotFoundRatingException()
			: base(message, messageNumber)
		{ }

		public PackageRateNotFoundRatingException(Exception innerException)
			: base(message, messageNumber, innerException)
		{ }

		protected PackageRateNotFoundRatingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}

	public class CwtPackageRateNotFoundRatingException : PackageRateNotFoundRatingException
	{
		private static readonly string message = MessageManager.GetMessage(MessageKeys.Exceptions.NotFound, "Package Rate");
		private static readonly int messageNumber = MessageManager.GetMessageNumber(MessageKeys.Exceptions.NotFound);

		/// <summary>
		/// The message and number come from the PackageRateNotFoundRatingException constructors.
		/// </summary>
		public CwtPackageRateNotFoundRatingException()
			: base()
		{ }

		public CwtPackageRateNotFoundRatingException(Exception innerException)
			: base(innerException)
		{ }

		protected CwtPackageRateNotFoundRatingException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{ }
	}
}
