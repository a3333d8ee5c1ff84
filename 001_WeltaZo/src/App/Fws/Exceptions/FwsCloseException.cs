/*
 * Rule exception for a failed Close call: its message is the Close proxy Notification's Message,
 * or a fixed default text when the notification is null.
 */
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;
using System;

namespace App.Fws.Exceptions
{
	class FwsCloseException : FwsRuleException
	{
		const string DefaultMessage = "FWS Close transation failed.";

		public FwsCloseException(Notification notification) : base(notification == null ? DefaultMessage : notification.Message) { }

		public FwsCloseException(Notification notification, Exception innerException) : base(notification == null ? DefaultMessage : notification.Message, innerException) { }
	}
}
