using System;
using WeltaZo.Integration.Exceptions;

namespace WeltaZo.Carriers.Fdx.Fws.Exceptions
{
	/// <summary>
	/// Base exception type for rule errors reported by FedEx Web Services.
	/// </summary>
	internal class FwsRuleException : WeltaZo.Integration.Exceptions.WeltaZoRuleException
	{
		#region Fields (1)

		/// <summary>
		/// Rule and system exceptions share code 903, so the code alone cannot tell a rule error
		/// from a system fault; the base exception type has to.
		/// </summary>
		private static int ErrorCode = 903; //FedEx Web Services rule error

		#endregion Fields

		#region Constructors (2)

		/// <summary>
		/// The message gets the carrier tag appended with no space, so "Bad zip" becomes "Bad
		/// zip(FedEx WebServices)".
		/// </summary>
		public FwsRuleException(string errorMessage)
			: base(string.Format("{0}(FedEx WebServices)", errorMessage), ErrorCode)
		{
		}
		public FwsRuleException(string errorMessage, System.Exception innerException)
			: base(string.Format("{0}(FedEx WebServices)", errorMessage), ErrorCode, innerException)
		{
		}

		#endregion Constructors
	}
}
