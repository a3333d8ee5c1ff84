/*
 * Connects the freight carrier to the shared transport framework. XpoFreightTransportBroker is the
 * factory the framework asks for this carrier's validator, raters, canceller, tracking service and
 * labels. Label requests branch to a PDF bill of lading or to the ZPL label generator.
 * XpoFreightPackageRater prices one package from the shipment's addresses and the package's
 * weight, dimensions and ship date, and XpoFreightRatingTransactionBuilder builds the same
 * transaction type from loose arguments. XpoFreightServiceInfo fixes the carrier abbreviation and
 * maps free-text units of measure to three-letter handling-unit and package codes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WeltaZo.SpecialServices;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Core;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Exceptions;
using WeltaZo.Integration.Helpers;

namespace WeltaZo.Transport.XpoFreight
{
	/// <summary>
	/// Rates a single package; the service identifiers are resolved once in the constructor and
	/// reused by every CalculateRate call.
	/// </summary>
	internal class XpoFreightPackageRater : WeltaZo.Integration.Transports.CarrierPackageRater
	{
		public XpoFreightPackageRater( WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package )
			: base( shipment, package )
		{
			// The requested service must be a SiteService, since the `as` cast gives null for any
			// other item and the next line reads its members.
			WeltaZo.Integration.DataObjects.Shipping.SiteService siteService = base.Shipment.ShipmentInfo.RequestedService.Item as WeltaZo.Integration.DataObjects.Shipping.SiteService;
			this.serviceInfo = new WeltaZo.Integration.Helpers.ServiceInfo( base.Shipment.SiteName, siteService.CarrierAbbreviation, siteService.SiteServiceCode );
		}

		/// <summary>
		/// Builds a fresh transaction per call from the ship-to street, city, state, postal code
		/// and country, the ship-from country, a fixed United States ISO type, and the package's
		/// actual weight, length, width, height and ship date. The resulting package rate is then
		/// widened to a shipment rate.
		/// </summary>
		protected override WeltaZo.Integration.DataObjects.Rating.PackageRate CalculateRate()
		{
			return new XpoFreightRateTransaction( this.Shipment.SiteName, this.serviceInfo.CarrierAbbreviation, this.serviceInfo.SiteServiceCode, this.Shipment.ShipmentInfo.SiteAccount.SiteAccountName, this.Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, this.Shipment.ShipmentInfo.ShipToAddress.AddressLine1, this.Shipment.ShipmentInfo.ShipToAddress.City, this.Shipment.ShipmentInfo.ShipToAddress.State, this.Shipment.ShipmentInfo.ShipToAddress.PostalCode, this.Shipment.ShipmentInfo.ShipToAddress.CountryName, this.Shipment.ShipmentInfo.ShipFromAddress.CountryName, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.UnitedStates, this.Package.ActualWeight, this.Package.Length, this.Package.Width, this.Package.Height, this.Package.ShipDateTime.Date, null ).ExtendToShipmentRate();
		}

		protected override void RateShipment( WeltaZo.Integration.Transports.ShipmentResults shipmentResults, WeltaZo.Integration.Transports.PackageResults packageResults )
		{
			WeltaZo.Integration.DataObjects.Management.Account account = WeltaZo.Integration.AccountsCache.AccountsCache.Instance.GetSiteAccounts( this.Shipment.SiteName ).GetAccount( this.Shipment.ShipmentInfo.SiteAccount );
			_ = account.AccountProperties.Item;
		}

		/// <summary>
		/// Carries the site name, carrier abbreviation and site service code that CalculateRate
		/// hands to the rate transaction.
		/// </summary>
		protected readonly WeltaZo.Integration.Helpers.ServiceInfo serviceInfo;
	}

	/// <summary>
	/// Package-level voids are always refused: every call throws, whatever the shipment or package
	/// number. The message text and the message number both come from the same message key.
	/// </summary>
	internal class XpoFreightShipmentCanceller : WeltaZo.Integration.Transports.CarrierShipmentCanceller
	{
		public override void Cancel( WeltaZo.Core.Shipment shipment, int packageNumber )
		{
			throw new WeltaZoException( MessageManager.GetMessage( MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed ), MessageManager.GetMessageNumber( MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed ) );
		}
	}

	/// <summary>
	/// Factory the transport layer uses for this carrier; each method returns a new object per
	/// call, so no instance is shared between requests.
	/// </summary>
	internal class XpoFreightTransportBroker : WeltaZo.Integration.Transports.TransportBroker
	{
		public override WeltaZo.Integration.Transports.AccountValidator GetAccountValidator()
		{
			return new XpoFreightAccountValidator();
		}

		public override WeltaZo.SpecialServices.SpecialServiceValidator GetSpsValidator( WeltaZo.SpecialServices.SpecialServiceValidatorContext context )
		{
			return new XpoFreightSpecialServiceValidator( context );
		}

		public override WeltaZo.Integration.Transports.ErrorListGenerator GetErrorListGenerator()
		{
			return new XpoFreightErrorListGenerator();
		}

		public override WeltaZo.Integration.Transports.PackageRater GetPackageRater( WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package )
		{
			return new XpoFreightPackageRater( shipment, package );
		}

		public override WeltaZo.Integration.Transports.ShipmentRater GetShipmentRater( WeltaZo.Core.Shipment shipment )
		{
			return new XpoFreightShipmentRater( shipment );
		}

		/// <summary>
		/// Bill-of-lading requests produce a PDF; every other label type goes through the ZPL
		/// generator.
		/// </summary>
		public override WeltaZo.Integration.DataObjects.Shipping.PackageLabel GenerateLabel( WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.DataObjects.Shipping.LabelType labelType )
		{
			bool flag = labelType == WeltaZo.Integration.DataObjects.Shipping.LabelType.Bol;
			PackageLabel result;
			if ( flag )
			{
				BolGenerator bolGenerator = new BolGenerator();
				// The bill of lading is keyed by site, order number and shipment number with a
				// fixed final argument of 1, so it does not depend on which package was passed.
				// The package is only attached to the result.
				byte[] label = bolGenerator.GenerateBol( shipment.SiteName, shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber, shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber, 1 );
				result = new PackageLabel
				{
					Encoding = LabelEncoding.PdfGraphic,
					PackageIdentifier = package.PackageIdentifier,
					Label = label,
					LabelType = LabelType.Bol,
					Package = package
				};
			}
			else
			{
				XpoFreightLabelGenerator labelGenerator = new XpoFreightLabelGenerator( shipment, package );
				// A new generator is built for each call, so the label reflects the shipment as it
				// is now; CreatePackageLabel wraps the ZPL text with the package identifier.
				result = this.CreatePackageLabel( package.PackageIdentifier, labelGenerator.GenerateZpl() );
			}
			return result;
		}

		public override WeltaZo.Integration.Transports.ShipmentCanceller GetShipmentCanceller()
		{
			return new XpoFreightShipmentCanceller();
		}

		public override WeltaZo.Integration.Transports.TrackingService GetTrackingService()
		{
			return new XpoFreightTrackingService();
		}
	}

	/// <summary>
	/// Lets generic rating code create this carrier's rate results and transactions without knowing
	/// their concrete types.
	/// </summary>
	internal class XpoFreightRatingTransactionBuilder : WeltaZo.Integration.Transports.RatingTransactionBuilder
	{
		/// <summary>
		/// Wraps the service, the special service being rated, the rate and the full special
		/// service list into this carrier's rate result type.
		/// </summary>
		public override WeltaZo.Integration.Transports.RateShipment CreateRateShipment( WeltaZo.Integration.DataObjects.Rating.ServiceInfo serviceInfo, WeltaZo.Integration.Transports.SpecialServiceInfo specialServiceInfo, WeltaZo.Integration.DataObjects.Rating.PackageRate rate, List< WeltaZo.Integration.Transports.SpecialServiceInfo > specialServiceInfoList )
		{
			return new XpoFreightRateShipment( serviceInfo, specialServiceInfo, rate, specialServiceInfoList );
		}

		public override WeltaZo.Integration.Transports.PackageRateTransaction Populate( string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName, string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry, WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, string freightClass, string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue, bool isResidential, bool isSaturdayDelivery )
		{
			// The ship-to country is passed for both the ship-to and the ship-from country, and
			// the final transaction argument is null, as in CalculateRate.
			return new XpoFreightRateTransaction( siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, null );
		}
	}

	/// <summary>
	/// Service description with a fixed carrier abbreviation, so callers supply only the site name
	/// and the service code.
	/// </summary>
	internal class XpoFreightServiceInfo : WeltaZo.Integration.Helpers.ServiceInfo
	{
		/// <summary>
		/// Only the service's SiteServiceCode is used; the abbreviation always comes from the
		/// literal in the base call.
		/// </summary>
		public XpoFreightServiceInfo( string siteName, WeltaZo.Integration.DataObjects.Shipping.SiteService service )
			: base( siteName, "Xpo", service.SiteServiceCode )
		{
		}

		public XpoFreightServiceInfo( string siteName, string siteServiceCode )
			: base( siteName, "Xpo", siteServiceCode )
		{
		}

		/// <summary>
		/// Returns a new two-element array on each read: the fuel surcharge and the additional fees
		/// descriptions. The hazardous materials description is not in it.
		/// </summary>
		public IEnumerable< string > IncludedChargeDescriptions
		{
			get
			{
				return new string[]
				{
					XpoFreightServiceInfo.ChargeDescriptions.FuelSurcharge,
					XpoFreightServiceInfo.ChargeDescriptions.AdditionalFeesAndCharges
				};
			}
		}

		/// <summary>
		/// Maps a unit of measure to a handling-unit code by its first character after trimming.
		/// The test is case-sensitive and the input is not upper-cased, so 'Pallet' gives PLT but
		/// 'pallet' falls through. Null, blank or unmatched input gives OTH, and since P, S, L, C
		/// and T are distinct, the order of the checks does not change the result.
		/// </summary>
		public static string GetHandlingUnitType( string unitOfMeasure )
		{
			bool flag = !string.IsNullOrWhiteSpace( unitOfMeasure );
			if ( flag )
			{
				string text = unitOfMeasure.Trim();
				bool flag2 = text.StartsWith( "P" );
				if ( flag2 )
				{
					return "PLT";
				}
				bool flag3 = text.StartsWith( "S" );
				if ( flag3 )
				{
					return "SKD";
				}
				bool flag4 = text.StartsWith( "L" );
				if ( flag4 )
				{
					return "LOO";
				}
				bool flag5 = text.StartsWith( "C" );
				if ( flag5 )
				{
					return "CBY";
				}
				bool flag6 = text.StartsWith( "T" );
				if ( flag6 )
				{
					return "TOT";
				}
			}
			return "OTH";
		}

		/// <summary>
		/// Maps a unit of measure to a package code by exact match after trimming and upper-casing.
		/// Each code accepts itself, its singular word and its plural, so ' cartons ' becomes CTN.
		/// Null, blank or unmatched input defaults to PCS.
		/// </summary>
		public static string GetPackageType( string unitOfMeasure )
		{
			bool flag = !string.IsNullOrWhiteSpace( unitOfMeasure );
			if ( flag )
			{
				string unit = unitOfMeasure.Trim().ToUpper();
				bool flag2 = unit == "BAG" || unit == "BAGS";
				if ( flag2 )
				{
					return "BAG";
				}
				bool flag3 = unit == "BAL" || unit == "BALE" || unit == "BALES";
				if ( flag3 )
				{
					return "BAL";
				}
				bool flag4 = unit == "BAR" || unit == "BARREL" || unit == "BARRELS";
				if ( flag4 )
				{
					return "BAR";
				}
				bool flag5 = unit == "BDL" || unit == "BUNDLE" || unit == "BUNDLES";
				if ( flag5 )
				{
					return "BDL";
				}
				bool flag6 = unit == "BIN" || unit == "BINS";
				if ( flag6 )
				{
					return "BIN";
				}
				bool flag7 = unit == "BOX" || unit == "BOXES";
				if ( flag7 )
				{
					return "BOX";
				}
				bool flag8 = unit == "BSK" || unit == "BASKET" || unit == "BASKETS";
				if ( flag8 )
				{
					return "BSK";
				}
				bool flag9 = unit == "BUN" || unit == "BUNCH" || unit == "BUNCHES";
				if ( flag9 )
				{
					return "BUN";
				}
				bool flag10 = unit == "CAB" || unit == "CABINET" || unit == "CABINETS";
				if ( flag10 )
				{
					return "CAB";
				}
				bool flag11 = unit == "CAN" || unit == "CANS";
				if ( flag11 )
				{
					return "CAN";
				}
				bool flag12 = unit == "CAR" || unit == "CARRIER" || unit == "CARRIERS";
				if ( flag12 )
				{
					return "CAR";
				}
				bool flag13 = unit == "CAS" || unit == "CASE" || unit == "CASES";
				if ( flag13 )
				{
					return "CAS";
				}
				bool flag14 = unit == "CBY" || unit == "CARBOY" || unit == "CARBOYS";
				if ( flag14 )
				{
					return "CBY";
				}
				bool flag15 = unit == "CON" || unit == "CONTAINER" || unit == "CONTAINERS";
				if ( flag15 )
				{
					return "CON";
				}
				bool flag16 = unit == "CRT" || unit == "CRATE" || unit == "CRATES";
				if ( flag16 )
				{
					return "CRT";
				}
				bool flag17 = unit == "CSK" || unit == "CASK" || unit == "CASKS";
				if ( flag17 )
				{
					return "CSK";
				}
				bool flag18 = unit == "CTN" || unit == "CARTON" || unit == "CARTONS";
				if ( flag18 )
				{
					return "CTN";
				}
				bool flag19 = unit == "CYL" || unit == "CYLINDER" || unit == "CYLINDERS";
				if ( flag19 )
				{
					return "CYL";
				}
				bool flag20 = unit == "DRM" || unit == "DRUM" || unit == "DRUMS";
				if ( flag20 )
				{
					return "DRM";
				}
				bool flag21 = unit == "LOO" || unit == "LOOSE" || unit == "LOOSES";
				if ( flag21 )
				{
					return "LOO";
				}
				bool flag22 = unit == "OTH" || unit == "OTHER" || unit == "OTHERS";
				if ( flag22 )
				{
					return "OTH";
				}
				// PAL is matched by the pail words here; the pallet words map to PLT further down.
				bool flag23 = unit == "PAL" || unit == "PAIL" || unit == "PAILS";
				if ( flag23 )
				{
					return "PAL";
				}
				bool flag24 = unit == "PCS" || unit == "PIECE" || unit == "PIECES";
				if ( flag24 )
				{
					return "PCS";
				}
				bool flag25 = unit == "PKG" || unit == "PACKAGE" || unit == "PACKAGES";
				if ( flag25 )
				{
					return "PKG";
				}
				// Pipeline also matches the two-word spelling with a space, singular and plural.
				bool flag26 = unit == "PLN" || unit == "PIPELINE" || unit == "PIPELINES" || unit == "PIPE LINE" || unit == "PIPE LINES";
				if ( flag26 )
				{
					return "PLN";
				}
				bool flag27 = unit == "PLT" || unit == "PALLET" || unit == "PALLETS";
				if ( flag27 )
				{
					return "PLT";
				}
				bool flag28 = unit == "RCK" || unit == "RACK" || unit == "RACKS";
				if ( flag28 )
				{
					return "RCK";
				}
				bool flag29 = unit == "REL" || unit == "REEL" || unit == "REELS";
				if ( flag29 )
				{
					return "REL";
				}
				bool flag30 = unit == "ROL" || unit == "ROLL" || unit == "ROLLS";
				if ( flag30 )
				{
					return "ROL";
				}
				bool flag31 = unit == "SKD" || unit == "SKID" || unit == "SKIDS";
				if ( flag31 )
				{
					return "SKD";
				}
				bool flag32 = unit == "SPL" || unit == "SPOOL" || unit == "SPOOLS";
				if ( flag32 )
				{
					return "SPL";
				}
			}
			return "PCS";
		}

		/// <summary>
		/// Charge description texts used by this service; IncludedChargeDescriptions returns the
		/// first two of them.
		/// </summary>
		internal class ChargeDescriptions
		{
			public static string FuelSurcharge = "Fuel Surcharge";

			public static string AdditionalFeesAndCharges = "Additional Fees and Charges";

			public static string HazardousMaterials = "Hazardous Materials";
		}
	}
}
