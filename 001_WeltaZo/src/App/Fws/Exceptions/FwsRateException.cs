/*
 * Rule exception for a failed Rate call: it uses the Rate proxy Notification's Message, or a fixed
 * default text when the notification is null.
 */
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate;
using System;

namespace App.Fws.Exceptions
{
	class FwsRateException : FwsRuleException
	{
		const string DefaultMessage = "FWS Rate transation failed.";

		public FwsRateException(Notification notification) : base(notification == null ? DefaultMessage : notification.Message) { }

		public FwsRateException(Notification notification, Exception innerException) : base(notification == null ? DefaultMessage : notification.Message, innerException) { }
	}
}
