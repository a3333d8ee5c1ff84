/*
 * Rule exception for a failed document upload: it uses the UploadDocument proxy Notification's
 * Message, or a fixed default text when the notification is null.
 */
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.UploadDocument;
using WeltaZo.Integration.Exceptions;
using System;

namespace App.Fws.Exceptions
{
	class FwsUploadImageException : FwsRuleException
	{
		const string DefaultMessage = "FWS Upload Image transation failed.";

		public FwsUploadImageException(Notification notification) : base(notification == null ? DefaultMessage : notification.Message) { }

		public FwsUploadImageException(Notification notification, Exception innerException) : base(notification == null ? DefaultMessage : notification.Message, innerException) { }
	}
}
