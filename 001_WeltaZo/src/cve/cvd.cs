/*
 * Builds a list of shipment validation rules and holds the static yes-or-no checks those rules
 * point to. ShipmentValidationRules reads the context's rc value, picks one of two rule groups,
 * and adds one qg.qM per check. Each qg.qM pairs a check method (qN) with a message key (qW).
 * ShipmentRules and ShipmentExportRules hold those checks. Each public check takes the context,
 * reads data through its gC member, and returns false only when the condition it tests fails. Most
 * checks return true at once when the context or gC is null.
 */
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using System;
using System.Configuration;

namespace cve
{
	/// <summary>
	/// Fills the inherited collection through Add in its constructor, so the rule set depends only
	/// on the context's rc value at construction time.
	/// </summary>
	internal class ShipmentValidationRules : qg.rh
	{
		public ShipmentValidationRules(qg.qZ context)
		{
			// The two groups are chosen by separate comparisons, so a context whose rc matches
			// neither qF nor qG ends up with no rules.
			if (context.rc == qg.qX.qF)
			{
				// Every entry sets the same three members: qT, the check method group in qN, and
				// the message key in qW. Several entries share a message key, such as
				// ContactNameRequired, so one message can come from different checks.
				Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = ShipmentRules.ServiceIsValidForDestinationCountry,
					qW = MessageKeys.Exceptions.Validation.Shipment.ServiceDestinationCountryName
				});
				Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = ShipmentRules.ShipToCityIsValid,
					qW = MessageKeys.Exceptions.Validation.Shipment.ShipToCity
				});
				Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = ShipmentRules.ShipToPhoneNumberIsPresent,
					qW = MessageKeys.Exceptions.Validation.Shipment.ShipToPhoneNumber
				});
				Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = ShipmentRules.AlcoholContactNameIsPresent,
					qW = MessageKeys.Exceptions.Validation.SpecialService.ContactNameRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = ShipmentRules.BillingOptionsContactNameIsPresent,
					qW = MessageKeys.Exceptions.Validation.SpecialService.ContactNameRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = ShipmentRules.CollectBillingIsAllowed,
					qW = MessageKeys.Exceptions.Validation.SpecialService.BillingOptionsCollectIsNotValid
				});
				Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = ShipmentRules.AlcoholPhoneNumberIsPresent,
					qW = MessageKeys.Exceptions.Validation.SpecialService.PhoneNumberRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = ShipmentRules.BillToAccountNumberIsPresent,
					qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAccountNumberRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = ShipmentRules.BillToAccountNumberIsNumeric,
					qW = MessageKeys.Exceptions.Validation.SpecialService.BillToAccountNumberFormatNotValid
				});
				Add(new qg.qM
				{
					qT = qg.qE.qF,
					qN = ShipmentRules.BillOfLadingIsPresent,
					qW = MessageKeys.Exceptions.Validation.BillOfLading.IsRequired
				});
				// From here the qT values change from qF to qI, qH and qK, while the entries still
				// belong to the same rc branch.
				Add(new qg.qM
				{
					qT = qg.qE.qI,
					qN = ShipmentExportRules.PackageCommoditiesArePresent,
					qW = MessageKeys.Exceptions.Validation.PackageCommodity.IsRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qH,
					qN = ShipmentExportRules.ShipmentExportIsPresent,
					qW = MessageKeys.Exceptions.Validation.ShipmentExport.IsRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qH,
					qN = ShipmentExportRules.OutboundIdentificationNumberIsPresent,
					qW = MessageKeys.Exceptions.Validation.ShipmentExport.OutboundIdentificationNumberIsRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qH,
					qN = ShipmentExportRules.CurrencyTypeIsPresent,
					qW = MessageKeys.Exceptions.Validation.ShipmentExport.CurrencyTypeIsRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qK,
					qN = ShipmentRules.PaperlessInvoiceIsValidForDestination,
					qW = MessageKeys.Exceptions.Validation.SpecialService.PaperlessInvoiceNotValidForDestinationCountry
				});
			}
			if (context.rc == qg.qX.qG)
			{
				// All entries in this branch use qg.qE.qG for qT. The first check is qg.qy.qA
				// rather than a method of the classes below.
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = qg.qy.qA,
					qW = MessageKeys.Exceptions.Validation.Package.DimensionLength
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = WeltaZo.PrintingModule.Fedex.History.FedExGA.FedExHazmatRules.IsLengthProvided,
					qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredLength
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = WeltaZo.PrintingModule.Fedex.History.FedExGA.FedExHazmatRules.IsWidthProvided,
					qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredWidth
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = WeltaZo.PrintingModule.Fedex.History.FedExGA.FedExHazmatRules.IsHeightProvided,
					qW = MessageKeys.Exceptions.Validation.Package.DimensionRequiredHeight
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = ShipmentRules.CodContactNameIsPresent,
					qW = MessageKeys.Exceptions.Validation.SpecialService.ContactNameRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = ShipmentRules.CodPhoneNumberIsPresent,
					qW = MessageKeys.Exceptions.Validation.SpecialService.PhoneNumberRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = ShipmentRules.HoldAtLocationContactNameIsPresent,
					qW = MessageKeys.Exceptions.Validation.SpecialService.ContactNameRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = ShipmentRules.HoldAtLocationPhoneNumberIsPresent,
					qW = MessageKeys.Exceptions.Validation.SpecialService.PhoneNumberRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = ShipmentRules.HoldForPickupContactNameIsPresent,
					qW = MessageKeys.Exceptions.Validation.SpecialService.ContactNameRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = ShipmentRules.HoldForPickupPhoneNumberIsPresent,
					qW = MessageKeys.Exceptions.Validation.SpecialService.PhoneNumberRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = WeltaZo.PrintingModule.Fedex.History.FedExGA.FedExHazmatRules.HasContactNameForGroundHazmat,
					qW = MessageKeys.Exceptions.Validation.SpecialService.ContactNameRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = WeltaZo.PrintingModule.Fedex.History.FedExGA.FedExHazmatRules.HasHazmatListForDangerousGoods,
					qW = MessageKeys.Exceptions.Validation.PackageHazmat.HazamatItemRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = WeltaZo.PrintingModule.Fedex.History.FedExGA.FedExHazmatRules.HasServiceForHazmatList,
					qW = MessageKeys.Exceptions.Validation.PackageHazmat.SpecialServiceIsRequired
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = WeltaZo.PrintingModule.Fedex.History.FedExGA.FedExHazmatRules.IsAlwaysMet,
					qW = MessageKeys.Exceptions.Validation.PackageHazmat.RegulationIndicatorValueFDX
				});
				Add(new qg.qM
				{
					qT = qg.qE.qG,
					qN = WeltaZo.PrintingModule.Fedex.History.FedExGA.FedExHazmatRules.AreDangerousGoodsOnAllPackages,
					qW = MessageKeys.Exceptions.Validation.SpecialService.MultipieceDanagerousGoods
				});
			}
		}
	}
	/// <summary>
	/// Static holder for the shipment checks that the rule list refers to; the private constructor
	/// means no instance is created.
	/// </summary>
	internal sealed class ShipmentRules
	{
		private ShipmentRules()
		{
		}

		public static bool ShipToAddressIsValid(qg.qZ context)
		{
			if (context == null || context.gC == null)
				return true;
			var sdfs = context.gC.ShipToAddress;
			return true;
		}
		/// <summary>
		/// Returns false only for service code "FDXSPSTD", and only when the service, its Item and
		/// the crw.crv.crx test on the site account all succeed; every other case returns true.
		/// </summary>
		public static bool SmartPostStandardIsAllowed(qg.qZ context)
		{
			if (context == null)
				return true;
			if(context.gC != null
					&& context.gC.RequestedService != null
					&& context.gC.RequestedService.Item != null
					&& crw.crv.crx(context.gC.SiteAccount.SiteName, context.gC.SiteAccount.SiteAccountNumber, context.gC.SiteAccount.SiteAccountName)
				)
			{
				// The cast can give null when Item is not a SiteService; that value is handed to
				// crw.cto as it is.
				SiteService siteservice = context.gC.RequestedService.Item as SiteService;
				var FedExService = new crw.cto(context.bX, siteservice);
				if (FedExService != null && FedExService.SiteServiceCode == "FDXSPSTD")
					return false;
			}
			return true;
		}
		/// <summary>
		/// Returns true unless an Electronic Trade Document service is found and the destination
		/// country resolves. In that case the answer comes from FdxRouteData.AllowsEtdDestination
		/// with the two-letter ISO code.
		/// </summary>
		public static bool PaperlessInvoiceIsValidForDestination(qg.qZ context)
		{
			if (context == null || context.gC == null)
				return true;
			if (!(context.gC.RequestedService.Item is SiteService))
				return true;
			// The configuration switch bypasses the destination lookup, so the check passes
			// whenever the setting is true.
			if (EtdDestinationLookupDisabled)
				return true;
			// The service name must start with the phrase, ignoring case, so "electronic trade
			// document upload" also matches.
			if (new App.Shipping.Support.ShipmentReferenceLookup(context.gC).Any(x => x.ServiceName.StartsWith("Electronic Trade Document", StringComparison.InvariantCultureIgnoreCase)))
			{
				// If the ship-to country name does not resolve, no destination test is made and
				// the check passes.
				var country = RatingLookups.CountryLookup.ResolveCountry(context.gC.ShipToAddress.CountryName);
				if (country != null)
					return DSFdx.FdxRouteData.AllowsEtdDestination(country.IsoAlpha2);
			}
			return true;
		}
		/// <summary>
		/// Passes when the origin and ship-to countries are the same. Otherwise passes when the
		/// service record is international or when the destination is the home country. The home
		/// country is CAN for a Canadian origin and USA for any other origin.
		/// </summary>
		public static bool ServiceIsValidForDestinationCountry(qg.qZ context)
		{
			if (context == null || (context.gC == null))
				return true;
		
			SiteService service = context.gC.RequestedService.Item as SiteService;
			if (service == null)
				return true;
			//check to Reference Addresses if the From Country and ship to Country are the same, if so return true immediately

			if (context.gC.ReferenceAddresses != null)
			{
				// Only the first reference address of type PhysicalOrigin is used, and it is used
				// only when it has a country name.
				var fromaddress = context.gC.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.PhysicalOrigin);
				if (fromaddress != null && !string.IsNullOrEmpty(fromaddress.CountryName))
				{
					// Countries are compared by two-letter ISO code, so two spellings that resolve
					// to the same country count as equal.
					var fromcountry = RatingLookups.CountryLookup.ResolveCountry(fromaddress.CountryName).IsoAlpha2;
					var tocountry = RatingLookups.CountryLookup.ResolveCountry(context.gC.ShipToAddress.CountryName).IsoAlpha2;
					if (fromcountry == tocountry)
						return true;
				}
			}

			// The service record is keyed by site name, carrier abbreviation and site service
			// code; its IsInternational flag decides the cross-border cases below.
			var appCodeRecord = new at.ShippingService(context.gC.ShipmentIdentifier.SiteName, service.CarrierAbbreviation, service.SiteServiceCode);
			var physicalOrigin = at.dD.dK.eA(context.bX);

			// Example: origin CAN and ship-to CAN gives true; origin CAN and ship-to USA gives
			// appCodeRecord.IsInternational. A null result from eA follows the same USA rule as a
			// non-Canadian origin.
			if (physicalOrigin != null)
			{
				//ISO3: USA, CAN
				if (RatingLookups.CountryLookup.ResolveCountry(physicalOrigin.SiteAddress.CountryName).IsoAlpha3 == "CAN")
				{
					return RatingLookups.CountryLookup.ResolveCountry(context.gC.ShipToAddress.CountryName).IsoAlpha3 == "CAN" ? true : appCodeRecord.IsInternational;
				}
				return RatingLookups.CountryLookup.ResolveCountry(context.gC.ShipToAddress.CountryName).IsoAlpha3 == "USA" ? true : appCodeRecord.IsInternational;
			}
			else
			{
				return RatingLookups.CountryLookup.ResolveCountry(context.gC.ShipToAddress.CountryName).IsoAlpha3 == "USA" ? true : appCodeRecord.IsInternational;
			}
		}
		/// <summary>
		/// A missing address passes, but a present address needs a city of at least three
		/// characters. Example: "NY" has length 2 and fails; "Rome" passes.
		/// </summary>
		public static bool ShipToCityIsValid(qg.qZ context)
		{
			if (context == null || context.gC == null)
				return true;
			if (context.gC.ShipToAddress == null)
				return true;
			if (string.IsNullOrEmpty(context.gC.ShipToAddress.City))
				return false;
			if (context.gC.ShipToAddress.City.Length < 3)
				return false;
			return true;
		}
		/// <summary>
		/// Only null or empty counts as missing; a phone number made only of spaces passes.
		/// </summary>
		public static bool ShipToPhoneNumberIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null)
				return true;
			if (context.gC.ShipToAddress == null)
				return true;
			if (string.IsNullOrEmpty(context.gC.ShipToAddress.PhoneNumber))
				return false;
			return true;
		}
		/// <summary>
		/// The COD, alcohol, hold-at-location and hold-for-pickup checks below share one shape:
		/// build a ShipmentReferenceLookup from gC and gE, test for a named service, and only then
		/// require a non-empty ship-to field.
		/// </summary>
		public static bool CodContactNameIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null || context.gC.ShipToAddress == null)
				return true;
			App.Shipping.Support.ShipmentReferenceLookup specialServices = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);
			// Either the plain or the electronic collect-on-delivery service triggers the
			// requirement; without one of them the check passes.
			if (specialServices.ContainsName("Collect On Delivery") || specialServices.ContainsName("Electronic Collect On Delivery"))
				return !(string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName));
			return true;
		}
		public static bool CodPhoneNumberIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null || context.gC.ShipToAddress == null)
				return true;
			App.Shipping.Support.ShipmentReferenceLookup specialServices = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);
			if (specialServices.ContainsName("Collect On Delivery") || specialServices.ContainsName("Electronic Collect On Delivery"))
				return !(string.IsNullOrEmpty(context.gC.ShipToAddress.PhoneNumber));
			return true;
		}
		public static bool AlcoholContactNameIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null || context.gC.ShipToAddress == null)
				return true;
			App.Shipping.Support.ShipmentReferenceLookup specialServices = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);
			if (specialServices.ContainsName("Alcoholic Beverages"))
				return !(string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName));
			return true;
		}
		public static bool AlcoholPhoneNumberIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null || context.gC.ShipToAddress == null)
				return true;
			App.Shipping.Support.ShipmentReferenceLookup specialServices = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);
			if (specialServices.ContainsName("Alcoholic Beverages"))
				return !(string.IsNullOrEmpty(context.gC.ShipToAddress.PhoneNumber));
			return true;
		}
		public static bool HoldAtLocationContactNameIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null || context.gC.ShipToAddress == null)
				return true;
			App.Shipping.Support.ShipmentReferenceLookup specialServices = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);
			if (specialServices.ContainsName("Hold At Location"))
				return !(string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName));
			return true;
		}
		public static bool HoldAtLocationPhoneNumberIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null || context.gC.ShipToAddress == null)
				return true;
			App.Shipping.Support.ShipmentReferenceLookup specialServices = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);
			if (specialServices.ContainsName("Hold At Location"))
				return !(string.IsNullOrEmpty(context.gC.ShipToAddress.PhoneNumber));
			return true;
		}
		public static bool HoldForPickupContactNameIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null || context.gC.ShipToAddress == null)
				return true;
			App.Shipping.Support.ShipmentReferenceLookup specialServices = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);
			if (specialServices.ContainsName("Hold For Pickup"))
				return !(string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName));
			return true;
		}
		public static bool HoldForPickupPhoneNumberIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null || context.gC.ShipToAddress == null)
				return true;
			App.Shipping.Support.ShipmentReferenceLookup specialServices = new App.Shipping.Support.ShipmentReferenceLookup(context.gC, context.gE);
			if (specialServices.ContainsName("Hold For Pickup"))
				return !(string.IsNullOrEmpty(context.gC.ShipToAddress.PhoneNumber));
			return true;
		}
		/// <summary>
		/// Looks only at the first special service named "Billing Options", matched with ordinal
		/// ignore-case comparison, and only at the first of its options.
		/// </summary>
		public static bool BillingOptionsContactNameIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null || context.gC.ShipToAddress == null)
				return true;
			if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
				return true;
			// The name is read on every special service up to the first match, so the entries
			// before the match must have a non-null SpecialServiceName.
			SpecialService chkBl = context.gC.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Billing Options", StringComparison.OrdinalIgnoreCase));
			if (chkBl == null || chkBl.SpecialServiceOptions == null || chkBl.SpecialServiceOptions.Length == 0)
				return true;
			if (!chkBl.SpecialServiceOptions[0].Value.Equals("R", StringComparison.InvariantCultureIgnoreCase))
				return !string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName);
			if (chkBl.SpecialServiceOptions[0].Value.Equals("T", StringComparison.InvariantCultureIgnoreCase))
				return true;
			else
				return !string.IsNullOrEmpty(context.gC.ShipToAddress.ContactName);

		}
		/// <summary>
		/// Fails only when the first billing option value is "C" in any case, the requested service
		/// is a SiteService, and the crw.cto built from the site name and that service has ctC set.
		/// </summary>
		public static bool CollectBillingIsAllowed(qg.qZ context)
		{
			if (context == null || context.gC == null)
				return true;
			if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
				return true;
			SpecialService chkBl = context.gC.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Billing Options", StringComparison.InvariantCultureIgnoreCase));
			if (chkBl == null || chkBl.SpecialServiceOptions == null || chkBl.SpecialServiceOptions.Length == 0)
				return true;
			if (chkBl.SpecialServiceOptions[0].Value.Equals("C", StringComparison.InvariantCultureIgnoreCase))
			{
				// Unlike SmartPostStandardIsAllowed, this check stops and passes when the
				// requested service is not a SiteService.
				SiteService siteservice = context.gC.RequestedService.Item as SiteService;
				if (siteservice == null)
					return true;
				var FedExService = new crw.cto(context.gC.ShipmentIdentifier.SiteName, siteservice);
				if (FedExService.ctC)
					return false;
			}
			return true;
		}
		/// <summary>
		/// When ctG is set for the requested service, the shipment needs FreightDetail with at
		/// least one freight item. Example: a null FreightDetail or an empty FreightItems list
		/// returns false.
		/// </summary>
		public static bool BillOfLadingIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null)
				return true;
			SiteService service = context.gC.RequestedService.Item as SiteService;
			if (service == null)
				return true;

			var FedExService = new crw.cto(context.gC.ShipmentIdentifier.SiteName, service);

			if (FedExService.ctG)
			{
				if (context.gC.FreightDetail == null || context.gC.FreightDetail.FreightItems == null || context.gC.FreightDetail.FreightItems.Count() == 0)
					return false;
			}
			return true;
		}
		/// <summary>
		/// Applies only when the first billing option is "T" or "R" in any case. The account number
		/// is taken as the SecondValue of a ReferenceValue built from the billing service.
		/// </summary>
		public static bool BillToAccountNumberIsNumeric(qg.qZ context)
		{
			if (context == null || context.gC == null)
				return true;
			if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
				return true;
			SpecialService chkBl = context.gC.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Billing Options", StringComparison.InvariantCultureIgnoreCase));
			if (chkBl == null)
				return true;
			if (chkBl.SpecialServiceOptions == null || chkBl.SpecialServiceOptions.Length == 0)
				return true;
			// string.Compare with ignoreCase true makes "t" and "r" match as well.
			if (string.Compare(chkBl.SpecialServiceOptions[0].Value, "T", true) == 0 || string.Compare(chkBl.SpecialServiceOptions[0].Value, "R", true) == 0)
			{
				var bl = new App.Shipping.Support.ReferenceValue(chkBl);
				// An empty account number fails here as well as in BillToAccountNumberIsPresent,
				// so one empty value can raise both messages.
				if (string.IsNullOrEmpty(bl.SecondValue))
					return false;

				string str = bl.SecondValue;
				// Each character must pass char.IsDigit. Example: "12345" passes; "12A45" fails at
				// index 2. char.IsDigit also accepts Unicode decimal digits from other scripts.
				for (int i = 0; i < str.Length; i++)
				{
					if (!(char.IsDigit(str[i])))							
						return false;
					else
						continue;
				}
			}
			return true;

		}
		/// <summary>
		/// Uses the same "T" or "R" gate as BillToAccountNumberIsNumeric but only checks that
		/// SecondValue is not null or empty.
		/// </summary>
		public static bool BillToAccountNumberIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null)
				return true;
			if (context.gC.SpecialServices == null || context.gC.SpecialServices.Length == 0)
				return true;
			SpecialService chkBl = context.gC.SpecialServices.FirstOrDefault(x => x.SpecialServiceName.Equals("Billing Options", StringComparison.InvariantCultureIgnoreCase));
			if (chkBl == null)
				return true;

			if (chkBl.SpecialServiceOptions == null || chkBl.SpecialServiceOptions.Length == 0)
				return true;
			if (string.Compare(chkBl.SpecialServiceOptions[0].Value, "T", true) == 0 || string.Compare(chkBl.SpecialServiceOptions[0].Value, "R", true) == 0)
			{
				var bl = new App.Shipping.Support.ReferenceValue(chkBl);
				if (string.IsNullOrEmpty(bl.SecondValue))
					return false;
			}
			return true;
		}
		/// <summary>
		/// Reads the appSettings key on every access, so a changed configuration value is picked up
		/// without caching.
		/// </summary>
		private static bool EtdDestinationLookupDisabled
		{
			get
			{
				string setting = ConfigurationManager.AppSettings["DisableInternalEtdDestinationLookup"];
				bool disabled;
				// Example: "True" or "true" gives true; a missing key or a value such as "yes"
				// fails bool.TryParse and gives false, so the lookup stays on.
				if (setting != null && bool.TryParse(setting, out disabled))
					return disabled;
				return false;
			}
		}
	}

	/// <summary>
	/// Static holder for the checks about export details and commodities; the private constructor
	/// means no instance is created.
	/// </summary>
	internal sealed class ShipmentExportRules
	{
		private ShipmentExportRules()
		{
		}

		/// <summary>
		/// When gC has a ShipmentExport, at least one package needs a commodity list with one or
		/// more entries. Example: two packages with empty lists fail; one filled list is enough.
		/// </summary>
		public static bool PackageCommoditiesArePresent(qg.qZ context)
		{
			if (context.gC == null || context.gC.ShipmentExport == null)
				return true;
			if (!context.gC.Packages.Any(x => x.PackageCommodityList != null && x.PackageCommodityList.Length > 0))
				return false;
			return true;
		}
		/// <summary>
		/// Decides whether an export section is needed. A same-country shipment passes, while a
		/// cross-border shipment passes only when ShipmentExport is set.
		/// </summary>
		public static bool ShipmentExportIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null)
				return true;
			//check to Reference Addresses if the From Country and ship to Country are the same, if so return true immediately 

			if (context.gC.ReferenceAddresses != null)
			{
				var fromaddress = context.gC.ReferenceAddresses.FirstOrDefault(x => x.AddressType == AddressType.PhysicalOrigin);
				if (fromaddress != null && !string.IsNullOrEmpty(fromaddress.CountryName))
				{
					var fromcountry = RatingLookups.CountryLookup.ResolveCountry(fromaddress.CountryName).IsoAlpha2;
					var tocountry = RatingLookups.CountryLookup.ResolveCountry(context.gC.ShipToAddress.CountryName).IsoAlpha2;
					if (fromcountry == tocountry)
						return true;
				}
			}

			// Passes when eA gives null or when the three-letter ISO codes of its site address
			// country and the ship-to country match. Only after that is the presence of
			// ShipmentExport checked.
			var physicalOrigin = at.dD.dK.eA(context.bX);
			if (physicalOrigin == null || RatingLookups.CountryLookup.ResolveCountry(physicalOrigin.SiteAddress.CountryName).IsoAlpha3 == RatingLookups.CountryLookup.ResolveCountry(context.gC.ShipToAddress.CountryName).IsoAlpha3)
			{
				return true;
			}

			if (context.gC.ShipmentExport != null)
				return true;

			return false;
		}
		/// <summary>
		/// Needs no export data when ShipmentExport is absent. When it is present, either
		/// identification number being non-null is enough, and an empty string counts as present.
		/// </summary>
		public static bool OutboundIdentificationNumberIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null)
				return true;
			if (context.gC.ShipmentExport == null)
				return true;
			return context.gC.ShipmentExport.SenderIdentificationNumber != null || context.gC.ShipmentExport.ExporterIdentificationNumber != null;
		}
		/// <summary>
		/// Passes when ShipmentExport is absent; otherwise CurrencyType must have at least one
		/// character.
		/// </summary>
		public static bool CurrencyTypeIsPresent(qg.qZ context)
		{
			if (context == null || context.gC == null)
				return true;
			if (context.gC.ShipmentExport == null)
				return true;
			return context.gC.ShipmentExport.CurrencyType.Length > 0;
		}
	}
}
