/*
 * Rule exception whose text comes from the caller, gaining only the base suffix and code.
 */
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;

namespace App.Fws.Exceptions
{
	class FwsRuleViolationException : FwsRuleException
	{
		public FwsRuleViolationException(string message) : base(message) { }
	}
}
