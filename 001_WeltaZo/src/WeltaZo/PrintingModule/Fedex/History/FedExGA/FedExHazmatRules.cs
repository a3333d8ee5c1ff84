using System;
using System.Linq;

namespace WeltaZo.PrintingModule.Fedex.History.FedExGA
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Pelreto = WeltaZo.Integration.DataObjects.Shipping;

	/// <summary>
	/// Represents a rule.
	/// </summary>
	internal sealed class FedExHazmatRules
	{
		/// <summary>
		/// The constructor is private because the rules are only used through static methods.
		/// </summary>
		private FedExHazmatRules()
		{
		}

		/// <summary>
		/// Returns <c>true</c> if data condition is met.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <returns>True or false.</returns>
		public static bool IsLengthProvided(qg.qZ context)
		{
			// Lack of context means we can't determine one way or another.
			if ((context == null) || (context.gC == null) || (context.gE == null))
			{
				// Every rule returns true when data is missing, so an incomplete context never
				// blocks printing.
				return true;
			}

			Pelreto.SiteService siteService = context.gC.RequestedService.Item as Pelreto.SiteService;

			// If we can't get site service, we can't determine one way or another.
			if (siteService == null)
			{
				return true;
			}

			crw.cto carrierIndicator = new crw.cto(
				context.gC.ShipmentIdentifier.SiteName,
				siteService);
			App.Shipping.Support.ShipmentReferenceLookup specialServicesHelper = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);

			// A dimension is required when ky is set or any of the three hazard services is
			// booked. Otherwise the rule passes whatever the dimension is.
			if (!carrierIndicator.IsInternational
				&& !specialServicesHelper.ContainsAnyName(new string[]
				{
								"Hazardous Materials",
								"Accessible Dangerous Goods",
								"Inaccessible Dangerous Goods",
				}))
			{
				return true;
			}

			// Zero or a negative length counts as not provided.
			return context.gE.Length > 0;
		}

		/// <summary>
		/// Returns <c>true</c> if data condition is met.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <returns>True or false.</returns>
		public static bool IsWidthProvided(qg.qZ context)
		{
			// Lack of context means we can't determine one way or another.
			if ((context == null) || (context.gC == null) || (context.gE == null))
			{
				return true;
			}

			Pelreto.SiteService siteService = context.gC.RequestedService.Item as Pelreto.SiteService;

			// If we can't get site service, we can't determine one way or another.
			if (siteService == null)
			{
				return true;
			}

			crw.cto carrierIndicator = new crw.cto(
				context.gC.ShipmentIdentifier.SiteName,
				siteService);
			App.Shipping.Support.ShipmentReferenceLookup specialServicesHelper = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);

			if (!carrierIndicator.IsInternational
				&& !specialServicesHelper.ContainsAnyName(new string[]
				{
								"Hazardous Materials",
								"Accessible Dangerous Goods",
								"Inaccessible Dangerous Goods",
				}))
			{
				return true;
			}

			// Zero or a negative width counts as not provided.
			return context.gE.Width > 0;
		}

		/// <summary>
		/// Returns <c>true</c> if data condition is met.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <returns>True or false.</returns>
		public static bool IsHeightProvided(qg.qZ context)
		{
			// Lack of context means we can't determine one way or another.
			if ((context == null) || (context.gC == null) || (context.gE == null))
			{
				return true;
			}

			Pelreto.SiteService siteService = context.gC.RequestedService.Item as Pelreto.SiteService;

			// If we can't get site service, we can't determine one way or another.
			if (siteService == null)
			{
				return true;
			}

			crw.cto carrierIndicator = new crw.cto(
				context.gC.ShipmentIdentifier.SiteName,
				siteService);
			App.Shipping.Support.ShipmentReferenceLookup specialServicesHelper = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);

			if (!carrierIndicator.IsInternational
				&& !specialServicesHelper.ContainsAnyName(new string[]
				{
								"Hazardous Materials",
								"Accessible Dangerous Goods",
								"Inaccessible Dangerous Goods",
				}))
			{
				return true;
			}

			// Zero or a negative height counts as not provided.
			return context.gE.Height > 0;
		}

		/// <summary>
		/// Returns <c>true</c> if data condition is met.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <returns>True or false.</returns>
		public static bool AreDangerousGoodsOnAllPackages(qg.qZ context)
		{
			// Lack of context means we can't determine one way or another.
			if ((context == null) || (context.gC == null) || (context.gE == null))
			{
				return true;
			}

			// We only check for multipackage shipments.
			if (context.gC.PackageCountForLabels <= 1)
			{
				return true;
			}

			// When crx reports true for this site account, the rule passes without looking at
			// packages.
			if (crw.crv.crx(context.gC.SiteAccount.SiteName, context.gC.SiteAccount.SiteAccountNumber, context.gC.SiteAccount.SiteAccountName))
			{
				return true;
			}

			// Prepare packages.
			IEnumerable<Pelreto.Package> packages = context.gC.Packages.Where(x => x.Status != Pelreto.PackageStatus.Voided);

			// If any package has dangerous goods then ALL packages need to have dangerous goods.
			if (packages.Any(x => (x.SpecialServices != null) && HasDangerousGoods(x.SpecialServices.Select(y => y.SpecialServiceName))))
			{
				// Voided packages are left out. The packages sequence is evaluated again here, so
				// the Where filter runs twice. With three live packages and dangerous goods on two
				// of them, this returns false.
				return packages.All(x => (x.SpecialServices != null) && HasDangerousGoods(x.SpecialServices.Select(y => y.SpecialServiceName)));
			}

			return true;
		}

		/// <summary>
		/// Returns <c>true</c> if data condition is met.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <returns>True or false.</returns>
		public static bool HasServiceForHazmatList(qg.qZ context)
		{
			// Lack of context means we can't determine one way or another.
			if ((context == null) || (context.gE == null))
			{
				return true;
			}

			// Lack of hazmats means we can't determine one way or another.
			if (context.gE.PackageHazmatList == null)
			{
				return true;
			}

			// The list is copied so it can be counted. A null or empty list cannot fail the rule.
			List<Pelreto.PackageHazmat> packageHazmats = new List<Pelreto.PackageHazmat>(context.gE.PackageHazmatList);

			// Zero length hazmat means we can't determine one way or another.
			if (packageHazmats.Count == 0)
			{
				return true;
			}

			App.Shipping.Support.ShipmentReferenceLookup specialServicesHelper = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);

			// Hazardous materials special service matches the hazmat list.
			if (specialServicesHelper.ContainsName("Hazardous Materials"))
			{
				return true;
			}

			// Accessible dangerous goods special service matches the hazmat list.
			if (specialServicesHelper.ContainsName("Accessible Dangerous Goods"))
			{
				return true;
			}

			// Inaccessible dangerous goods special service matches the hazmat list.
			if (specialServicesHelper.ContainsName("Inaccessible Dangerous Goods"))
			{
				return true;
			}

			// The hazmat list has entries but none of the three hazard services is booked, so the
			// details do not match the services.
			return false;
		}

		/// <summary>
		/// Returns <c>true</c> if data condition is met.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <returns>True or false.</returns>
		public static bool IsAlwaysMet(qg.qZ context)
		{
			// This rule passes for any context, including null.
			return true;
		}

		/// <summary>
		/// Ensures ground shipments with hazardous materials
		/// have a ship-to contact name.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <returns>True or false.</returns>
		public static bool HasContactNameForGroundHazmat(qg.qZ context)
		{
			// Lack of context means we can't determine one way or another.
			if ((context == null) || (context.gC == null) || (context.gE == null))
			{
				return true;
			}

			// The ground check only runs when the package has at least one special service. With
			// none, the rule passes even on ground.
			if ((context.gE.SpecialServices != null)
				&& (context.gE.SpecialServices.Count() > 0))
			{
				// Retrieve the site service and check if it matches Ground. If it does not match then skip it.
				Pelreto.SiteService siteService = context.gC.RequestedService.Item as Pelreto.SiteService;

				// If we can't get site service, we can't determine one way or another.
				if (siteService == null)
				{
					return true;
				}

				// The comparison below is exact and case-sensitive, so only the code "FDXG" makes
				// the contact name required.
				String carrierCode = new at.ShippingService(context.gC.ShipmentIdentifier.SiteName, "FDX", siteService.SiteServiceCode).Abbreviation;
				if (carrierCode.Equals("FDXG"))
				{
					App.Shipping.Support.ShipmentReferenceLookup hazmatHelper = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);

					if (hazmatHelper.ContainsName("Hazardous Materials"))
					{
						// A null or empty contact name fails the rule. A name of only spaces
						// passes.
						if (String.IsNullOrEmpty(context.gC.ShipToAddress.ContactName))
						{
							return false;
						}
					}
				}
			}

			return true;
		}

		/// <summary>
		/// Returns <c>true</c> if data condition is met.
		/// </summary>
		/// <param name="context">Context.</param>
		/// <returns>True or false.</returns>
		public static bool HasHazmatListForDangerousGoods(qg.qZ context)
		{
			// Only the package and shipment are checked for null here, not the context itself.
			if ((context.gC == null) || (context.gE == null))
			{
				return true;
			}

			if ((context.gE.SpecialServices != null)
				&& (context.gE.SpecialServices.Count() > 0))
			{
				App.Shipping.Support.ShipmentReferenceLookup specialServicesHelper = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);

				if (specialServicesHelper.ContainsName("Hazardous Materials")
					|| specialServicesHelper.ContainsName("Accessible Dangerous Goods")
					|| specialServicesHelper.ContainsName("Inaccessible Dangerous Goods"))
				{
					// This is the reverse of HasServiceForHazmatList. A booked hazard service with
					// a null or empty hazmat list fails the rule.
					if ((context.gE.PackageHazmatList == null)
						|| (context.gE.PackageHazmatList.Length == 0))
					{
						return false;
					}
				}
			}

			return true;
		}

		// Private methods.

		private static bool HasDangerousGoods(IEnumerable<string> specialServiceNames)
		{
			if (specialServiceNames != null)
			{
				return specialServiceNames.Any(x => IsDangerousGoodsService(x));
			}

			return false;
		}

		private static bool IsDangerousGoodsService(string specialServiceName)
		{
			// The third argument ignores case, so "accessible dangerous goods" also matches. A
			// null name matches neither constant.
			if (string.Compare("Accessible Dangerous Goods", specialServiceName, true) == 0)
			{
				return true;
			}

			if (string.Compare("Inaccessible Dangerous Goods", specialServiceName, true) == 0)
			{
				return true;
			}

			return false;
		}
	}
}
