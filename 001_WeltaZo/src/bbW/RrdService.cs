using System.Collections.Generic;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

namespace bbW
{
	///-------------------------------------------------------------------------------------------------
	///<summary>
	///	RR Donnelley implementation of the service for the Postal
	///	Provider.
	///</summary>
	///-------------------------------------------------------------------------------------------------
	internal class RrdService : at.ShippingService
	{
		#region Constant Fields (1) 

		/// <summary>
		/// These names must match the special-service names configured for the service, because kA
		/// looks them up by this exact text.
		/// </summary>
		internal class SpecialServiceNames
		{
			/// <summary>
			/// This is a static field and not a const, so any code can reassign it at runtime.
			/// </summary>
			public static string FuelSurcharge = "Fuel Surcharge";
		}

		#endregion Constant Fields 

		#region Constructors (1) 

		///-------------------------------------------------------------------------------------------------
		///<summary>
		///	Initializes a new instance of the <see cref="RrdService"/> class.
		///</summary>
		///-------------------------------------------------------------------------------------------------
		///<param name="siteName">
		///	The Site for the Rating.
		///</param>
		///<param name="siteServiceCode">
		///	The Site Service Code.
		///</param>
		///-------------------------------------------------------------------------------------------------
		public RrdService(string siteName, string siteServiceCode) : base(siteName, "RRD", siteServiceCode)
		{
		}

		#endregion Constructors 

		#region Properties (2) 

		/// ---
		/// <summary>
		/// Self documenting way of determining if this instance of the service
		/// object represents USPS Priority Mail International.
		/// </summary>
		/// ---
		public bool IsPriorityMailInternational => Abbreviation == "RRDEPND" ||
		                   Abbreviation == "RRDPPNDU" ||
		                   Abbreviation == "RRDPMI"   ||
		                   Abbreviation == "RRDEMI";

		/// ---
		/// <summary>
		/// Self documenting way of determining if this instance of the service
		/// object represents USPS International
		/// </summary>
		/// ---
		public bool IsUspsInternational => Abbreviation == "RRDEPS" ||
						   Abbreviation == "RRDISAL" ||
						   Abbreviation == "RRDIPA";

		#endregion Properties 

		#region Methods (2) 

		// Public Methods (2) 
		/// <summary>
		/// Gets the special services for the service based upon the given shipment.
		/// </summary>
		/// <param name="shipment">The shipment.</param>
		/// <returns>The special services for the service based upon the given shipment.</returns>
		public virtual List<SpecialService> GetSpecialServices(Shipment shipment)
		{
			// The list starts empty. When the service has no fuel surcharge configured, an empty
			// list is returned rather than null.
			var services = new List<SpecialService>();

			// Fuel Surcharge
			var fuelSurcharge = GetSpecialServiceByName(SpecialServiceNames.FuelSurcharge);
			// GetSpecialServiceByName can return null when the service has no such special service, and a null entry
			// must never go into the list.
			if (fuelSurcharge != null)
			{
				services.Add(fuelSurcharge);
			}

			return services;
		}

		/// ---
		/// <summary>
		/// Get a list of special services that apply to the
		/// service and the package.
		/// </summary>
		/// ---
		/// <param name="shipment">
		/// The shipment.
		/// </param>
		/// ---
		/// <param name="package">
		/// The package.
		/// </param>
		/// ---
		/// <returns>
		/// The list of special services that apply to the service
		/// and package.
		/// </returns>
		/// ---
		public virtual List<SpecialService> GetSpecialServices(
			Shipment shipment, Package package)
		{
			// No package-level special services apply to this carrier, so this always returns an
			// empty list.
			return new List<SpecialService>();
		}

		#endregion Methods 
	}
}
