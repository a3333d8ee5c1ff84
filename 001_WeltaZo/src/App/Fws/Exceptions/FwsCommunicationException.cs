/*
 * Fault exception with a fixed communication-error text, which the base extends with its service
 * suffix and error code 903.
 */
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;
using System;

namespace App.Fws.Exceptions
{
	class FwsCommunicationException : FwsFaultException
	{
		const string DefaultMessage = "Transation failed an unexpected communication error occurred.";
		public FwsCommunicationException() : base(DefaultMessage) { }

		public FwsCommunicationException(Exception innerException) : base(DefaultMessage, innerException) { }
	}
}
