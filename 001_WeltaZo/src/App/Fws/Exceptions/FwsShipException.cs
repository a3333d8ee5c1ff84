/*
 * Rule exception for a failed Ship call: it uses the Ship proxy Notification's Message, or a fixed
 * default text when the notification is null.
 */
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship;
using WeltaZo.Integration.Exceptions;
using System;

namespace App.Fws.Exceptions
{
	class FwsShipException : FwsRuleException
	{
		const string DefaultMessage = "FWS Ship transation failed.";

		public FwsShipException(Notification notification) : base(notification == null ? DefaultMessage : notification.Message) { }

		public FwsShipException(Notification notification, Exception innerException) : base(notification == null ? DefaultMessage : notification.Message, innerException) { }
	}
}
