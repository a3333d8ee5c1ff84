using System;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Fdx.Fws.Exceptions
{
	/// <summary>
	/// Base exception type for system faults reported by FedEx Web Services.
	/// </summary>
	internal class FwsSystemException : WeltaZo.Integration.Exceptions.WeltaZoFaultException 
	{
		#region Fields (1)

		/// <summary>
		/// Same value as the rule exception code, so callers that switch on the code treat both
		/// alike.
		/// </summary>
		private static int ErrorCode = 903;

		#endregion Fields

		#region Constructors (2)

		/// <summary>
		/// Appends "(FedEx WebServices)" directly after the message, with no separator.
		/// </summary>
		public FwsSystemException(string errorMessage)
			: base(string.Format("{0}(FedEx WebServices)", errorMessage), ErrorCode)
		{
		}
		public FwsSystemException(string errorMessage, System.Exception innerException)
			: base(string.Format("{0}(FedEx WebServices)", errorMessage),ErrorCode, innerException)
		{
		}

		#endregion Constructors
	}

	/// <summary>
	/// Exception type for a unspecified server error.
	/// </summary>
	internal class FwsUnspecifiedServerException : FwsSystemException
	{
		#region Fields (1)

		/// <summary>
		/// Fixed message, so this exception never carries server detail or an inner exception.
		/// </summary>
		private const string DefaultMessage = "Transation failed. Unspecified error returned from the server."; 

		#endregion Static Fields

		#region Constructors (1)

		public FwsUnspecifiedServerException()
			: base(DefaultMessage)
		{ }

		#endregion Constructors
	}

	/// <summary>
	/// Exception type for a rule error with a given message.
	/// </summary>
	internal class FwsGeneralRuleException : FwsRuleException
	{
		/// <summary>
		/// The message comes straight from the caller and still gets the carrier tag, so it should
		/// not include the tag itself.
		/// </summary>
		public FwsGeneralRuleException(string message):base(message)
		{ }
	}

	/// <summary>
	/// Exception type for a missing response from the server.
	/// </summary>
	internal class FwsNoResponseException : FwsSystemException
	{
		#region Fields (1)

		/// <summary>
		/// Raised as a system fault rather than a rule error, so it reaches callers as a
		/// WeltaZoFaultException.
		/// </summary>
		private const string DefaultMessage = "Transation failed. No response from server.";

		#endregion Static Fields

		#region Constructors (1)

		public FwsNoResponseException()
			: base(DefaultMessage)
		{ }

		#endregion Constructors
	}

	/// <summary>
	/// Exception type for communication exceptions
	/// </summary>
	internal class FwsCommunicationException : FwsSystemException
	{
		#region Fields (1)

		private const string DefaultMessage = "Transation failed an unexpected communication error occurred.";

		#endregion Static Fields

		#region Constructors (2)

		public FwsCommunicationException()
			: base(DefaultMessage)
		{ }

		/// <summary>
		/// The default message stays the same; the underlying communication error can only be
		/// reached through InnerException.
		/// </summary>
		public FwsCommunicationException(System.Exception innerException)
			: base(DefaultMessage, innerException)
		{ }

		#endregion Constructors

	}

	/// <summary>
	/// Exception type for the FWS Rate Transactions
	/// </summary>
	internal class FwsRateException : FwsRuleException
	{
		#region Fields (1)

		private const string DefaultMessage = "FWS Rate transation failed.";

		#endregion Static Fields

		#region Constructors (2)

		/// <summary>
		/// A null notification falls back to the default message. A notification with a null
		/// Message gives just "(FedEx WebServices)", because string.Format writes null as empty.
		/// </summary>
		public FwsRateException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Notification notification)
			: base(notification == null ? DefaultMessage : notification.Message)
		{ }

		public FwsRateException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate.Notification notification, System.Exception innerException)
			: base(notification == null ? DefaultMessage : notification.Message, innerException)
		{ }

		#endregion Constructors

	}

	/// <summary>
	/// Exception type for the FWS HAL Transactions
	/// </summary>
	internal class FwsHalLocationException : FwsRuleException
	{
		#region Fields (1)

		private const string DefaultMessage = "FWS HAL Location transaction failed.";

		#endregion Static Fields

		#region Constructors (2)

		public FwsHalLocationException()
			: base(DefaultMessage)
		{ }

		public FwsHalLocationException(System.Exception innerException)
			: base(DefaultMessage, innerException)
		{ }

		#endregion Constructors

	}

	/// <summary>
	/// Derives from the rule exception, so a lookup that finds nothing is reported as a rule error,
	/// not a system fault.
	/// </summary>
	internal class FwsHalLocationNotFoundException : FwsRuleException
	{
		#region Fields (1)

		private const string DefaultMessage = "FWS HAL Location not found";

		#endregion Static Fields

		#region Constructors (1)

		public FwsHalLocationNotFoundException()
			: base(DefaultMessage)
		{ }
	
		#endregion Constructors

	}


	/// <summary>
	/// Exception type for the FWS Ship Transactions
	/// </summary>
	internal class FwsShipException : FwsRuleException
	{
		#region Fields (1)

		private const string DefaultMessage = "FWS Ship transation failed.";

		#endregion Static Fields

		#region Constructors (2)

		/// <summary>
		/// The message is the notification text or the default, and in both cases it ends with the
		/// carrier tag.
		/// </summary>
		public FwsShipException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Notification notification)
			: base(notification == null ? DefaultMessage : notification.Message)
		{ }

		public FwsShipException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship.Notification notification, System.Exception innerException)
			: base(notification == null ? DefaultMessage : notification.Message, innerException)
		{ }

		#endregion Constructors

	}

	/// <summary>
	/// Exception type for the FWS Close Transactions
	/// </summary>
	internal class FwsCloseException : FwsRuleException
	{
		#region Fields (1)

		private const string DefaultMessage = "FWS Close transation failed.";

		#endregion Static Fields

		#region Constructors (2)

		/// <summary>
		/// Takes its notification type from the V21 Close proxy namespace, while the close message
		/// contracts belong to V20; a V20 notification cannot be passed here.
		/// </summary>
		public FwsCloseException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.Notification notification)
			: base(notification == null ? DefaultMessage : notification.Message)
		{ }

		public FwsCloseException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close.Notification notification, System.Exception innerException)
			: base(notification == null ? DefaultMessage : notification.Message, innerException)
		{ }

		#endregion Constructors

	}

	/// <summary>
	/// Exception type for the FWS Upload Image Transactions
	/// </summary>
	internal class FwsUploadImageException : FwsRuleException
	{
		#region Fields (1)

		private const string DefaultMessage = "FWS Upload Image transation failed.";

		#endregion Static Fields

		#region Constructors (2)

		/// <summary>
		/// Named for image upload, but the notification type comes from the UploadDocument proxy
		/// namespace.
		/// </summary>
		public FwsUploadImageException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.Notification notification)
			: base(notification == null ? DefaultMessage : notification.Message)
		{ }

		public FwsUploadImageException(WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument.Notification notification, System.Exception innerException)
			: base(notification == null ? DefaultMessage : notification.Message, innerException)
		{ }

		#endregion Constructors

	}


}
