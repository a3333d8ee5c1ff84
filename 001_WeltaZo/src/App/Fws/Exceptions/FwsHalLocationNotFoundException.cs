/*
 * Rule exception with a fixed not-found text and no inner exception.
 */
namespace App.Fws.Exceptions
{
	class FwsHalLocationNotFoundException : FwsRuleException
	{
		const string DefaultMessage = "FWS HAL Location not found";

		public FwsHalLocationNotFoundException() : base(DefaultMessage) { }
	}
}
