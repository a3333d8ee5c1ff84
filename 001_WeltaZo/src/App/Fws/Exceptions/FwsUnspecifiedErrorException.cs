/*
 * Fault exception with a fixed unspecified-server-error text, which the base extends with its
 * suffix and code.
 */
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;

namespace App.Fws.Exceptions
{
	class FwsUnspecifiedErrorException : FwsFaultException
	{
        const string DefaultMessage = "Transation failed. Unspecified error returned from the server.";
		public FwsUnspecifiedErrorException() : base(DefaultMessage) { }
	}
}
