using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace bfb
{
	/// <summary>
	/// Provides validation rules for RR Donnelley
	/// shipments.
	/// </summary>
	/// ---
	/// <see href="RrdValidationHelper"/>
	internal sealed class RrdValidation
	{
		#region Constructors (2)

		/// ---
		/// <summary>
		/// Initializes a new instance of the <see cref="RrdValidation"/> class.
		/// </summary>
		/// ---
		private RrdValidation()
		{
		}

		/// ---
		/// <summary>
		/// Initializes the <see cref="RrdValidation"/> class.
		/// </summary>
		/// ---
		static RrdValidation()
		{
		}
		#endregion Constructors

		public static bool IsCostCenterReferenceValid(qg.qZ context)
		{
			// A missing shipment or package passes, so this rule only applies when both are
			// present.
			if (context == null || context.gC == null)
			{
				return true;
			}

			if (context.gE == null)
			{
				return true;
			}

			// Only SiteService requests are checked, and any other requested item passes.
			var siteService = context.gC.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
			if (siteService == null)
			{
				return true;
			}

			RrdAccountProperties properties = RrdValidationHelper.GetAccountProperties(context);

			// This fails when the account does not name a cost-centre field at all.
			if (string.IsNullOrEmpty(properties.CostCenterRefField))
			{
				return false;
			}


			// This fails when the named field resolves to empty for this shipment and package.
			if (string.IsNullOrEmpty(App.Shipping.Support.ShipmentHelpers.GetFieldValue(context.gC, context.gE, properties.CostCenterRefField)))
			{
				return false;
			}


			return true;
		}


		///-------------------------------------------------------------------------------------------------
		///<summary>
		///	Returns true when the service is used with a valid destination.
		///</summary>
		///-------------------------------------------------------------------------------------------------
		///<param name="context"> 
		///	The context.
		///</param>
		///<returns>
		///	true if it succeeds false if it fails.
		///</returns>
		public static bool IsDestinationStateValid(qg.qZ context)
		{
			if (context == null)
			{
				return true;
			}

			if (context.gC == null)
			{
				return true;
			}

			// Only United States destinations, matched ignoring case, have their state checked.
			// Every other country passes.
			if (string.Compare(context.gC.ShipToAddress.CountryName, "United States", StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsAnyUsRegionCode(context.gC.ShipToAddress.State))
					return true;
				return false;
			}

			return true;
		}

		/// <summary>
		///	Verifies that shipments bound outside of the USA include
		/// export information.
		/// </summary>
		///-------------------------------------------------------------------------------------------------
		///<param name="context">
		///	The context containing the information used to determine
		/// the correct rules for the service.
		///</param>
		///<returns>
		///	true if the shipment is domestic or has export information.
		///</returns>
		public static bool IsExportInformationValid(qg.qZ context)
		{
			if (context == null || context.gC == null)
			{
				return true;
			}

			// Domestic shipments pass. Any other destination, including one with a null country
			// name, needs a ShipmentExport.
			return string.Compare(context.gC.ShipToAddress.CountryName,
									"united states", StringComparison.CurrentCultureIgnoreCase) == 0 ||
			       context.gC.ShipmentExport != null;
		}

		/// ---
		/// <summary>
		/// Verify that the one or more commodities are included with international shipments.
		/// </summary>
		/// ---
		/// <param name="context">
		/// The context
		/// providing access to package and shipment data.
		/// </param>
		/// ---
		/// <returns> true when a criterion has been met.
		/// </returns>
		public static bool HasCommodities(qg.qZ context)
		{
			if (context == null || context.gC == null || context.gE == null)
			{
				return true;
			}

			// A missing ShipmentExport is treated as domestic, so no commodities are needed.
			if (context.gC.ShipmentExport == null)
			{
				return true; // Not Intl.
			}

			if (context.gE.PackageCommodityList == null || context.gE.PackageCommodityList.Length == 0)
			{
				return false; // fail.
			}

			return true;
		}

		/// ---
		/// <summary>
		/// Verify that there are no more than 5 commodities.
		/// </summary>
		/// ---
		/// <param name="context">
		/// The context
		/// providing access to package and shipment data.
		/// </param>
		/// ---
		/// <returns> true when a criterion has been met.
		/// </returns>
		public static bool IsCommodityCountValid(qg.qZ context)
		{
			if (context == null || context.gC == null || context.gE == null)
			{
				return true;
			}

			if (context.gC.ShipmentExport == null)
			{
				return true; // Not Intl.
			}

			// An empty list passes here, because HasCommodities reports that case.
			if (context.gE.PackageCommodityList == null || context.gE.PackageCommodityList.Length == 0)
			{
				return true;
			}

			var service = context.gC.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
			if (service == null)
			{
				return true;
			}

			var ser = new bbW.RrdService(context.gC.ShipmentIdentifier.SiteName, service.SiteServiceCode);

			// The five-line limit applies only to Priority Mail International services, and only
			// when dHL accepts the destination state.
			if (ser.IsPriorityMailInternational)
			{
				if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsMilitaryOrTerritory(context.gC.ShipToAddress.State))
				{
					if (context.gE.PackageCommodityList.Count() > 5)
					{
						return false;
					}
				}
			}

			return true;
		}
	}
}
