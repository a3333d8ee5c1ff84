/*
 * Shipping-service type that passes the fixed code "Fxf" to the at.ShippingService base, together
 * with a site name and a service code given directly or read from a SiteService.
 */
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Integration.Helpers
{
	internal class FreightServiceSurcharges : at.ShippingService
	{
		internal class SurchargeNames
		{
			public static string FuelSurcharge = "Fuel Surcharge";

			public static string AdditionalFees = "Additional Fees and Charges";

			public static string HazardousMaterials = "Hazardous Materials";
		}

		/// <summary>
		/// WA builds a new two-item array on every read, holding the fuel surcharge and additional
		/// fees names; HazardousMaterials is not among them.
		/// </summary>
		public IEnumerable<string> WA
		{
			get
			{
				return new string[2]
				{
					SurchargeNames.FuelSurcharge,
					SurchargeNames.AdditionalFees
				};
			}
		}

		public FreightServiceSurcharges(string siteName, SiteService service) : base(siteName, "Fxf", service.SiteServiceCode)
		{
		}

		public FreightServiceSurcharges(string siteName, string siteServiceCode)
			: base(siteName, "Fxf", siteServiceCode)
		{
		}
	}
}
