/*
 * Declares two plugin contracts around carrier close. ICloseEmailPlugin holds older int-returning
 * hooks for before and after close and before, on and after email, each in a parameterless and a
 * string-argument form. All of them are marked Obsolete, so callers get a compiler warning
 * pointing to IClosePlugin. IClosePlugin replaces them with void hooks that take the close date as
 * a DateTime rather than a string, plus a hook after the manifest prints.
 */
using System;

namespace WeltaZo.Plugins
{
	public interface ICloseEmailPlugin
	{
		[Obsolete("This method has been deprecated. Use IClosePlugin")]
		int Before_Carrier_Close();
		[Obsolete("This method has been deprecated. Use IClosePlugin")]
		int Before_Carrier_Close(string SiteName, string CarrierAbbreviation, string AccountNumber, string CloseDate);
		[Obsolete("This method has been deprecated. Use IClosePlugin")]
		int After_Carrier_Close();
		[Obsolete("This method has been deprecated. Use IClosePlugin")]
		int After_Carrier_Close(string SiteName, string CarrierAbbreviation, string AccountNumber, string CloseDate, string CloseNumber);
		[Obsolete("This method has been deprecated. Use IClosePlugin")]
		int Before_Email();
		[Obsolete("This method has been deprecated. Use IClosePlugin")]
		int On_Email();
		[Obsolete("This method has been deprecated. Use IClosePlugin")]
		int After_Email();
		[Obsolete("This method has been deprecated. Use IClosePlugin")]
		int Before_Email(string param1, string param2, string param3, string param4, string param5, string param6, string param7, string param8);
		[Obsolete("This method has been deprecated. Use IClosePlugin")]
		int On_Email(string param1, string param2, string param3, string param4, string param5, string param6, string param7, string param8);
		[Obsolete("This method has been deprecated. Use IClosePlugin")]
		int After_Email(string param1, string param2, string param3, string param4, string param5, string param6, string param7, string param8);
	}

	public interface IClosePlugin
	{
		void Before_Carrier_Close(string siteName, string carrierAbbreviation, string accountNumber, DateTime closeDate);
		/// <summary>
		/// Unlike the obsolete overload, the close number comes before the close date here.
		/// </summary>
		void After_Carrier_Close(string siteName, string carrierAbbreviation, string accountNumber, string closeNumber, DateTime closeDate);
		void After_Manifest_Print(string siteName, string carrierAbbreviation, string accountNumber);
	}
}
