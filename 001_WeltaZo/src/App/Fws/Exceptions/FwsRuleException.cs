/*
 * Base for rule errors: the message gets the same parenthesized service suffix, with no space
 * before it, and the static code 903, then goes to WeltaZoRuleException.
 */
using WeltaZo.Integration.Exceptions;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Close;
using System;

namespace App.Fws.Exceptions
{
	class FwsRuleException : WeltaZoRuleException
	{
		public FwsRuleException(string errorMessage) : base(string.Format("{0}(FedEx WebServices)", errorMessage), ErrorCode) { }

		public FwsRuleException(string errorMessage, Exception innerException) : base(string.Format("{0}(FedEx WebServices)", errorMessage), ErrorCode, innerException) { }

		static int ErrorCode = 903;

	}
}
