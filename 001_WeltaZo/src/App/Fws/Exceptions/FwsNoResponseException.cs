/*
 * Fault exception with a fixed no-response text; it takes no arguments and holds no inner
 * exception.
 */
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;

namespace App.Fws.Exceptions
{
	class FwsNoResponseException : FwsFaultException
	{
		const string DefaultMessage = "Transation failed. No response from server.";
		public FwsNoResponseException() : base(DefaultMessage) { }
	}
}
