/*
 * Rule exception with a fixed HAL Location failure text, optionally keeping an inner exception,
 * and given FwsRuleException's suffix and code.
 */
using WeltaZo.Integration.Exceptions;
using System;

namespace App.Fws.Exceptions
{
	class FwsHalLocationException : FwsRuleException
	{
		const string DefaultMessage = "FWS HAL Location transaction failed.";

		public FwsHalLocationException() : base(DefaultMessage) { }

		public FwsHalLocationException(Exception innerException) : base(DefaultMessage, innerException) { }
	}
}
