/*
 * Base for fault errors: each constructor appends a fixed parenthesized service suffix directly
 * after the message, with no space, and passes the static code 903 to WeltaZoFaultException.
 */
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;
using System;

namespace App.Fws.Exceptions
{
	class FwsFaultException : WeltaZoFaultException
	{
		public FwsFaultException(string errorMessage) : base(string.Format("{0}(FedEx WebServices)", errorMessage), ErrorCode) { }

		public FwsFaultException(string errorMessage, Exception innerException) : base(string.Format("{0}(FedEx WebServices)", errorMessage), ErrorCode, innerException) { }

		static int ErrorCode = 903;
    }
}
