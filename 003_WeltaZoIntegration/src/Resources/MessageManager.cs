/*
 * Holds a fixed table of message templates, each paired with a number, and looks them up by key.
 * The static constructor fills a private string-keyed dictionary once, before any static method of
 * the class runs, and nothing writes to it afterwards. GetMessageNumber and the no-argument
 * GetMessage turn the MessageKey into a string with ToString, reject unknown keys with
 * InvalidOperationException, and return the stored number or the raw template. The overloads that
 * take arguments all lead into the params overload, which fetches the raw template and fills its
 * {0}-style placeholders with string.Format.
 */
using System;
using System.Collections.Generic;

namespace WeltaZo.Integration.Resources {
    /// <summary>
    /// A class for managing messages from the Integration project. A single message, with its text and number,
    /// is accessible by message key.
    /// </summary>
    public sealed class MessageManager {
		/// <summary>
		/// Maps each dotted key string to its Message, which holds the template text and its
		/// number. The dictionary uses the default string comparer, so lookups are ordinal and
		/// case-sensitive. The text produced by MessageKey.ToString() must match a key here
		/// character for character, including any spaces. The field is private and is written only
		/// in the static constructor, so after type initialization it is only read.
		/// </summary>
		private static Dictionary<String, Message> list = new Dictionary<string, Message>();

        /// <summary>
        /// Runs once, before the first call to any static method of this class, and registers every
        /// template. Dictionary.Add throws ArgumentException when a key is already present. Thrown
        /// from a static constructor, that becomes a TypeInitializationException, and every later
        /// use of MessageManager fails the same way, so each key added here must be new. The order
        /// of the Add calls has no effect on lookups. A template that needs a literal brace must
        /// write it as {{ or }}, or formatting it through the params overload throws
        /// FormatException.
        /// </summary>
        static MessageManager() {
			// The only Feedback entry; it reports a success with no results but is fetched through
			// the same methods as the error entries. Entries whose text has no {n} placeholder
			// return the same text from every GetMessage overload, because string.Format ignores
			// arguments that no placeholder refers to.
			list.Add("Feedback.SuccessNoResults", new Message("The operation completed successfully. No results found.", 1));
			// Takes one argument. GetMessage(key, "Carrier") yields "Carrier not found." Calling
			// the no-argument GetMessage instead returns the literal "{0} not found." with the
			// braces left in place.
			list.Add("Exceptions.NotFound", new Message("{0} not found.", 2));
			// The one entry in this table with a negative number; GetMessageNumber returns -1 for
			// it exactly as stored.
			list.Add("Exceptions.UnexpectedException", new Message("The operation was not completed. An unexpected error occurred.", -1));
			
			// The two license entries take no arguments. Because string.Format ignores unused
			// arguments, extra values passed through the params overload simply do not appear in
			// the result.
			list.Add("Exceptions.LicenseNotValid", new Message("WeltaZo license is not valid.", 109));
			list.Add("Exceptions.LicenseExpired", new Message("WeltaZo license has expired.", 110));
			// Needs two arguments, in order. With ("Carrier A", "Site 1") the result is "Carrier A
			// is not licensed for Site 1". Passing only one argument makes string.Format throw
			// FormatException, because nothing fills index 1.
			list.Add("Exceptions.CarrierNotLicensed", new Message("{0} is not licensed for {1}", 108));
			// The carrier module, configuration setting and IsNotValid entries each take one
			// argument for {0}; the rest of each sentence is fixed text.
			list.Add("Exceptions.CarrierModuleNotFound", new Message("Carrier module {0} not found.", 3));
			list.Add("Exceptions.ConfigurationSettingNotFound", new Message("Configuration setting {0} not found.", 4));
			list.Add("Exceptions.IsNotValid", new Message("{0} is not valid.", 5));
			// {0} and {1} are joined by a colon, so ("Site", "Main") becomes "Site: Main is not
			// active." The argument order decides which value lands before the colon.
			list.Add("Exceptions.IsNotActive", new Message("{0}: {1} is not active.", 144));
			list.Add("Exceptions.FailedSchemaValidation", new Message("Failed schema validation.", 6));

			// Management group. The entries that name a site or user put that value in {0}.
			// LicenseNotFound has no placeholder and ignores any arguments it is given.
			list.Add("Exceptions.Management.LicenseNotValid", new Message("License is not valid for site: {0}", 7));
			list.Add("Exceptions.Management.LicenseNotFound", new Message("A valid license is required and not found.", 8));
			list.Add("Exceptions.Management.SiteLicenseNotFound", new Message("A valid license is required and not found for site: {0}", 9));
			// Needs two site values; the ampersand is ordinary text for string.Format. ("A", "B")
			// yields "Sites: A & B not valid within a request."
			list.Add("Exceptions.Management.SiteMismatch", new Message("Sites: {0} & {1} not valid within a request.", 10));
			list.Add("Exceptions.Management.SiteNotFound", new Message("Site: {0} not found.", 11));
			list.Add("Exceptions.Management.UserNotFound", new Message("UserName: {0} not found.", 12));
			// Two arguments: the kind of item, then its identifier, separated by a colon.
			// ("Carrier", "C1") gives "Carrier: C1 already exists." ItemDoesNotExist on the next
			// line takes the same two values in the same order.
			list.Add("Exceptions.Management.ItemAlreadyExists", new Message("{0}: {1} already exists.", 13));
			list.Add("Exceptions.Management.ItemDoesNotExist", new Message("{0}: {1} does not exist.", 14));
			// The five CannotBeDeleted entries share one pattern: a single argument identifying
			// the item goes into {0}, and the reason after it is fixed text.
			list.Add("Exceptions.Management.SiteCannotBeDeleted", new Message("Site: {0} cannot be deleted. At least one shipment is present.", 15));
			list.Add("Exceptions.Management.CarrierCannotBeDeleted", new Message("Carrier: {0} cannot be deleted. At least one shipment is present.", 16));
			list.Add("Exceptions.Management.ServiceCannotBeDeleted", new Message("Service: {0} cannot be deleted. At least one shipment is present.", 17));
			list.Add("Exceptions.Management.SpecialServiceCannotBeDeleted", new Message("SpecialService: {0} cannot be deleted. At least one shipment is present.", 18));
			list.Add("Exceptions.Management.AccountCannotBeDeleted", new Message("Account: {0} cannot be deleted. At least one shipment is present.", 107));

			// Parameter checks. Mismatched needs two names, one for {0} and one for {1}; Required
			// and MustBeGreaterThanZero each need one.
			list.Add("Exceptions.Parameters.Mismatched", new Message("{0} & {1} are required and do not match.", 19));
			list.Add("Exceptions.Parameters.Required", new Message("{0} is required.", 20));
			list.Add("Exceptions.Parameters.MustBeGreaterThanZero", new Message("{0} must be greater than zero.", 21));
			// Two arguments: the field name, then the limit. ("Reference", 35) gives "Reference
			// exceeds the maximum length of 35 characters." string.Format applies the current
			// culture, which changes the output only for values such as decimals that cultures
			// write differently.
			list.Add("Exceptions.Parameters.ExceedsMaxLength", new Message("{0} exceeds the maximum length of {1} characters.", 106));

			// Closing group. All but two entries end with a single {0} that receives extra detail,
			// so the caller supplies one argument. NoTrackingNumbersFound and
			// ClosingSubsetNotSupported have no placeholder.
			list.Add("Exceptions.Closing.ClosingTrackingNumbersNotValid", new Message("Tracking Numbers cannot be closed. {0}", 189));
			// Only {0} is read, so a caller reporting several carriers or sites must join them
			// into one string first. Any further arguments would be silently dropped.
			list.Add("Exceptions.Closing.ClosingTrackingNumbersMultipleCarriers", new Message("All tracking numbers must be for the requested carrier. Multiple carriers found {0}", 277));
			list.Add("Exceptions.Closing.ClosingTrackingNumbersCarrierMismatch", new Message("All tracking number must be for the requested carrier {0}", 278));
			list.Add("Exceptions.Closing.ClosingTrackingNumbersMultipleSites", new Message("All tracking numbers must be for the requested site. Multiple sites found {0}", 279));
			list.Add("Exceptions.Closing.ClosingTrackingNumbersSiteMistmatch", new Message("All tracking number must be for the requested site {0}", 280));		
			list.Add("Exceptions.Closing.ClosingTrackingNumbersNoTrackingNumbersFound", new Message("No tracking numbers found.", 281));
			list.Add("Exceptions.Closing.ClosingTrackingNumbersUnexpectedError", new Message("Unable to close tracking numbers. {0}", 282));
			list.Add("Exceptions.Closing.ClosingSubsetNotSupported", new Message("Carrier does not support subset close operations. Close by account.", 188));
		
			// Rating limits: each of the six entries from here on takes the limit value in {0}.
			// Because string.Format uses the current culture, a decimal limit such as 0.5 renders
			// as 0,5 under a culture that uses a comma as the decimal separator.
			list.Add("Exceptions.Rating.PackageWeightDoesNotMeetMinimum", new Message("Package weight does not meet the minimum of {0} lbs.", 230));
			list.Add("Exceptions.Rating.PackageWeightExceedsMaximum", new Message("Package weight exceeds the maximum of {0} lbs.", 22));
			// The height, width, length and length-plus-girth entries put no unit after {0}. If a
			// unit should appear, it has to be part of the argument text.
			list.Add("Exceptions.Rating.PackageHeightExceedsMaximum", new Message("Package height exceeds the maximum of {0}.", 23));
			list.Add("Exceptions.Rating.PackageWidthExceedsMaximum", new Message("Package width exceeds the maximum of {0}.", 24));
			list.Add("Exceptions.Rating.PackageLengthExceedsMaximum", new Message("Package length exceeds the maximum of {0}.", 25));
			list.Add("Exceptions.Rating.PackageLengthPlusGirthExceedsMaximum", new Message("Package length plus girth exceeds the maximum of {0}.", 26));
			// The three package dimension rules and the origin entry at the end of this group are
			// fixed text. Only the destination entry takes an argument.
			list.Add("Exceptions.Rating.Package.LengthMustBeLongest", new Message("Length must be package longest dimension.", 27));
			list.Add("Exceptions.Rating.Package.HeightCannotBeZero", new Message("Height cannot be 0 when all other dimensions contain values.", 28));
			list.Add("Exceptions.Rating.Package.WidthCannotBeZero", new Message("Width cannot be 0 when all other dimensions contain values.", 29));
			// The argument goes inside the parentheses: ("Ground") gives "Carrier and/or service
			// (Ground) is not available to destination".
			list.Add("Exceptions.Rating.CarrierServiceNotAvailableToDestination", new Message("Carrier and/or service ({0}) is not available to destination", 30));
			list.Add("Exceptions.Rating.CarrierServiceNotAvaialbleFromOrigin", new Message("Carrier and/or service is not available from origin", 249));
			
			// Shipping group. Templates that name an order, shipment and package take them in that
			// order as {0}, {1} and {2}. On PackageNotFound, GetMessage(key, "SO1", "2", "3")
			// gives "Package not found. Order: SO1 Shipment: 2 Package: 3". Swapping the arguments
			// swaps the labels they appear under.
			list.Add("Exceptions.Shipping.ShippingServiceRequired", new Message("ShippingService is required. Order: {0} Shipment: {1}", 42));
			list.Add("Exceptions.Shipping.ShippingServiceRequiredForSpecialService", new Message("ShippingService is required in order to add a special service.", 91));
			list.Add("Exceptions.Shipping.ShipmentNotFound", new Message("Shipment not found. Order: {0} Shipment: {1}", 31));
			list.Add("Exceptions.Shipping.PackageNotFound", new Message("Package not found. Order: {0} Shipment: {1} Package: {2}", 32));
			// Takes only the order number, at {0}; the template ends with a space after it, and
			// formatting keeps that space.
			list.Add("Exceptions.Shipping.OrderAlreadyExistsDuplicateNotPermitted", new Message("Order already exists and duplicates not permitted. Order: {0} ", 33));
			list.Add("Exceptions.Shipping.ShipmentAlreadyExists", new Message("Shipment already exists. Order: {0} Shipment: {1}", 34));
			list.Add("Exceptions.Shipping.PackageAlreadyExists", new Message("Package already exists. Order: {0} Shipment: {1} Package: {2}", 35));
			// A single {0} names the item that blocks the change; the word "exists" follows it.
			list.Add("Exceptions.Shipping.ServiceCannotBeAlteredItemExists", new Message("Shipment cannot be altered. {0} exists", 43));
			list.Add("Exceptions.Shipping.ShipmentCannotBeAltered", new Message("Shipment cannot be altered. At least one package has been shipped or closed. Order: {0} Shipment {1}", 36));
			list.Add("Exceptions.Shipping.PackageCannotBeAltered", new Message("Package cannot be altered once it has been shipped or closed. Order: {0} Shipment: {1} Package: {2}", 37));
			// The only template in this table with four placeholders, {0} to {3}. No fixed-arity
			// overload takes four values, so a call such as GetMessage(key, order, part, line,
			// package) goes straight to the params overload in its expanded form.
			list.Add("Exceptions.Shipping.PackageCommodityAlreadyExists", new Message("Package commodity already exists. Sales Order: {0} Part Number: {1} Invoice Line Number: {2} Package: {3}", 41));
            // Takes the account in {0}.
            list.Add("Exceptions.Shipping.CloseFailed", new Message("A failure occured closing the account {0}", 38));
            list.Add("Exceptions.Shipping.SiteAccountNameOrNumberRequired", new Message("Site account name or site account number is required.", 39));
            list.Add("Exceptions.Shipping.DeleteFailed", new Message("A failure occured deleting the shipment. Order: {0} Shipment: {1}", 40));
            // Takes order, shipment and package, in the same order as the entries above.
            list.Add("Exceptions.Shipping.VoidPackageFailed", new Message("A failure occured voiding the package. Check the shipment and package status fields. Order: {0} Shipment: {1}, Package: {2}", 86));
			// Three arguments in this order: the special service, the type that was given, and the
			// type that was expected.
			list.Add("Exceptions.Shipping.SpecialServiceTypeIsNotValid", new Message("Special Service: {0} Type: {1} is not valid. Expected type: {2}", 83));
			
            // These entries, up to and including the two label entries, also expect order,
            // shipment and package as {0}, {1} and {2}.
            list.Add("Exceptions.Shipping.PackageTrackingNumberAlreadyAssigned", new Message("Tracking number already assigned.Order: {0} Shipment: {1} Package: {2}", 103));
            list.Add("Exceptions.Shipping.PackageShipPubRateAlreadyAssigned", new Message("Tracking number already assigned.Order: {0} Shipment: {1} Package: {2}", 104));
            list.Add("Exceptions.Shipping.PackageShipNegRateAlreadyAssigned", new Message("Tracking number already assigned.Order: {0} Shipment: {1} Package: {2}", 105));
            list.Add("Exceptions.Shipping.PackageLabelNotAvailable", new Message("Package label not available. Package may not have been shipped. Order: {0} Shipment: {1} Package: {2}", 122));
			list.Add("Exceptions.Shipping.PackageLabelNotAvailableAfterClose", new Message("Package label not available after close. Order: {0} Shipment: {1} Package: {2}", 122));
            // The freight, pro number and special-service entries up to the service map group take
            // no arguments.
            list.Add("Exceptions.Shipping.FreightRatingRequiresBillOfLading", new Message("Freight rating for this account requires Bill Of Lading items.", 147));
            list.Add("Exceptions.Shipping.FreightRatingRequiresFreightClass", new Message("Freight rating requires a freight class for each item.", 148));
			list.Add("Exceptions.Shipping.PronumberConfigurationNotComplete", new Message("Pro number is required and missing account configuration values.", 234));
			list.Add("Exceptions.Shipping.CreateShipmentSpecialServicesFailed", new Message("Request could not be completed. Unable to set shipment special services.", 187));
			
			// Lookups must use these keys exactly as written, every segment included, because the
			// dictionary compares whole strings. Each of the two entries takes one argument at
			// {0}.
			list.Add("Exceptions.ServiceMap.ServiceMap.ServiceNotFound", new Message("Service Map not found for {0}", 235));
			list.Add("Exceptions.ServiceMap.ServiceMap.ServiceElementNotFound", new Message("Service Map element not found for {0}", 236));

			// From here on, the Validation entries carry no placeholders except the two
			// special-service combination rules and NotValidForRequestedService. The formatted
			// overloads therefore return the rest unchanged.
			list.Add("Exceptions.Validation.BillOfLading.IsRequired", new Message("This shipment requires a Bill Of Lading", 167));
			list.Add("Exceptions.Validation.BillOfLading.FreightUnitRequired", new Message("This shipment requires Bill Of Lading freight units", 303));
			list.Add("Exceptions.Validation.BillOfLading.FreightItemRequired", new Message("This shipment requires Bill Of Lading freight items", 304));
			list.Add("Exceptions.Validation.BillOfLading.FreightItemFreightUnitRequired", new Message("This shipment requires Bill Of Lading freight items have a freight unit assignment", 305));
			
			// ShipmentExport entries are fixed sentences. The conditions they quote, such as
			// filing statuses, codes and length ranges, are text only, and nothing in this class
			// checks them.
			list.Add("Exceptions.Validation.ShipmentExport.IsRequired", new Message("This shipment requires a Shipment Export", 44));
			list.Add("Exceptions.Validation.ShipmentExport.CurrencyTypeIsRequired", new Message("Shipment Export requires currency type. Package Commodity value is greater then 0", 45));
			list.Add("Exceptions.Validation.ShipmentExport.DocumentTypeIsRequired", new Message("Document type is required when IsDocumentsOnly", 46));
			list.Add("Exceptions.Validation.ShipmentExport.CommercialInvoiceTypeIsRequired", new Message("Commercial Invoice Type is required when not IsDocumentsOnly", 47));
			list.Add("Exceptions.Validation.ShipmentExport.ExportInformationCodeIsRequired", new Message("Export Information Code is required for the current AESFilingStatus", 48));
			list.Add("Exceptions.Validation.ShipmentExport.ExporterIdentificationNumberIsRequired", new Message("Exporter Identification is required for the current AESFilingStatus", 49));
			list.Add("Exceptions.Validation.ShipmentExport.CommercialInvoiceDestControlStatementIsRequired", new Message("Commercial Invoice Destination Control Statement is required.", 50));
			list.Add("Exceptions.Validation.ShipmentExport.CommodityOriginTypeIsRequired", new Message("Commodity Origin Type is required.", 51));
			list.Add("Exceptions.Validation.ShipmentExport.AESTransNumberIsRequired", new Message("AES Transaction Number is required.", 52));
			list.Add("Exceptions.Validation.ShipmentExport.AESTransNumberLengthRange", new Message("AES Transaction Number must be 2-28 characters.", 253));
			list.Add("Exceptions.Validation.ShipmentExport.CommoditiyOriginCountryIsRequired", new Message("Commodity Origin Country Name is required.", 53));
			list.Add("Exceptions.Validation.ShipmentExport.OutboundIdentificationNumberIsRequired", new Message("Shipment export requires a sender or exporter identification number.", 55));
			
			list.Add("Exceptions.Validation.ShipmentExport.ExportReasonCodeMustBeValid", new Message("Shipment export reason is invalid", 186));
			list.Add("Exceptions.Validation.ShipmentExport.MovementReferenceNumberFormat", new Message("Movement Reference Number format is not valid", 237));
			list.Add("Exceptions.Validation.ShipmentExport.DescriptionOfGoodsRequired", new Message("Shipment export requires and description of goods", 239));
			
			
			// Any value quoted inside these messages is part of the wording only. This class does
			// not derive it from anywhere, so it stays the same unless the template itself is
			// edited.
			list.Add("Exceptions.Validation.ShipmentExport.DALSALORPowerOfAttorneyStatusIsValid", new Message("DALSALOR Power of Attorney Status must be 01 or 02", 190));
			list.Add("Exceptions.Validation.ShipmentExport.DALSALORPowerOfAttorneyStatusIsRequired", new Message("DALSALOR Power of Attorney must be 01 or 02 when AESFilingStatus is U", 191));
			list.Add("Exceptions.Validation.ShipmentExport.AESExceptionCodeRule", new Message("AES Exemption Legend is required when AES Filing Status = X", 192));
			
			list.Add("Exceptions.Validation.ShipmentExport.UtlimateConsigneeTypeIsValid", new Message("Ultimate Consignee Type must be D, G, O, or R", 193));
			list.Add("Exceptions.Validation.ShipmentExport.UltimateConsigneeTypeRequired", new Message("Ultimate Consignee Type is required when AES Filing Status is E, U or W", 194));
			
			list.Add("Exceptions.Validation.ShipmentExport.USStateOriginCodeRequired", new Message("US State of Origin Code is required when SED is required", 195));
			list.Add("Exceptions.Validation.ShipmentExport.InbondCodeIsValid", new Message("Inbond Code must be 01 or 02", 196));
			list.Add("Exceptions.Validation.ShipmentExport.InbondCodeIsRequired", new Message("Inbond Code must be 67 or 68 when FTZ Identifier is present", 197));
			list.Add("Exceptions.Validation.ShipmentExport.InbondNumberIsRequired", new Message("Inbond Number if required when Inbond Code is 67 or 68", 198));
			list.Add("Exceptions.Validation.ShipmentExport.FtzIdentifierIsRequired", new Message("FTZ Identifier is required", 199));
			list.Add("Exceptions.Validation.ShipmentExport.DDTCCategoryCodeRequired", new Message("DDTC Category Code is required for State Department License shipments", 200));
			list.Add("Exceptions.Validation.ShipmentExport.DDTCEligiblePartyCertificationIndRequired", new Message("DDTC Eligible Party Indicator is required for State Department License shipments", 201));
			list.Add("Exceptions.Validation.ShipmentExport.DDTCRegistrationNumRequired", new Message("DDTC Registration Number is ", 202));
			list.Add("Exceptions.Validation.ShipmentExport.DomesticForeignIndicatorIsValid", new Message("Domestic Foreign Indicator must be F or D", 203));
			list.Add("Exceptions.Validation.ShipmentExport.DomesticForeignIndicatorRequired", new Message("Domestic Foreign Indicator is required for SED Shipments", 204));
			list.Add("Exceptions.Validation.ShipmentExport.DDTCQuantityRequired", new Message("DDTC Quantity is required for State Department License shipments", 205));
			list.Add("Exceptions.Validation.ShipmentExport.DDTCUnitOfMeasureRequired", new Message("DDTC Unit of Measure is required for State Department License shipments", 206));
			list.Add("Exceptions.Validation.ShipmentExport.DDTCSignificantMilitaryEquipmentIndicatorIsValid", new Message("DDTC Significant Military Equipment Indicator must be N or Y", 207));
			list.Add("Exceptions.Validation.ShipmentExport.DDTCSignificantMilitaryEquipmentIndicatorRequired", new Message("DDTC Significant Military Equipment Indicator is required for State Department License shipments", 208));
			list.Add("Exceptions.Validation.ShipmentExport.LicenseTypeRequired", new Message("License Type is required when AES Filing Status is E or U", 209));

			// Hazmat packaging and transport mode entries. The sample after "i.e." is literal
			// text, not a placeholder.
			list.Add("Exceptions.Validation.PackageHazmat.HazmatPackagingTypeAndGroupIsRequired", new Message("Packaging Type and Quantity is Required.  i.e. 1 FIBERBOARD BOX", 227));
			list.Add("Exceptions.Validation.PackageHazmat.TransportationModeIsRequired", new Message("Transportation Mode is Required (Ground, Passenger Aircraft, Cargo Aircraft Only", 228));

			// The packaging-type entries spell their required dimensions and weight into the text.
			// Apart from the message number, this class holds no numeric values for them.
			list.Add("Exceptions.Validation.Package.DALSALORPackagingSmallBoxDimensions", new Message("DALSALOR Packaging Type - Small Box requires 13x11x2 dimensions", 211));
			list.Add("Exceptions.Validation.Package.DALSALORPackagingMediumBoxDimensions", new Message("DALSALOR Packaging Type - Medium Box requires 16x11x3 dimensions", 212));
			list.Add("Exceptions.Validation.Package.DALSALORPackagingLargeBoxDimensions", new Message("DALSALOR Packaging Type - Large Box requires 18x13x3 dimensions", 213));
			list.Add("Exceptions.Validation.Package.DALSALORPackagingLargeBoxWeight", new Message("DALSALOR Packaging Type - Large Box weight exceed the maximum of 30 lbs.", 269));
			list.Add("Exceptions.Validation.Package.DALSALORPackagingTubeDimensions", new Message("DALSALOR Packaging Type - Tube requires 38x6x6 dimensions", 214));
			list.Add("Exceptions.Validation.Package.DALSALORPackagingPakDimensions", new Message("DALSALOR Packaging Type - Pak requires 16x13x1 dimensions", 215));

            // PackageCommodity group. None of these entries takes an argument, so GetMessage(key)
            // and the params overload return the same string for them.
            list.Add("Exceptions.Validation.PackageCommodity.IsRequired", new Message("At least one package commodity is required for export shipments", 56));
            list.Add("Exceptions.Validation.PackageCommodity.MaxFiveLineItemsForUspsFormCn22", new Message("Package cannot exceed 5 commodity items for USPS Form CN22", 156));
            list.Add("Exceptions.Validation.PackageCommodity.SingleItemForCombinedUspsFormCn22", new Message("Package can only contain a single commodity for Combined Package Label and USPS Form CN22", 173));
			// Long conditional rules appear here only as wording. The condition itself is
			// evaluated by whatever code chooses this key, not by MessageManager.
			list.Add("Exceptions.Validation.PackageCommodity.CountryOfManufactureIsRequiredForAESFilingStatus", new Message("CountryOfManufacture is required if AESFilingStatus = D (SED Included With Export Documents) or U (SED Prepared by DALSALOR on Shipper's Behalf", 57));
			list.Add("Exceptions.Validation.PackageCommodity.CountryOfManufactureIsRequiredForCOType", new Message("CountryOfManufacture is required if COType = B, D or U", 58));
			list.Add("Exceptions.Validation.PackageCommodity.CountryOfManufactureIsRequiredForValue", new Message("CountryOfManufacture is required value of commodities is equal to 0", 59));
			list.Add("Exceptions.Validation.PackageCommodity.COTypeHarmonizedCodeIsRequired", new Message("HarmonizedCode is required if ShipmentExports.COType = B or N", 60));
			list.Add("Exceptions.Validation.PackageCommodity.LicenseExpirationDateIsRequired", new Message("LicenseExpirationDate is required if LicenseExportNumber is populated (ignore if LicenseExceptionSymbol is used)", 61));
			list.Add("Exceptions.Validation.PackageCommodity.EccnValue", new Message("ECCN is required to be 'EAR99' if LicenseExceptionSymbol = AGR", 62));
			list.Add("Exceptions.Validation.PackageCommodity.ScheduleB1CodeLicenseSymbol", new Message("Schedule B1 Code is required for License Exception Symbol", 121));
			list.Add("Exceptions.Validation.PackageCommodity.SedScheduleB1Code", new Message("Schedule B1 Code is required if SED Required", 120));
			list.Add("Exceptions.Validation.PackageCommodity.SEDLineAmountValue", new Message("SEDLineAmount is required and must be greater than 0 if SED Required", 63));
			list.Add("Exceptions.Validation.PackageCommodity.SedScheduleB1UnitOfMeasure", new Message("SedScheduleB1UnitOfMeasure is required if SED Required ", 64));
			list.Add("Exceptions.Validation.PackageCommodity.SedScheduleB1Quantity", new Message("SedScheduleB1Quantity is required if SED Required ", 65));
			list.Add("Exceptions.Validation.PackageCommodity.SedScheduleB2UnitOfMeasure", new Message("SedScheduleB2UnitOfMeasure is required if SED Required and ScheduleB2Quantity > 0", 66));
			list.Add("Exceptions.Validation.PackageCommodity.SedScheduleB2Quantity", new Message("SedScheduleB2Quantity is required if SED Required and ScheduleB2UOM ", 67));
			list.Add("Exceptions.Validation.PackageCommodity.CommodityWeightSed", new Message("CommodityWeight is required if origin is US or PR and SED REquired", 68));
			list.Add("Exceptions.Validation.PackageCommodity.CommodityWeightCoType", new Message("CommodityWeight is required if origin is US or PR and CoType is 1 (US Certificate of Origin) or 2 (NAFTA Certificate of Origin)", 69));
			list.Add("Exceptions.Validation.PackageCommodity.LicenseInformationIsRequired", new Message("License Number or License Exception Symbol is required if origin is US or PR and AESFilingStatus is D or U", 70));
			list.Add("Exceptions.Validation.PackageCommodity.ScheduleBCodeIsRequired", new Message("Schedule B Code is required if origin is US or PR and AESFilingStatus is D or U", 71));
			list.Add("Exceptions.Validation.PackageCommodity.ScheduleB1UnitOfMeasure", new Message("Schedule B1 unit of measure is not valid", 141));
			list.Add("Exceptions.Validation.PackageCommodity.ScheduleB2UnitOfMeasure", new Message("Schedule B2 unit of measure is not valid", 142));
			list.Add("Exceptions.Validation.PackageCommodity.NetCostCodeRVCBeginDateIsRequied", new Message("Net Cost Code requires an RVC Begin Date", 159));
			list.Add("Exceptions.Validation.PackageCommodity.NetCostCodeRVCEndDateIsRequied", new Message("Net Cost Code requires an RVC End Date", 160));
			list.Add("Exceptions.Validation.PackageCommodity.HarmonizedCodeIsRequired", new Message("Harmonize code is required", 181));
			list.Add("Exceptions.Validation.PackageCommodity.ProducerOfGoodsCodeIsRequired", new Message("Producer of goods code is required", 327));
			list.Add("Exceptions.Validation.PackageCommodity.CountryOfManufactureIsRequired", new Message("Country of manufacture is required", 328));
			list.Add("Exceptions.Validation.PackageCommodity.NetCostCodeIsRequired", new Message("Net cost code is required", 329));
			list.Add("Exceptions.Validation.PackageCommodity.CommodityValueMustBeGreaterThanZero", new Message("Commodity value must be greater than zero", 182));
			list.Add("Exceptions.Validation.PackageCommodity.CommodityQuantityMustBeGreaterThanZero", new Message("Commodity quantity must be greater than zero", 183));
			list.Add("Exceptions.Validation.PackageCommodity.DHLInvoiceLineNumberExceedsMax", new Message("Invoice line number has exceeded the maximum of 200", 184));
			list.Add("Exceptions.Validation.PackageCommodity.CommodityWeightExceedsMax", new Message("Commodity weight has exceeded the maximum", 243));
			list.Add("Exceptions.Validation.PackageCommodity.CommodityValueExceedsMax", new Message("Commodity value or extended value has exceeded the maximum", 242));
			list.Add("Exceptions.Validation.PackageCommodity.MaxItemsForCombinedUspsFormCn22", new Message("Commodity count has exceeded the maximum for Combined USPS Form CN22", 276));
			list.Add("Exceptions.Validation.PackageCommodity.CommodityWeightMustBePoundsOrKilograms", new Message("Commodity weight must be pounds (LBS) or kilograms (KGS)", 313));
			list.Add("Exceptions.Validation.PackageCommodity.CommodityWeightsSmallerThanTotalWeight", new Message("Total weight of all of the commodity items cannot be more than the total weight of the package", 318));
            list.Add("Exceptions.Validation.PackageCommodity.HarmonizedCodeIsRequiredAndMinLength", new Message("At least 6 character Harmonized code for commodity is required.", 325));

			// Package validation entries; these are also free of arguments.
			list.Add("Exceptions.Validation.Package.DimensionLength", new Message("Length must be the largest dimension value.", 72));
		    list.Add("Exceptions.Validation.Package.MaximumPackageCount", new Message("Shipment has reached the maximum number of packages.", 84));
            list.Add("Exceptions.Validation.Package.SpecialServiceOccurence", new Message("Special service may not be applied to both the shipment and a package.", 90));
            list.Add("Exceptions.Validation.Package.SpecialServiceType", new Message("Shipment Special service may not be to a package.", 92));
            list.Add("Exceptions.Validation.Package.SpecialServiceParameter", new Message("Special service has at least one required parameter without a value.", 93));
			list.Add("Exceptions.Validation.Package.SpecialServiceParameterDateValue", new Message("Special service date parameter is not valid.", 258));
			list.Add("Exceptions.Validation.Package.SpecialServiceParameterFormat", new Message("Special service has at least one parameter value with an invalid format.", 176));
            list.Add("Exceptions.Validation.Package.SpecialServiceAvailable", new Message("Special service is not available for the requested shipping service", 94));
			list.Add("Exceptions.Validation.Package.ResidentialDeliveryAvailable", new Message("Residential Delivery is not available for the requested shipping service", 132));
			list.Add("Exceptions.Validation.Package.ResidentialDeliveryDestinationAvailable", new Message("Residential Delivery is not available for the requested shipping service and destination", 165));
			list.Add("Exceptions.Validation.Package.DimensionRequiredLength", new Message("Package dimensions required. Length must be greater than 0", 134));
			list.Add("Exceptions.Validation.Package.DimensionRequiredWidth", new Message("Package dimensions required. Width must be greater than 0", 135));
			list.Add("Exceptions.Validation.Package.DimensionRequiredHeight", new Message("Package dimensions required. Height must be greater than 0", 136));
			list.Add("Exceptions.Validation.Package.MinimumHeightForInternationalFirstClass", new Message("Height must be greater than 4 inches for International First Class Package service", 323));
			list.Add("Exceptions.Validation.Package.LengthLimitsForInternationalFirstClass", new Message("Length must be between 6 and 24 inches for International First Class Package service", 324));
			list.Add("Exceptions.Validation.Package.ProductDetailsRequired", new Message("Product Details special service is required", 216));

			// Transaction failures. Each appends a single {0} at the end for extra detail, so
			// GetMessage(key, "timeout") gives "Shipping transaction could not be completed.
			// timeout".
			list.Add("Exceptions.Shipping.ShippingTransactionCouldNotBeCompleted", new Message("Shipping transaction could not be completed. {0}", 217));
			list.Add("Exceptions.Shipping.RatingTransactionCouldNotBeCompleted", new Message("Rating transaction could not be completed. {0}", 218));
			list.Add("Exceptions.Shipping.VoidingTransactionCouldNotBeCompleted", new Message("Voiding transaction could not be completed. {0}", 219));
			list.Add("Exceptions.Shipping.DLVShipmentHasAlreadyBeenCanceled", new Message("Shipment has already been canceled. {0}", 231));
			list.Add("Exceptions.Shipping.DLVShipmentHasAlreadyBeenReturned", new Message("Shipment has already been returned. {0}", 232));	
			list.Add("Exceptions.Shipping.DLVShipmentHasAlreadyBeenDelivered", new Message("Shipment has already been delivered. {0}", 233));
			list.Add("Exceptions.Shipping.ConfigurationTransactionCouldNotBeCompleted", new Message("Configuration transaction could not be completed. {0}", 220));
			list.Add("Exceptions.Shipping.CloseTransactionCouldNotBeCompleted", new Message("Close transaction could not be completed. {0}", 221));
			list.Add("Exceptions.Shipping.TransmitTransactionCouldNotBeCompleted", new Message("Transmit transaction could not be completed. {0}", 221));
			list.Add("Exceptions.Shipping.TransactionCouldNotBeCompleted", new Message("Transaction could not be completed. {0}", 223));

			// Fixed text with no arguments.
			list.Add("Exceptions.Shipping.PackageLevelVoidNotAllowed", new Message("Individual packages in a shipment may not be voided. Void the shipment, and reprocess each package.", 224));
			list.Add("Exceptions.Validation.Package.ProductPriceValueIsMoney", new Message("Product Details price is invalid", 225));
			
			// A general validation failure with no placeholder. It sits directly under the
			// Validation prefix rather than in a subgroup.
			list.Add("Exceptions.Validation.Failed", new Message("Failed one or more validation rules.", 73));
			
			// Reference address entries for the address kinds named in each key. All of them are
			// fixed text.
			list.Add("Exceptions.Validation.ReferenceAddress.BillingAddressCompanyNameIsRequired", new Message("Company name is required for Billing Address.", 74));
			list.Add("Exceptions.Validation.ReferenceAddress.BillToAddressLine1Required", new Message("Address Line 1 is required for Billing Address.", 244));
			list.Add("Exceptions.Validation.ReferenceAddress.BillToCityRequired", new Message("City is required for Billing Address.", 245));
			list.Add("Exceptions.Validation.ReferenceAddress.BillToPostalCodeRequired", new Message("Postal Code is required for Billing Address.", 246));
			list.Add("Exceptions.Validation.ReferenceAddress.HalCompanyNameRequired", new Message("Company name is required for Hold At Location Address.", 285));
			list.Add("Exceptions.Validation.ReferenceAddress.HalAddressLine1Required", new Message("Address Line 1 is required for Hold At Location Address.", 286));
			list.Add("Exceptions.Validation.ReferenceAddress.HalCityRequired", new Message("City is required for Hold At Location Address.", 287));
			list.Add("Exceptions.Validation.ReferenceAddress.HalStateRequired", new Message("State is required for Hold At Location Address.", 288));
			list.Add("Exceptions.Validation.ReferenceAddress.HalStateNotValid", new Message("Hold At Location Address: State is not valid.", 290));
			list.Add("Exceptions.Validation.ReferenceAddress.HalPostalCodeRequired ", new Message("Postal Code is required for Hold At Location Address.", 289));
			list.Add("Exceptions.Validation.ReferenceAddress.QuantumViewAddressCompanyNameIsRequired", new Message("Company name is required for Quantum View.", 75));
			list.Add("Exceptions.Validation.ReferenceAddress.QuantumViewAddressEmailOrFaxIsRequired", new Message("Email or Fax is required for Quantum View.", 256));

			// PackageHazmat group, all fixed text. Several entries state allowed values, such as
			// regulation indicators, phone number characters or a 0-to-1 range, only in their
			// wording; GetMessage performs no validation.
			list.Add("Exceptions.Validation.PackageHazmat.IsRequired", new Message("Package Hazmat items are required for this shipment.", 76));
			list.Add("Exceptions.Validation.PackageHazmat.ClassDivisionNumberIsRequired", new Message("ClassDivisionNumber is required.", 77));
			list.Add("Exceptions.Validation.PackageHazmat.PackingInstructionsIsRequired", new Message("PackingInstructions is required when RegulationIndicator = IATA.", 78));
			list.Add("Exceptions.Validation.PackageHazmat.PackingTypeIsRequired", new Message("PackagingType is required when RegulationIndicator = IATA.", 79));
			list.Add("Exceptions.Validation.PackageHazmat.EmergencyPhoneNumberIsRequired", new Message("Emergency Phone is required when RegulationIndicator = TDG.", 80));
			list.Add("Exceptions.Validation.PackageHazmat.EmergencyPhoneContactIsRequired", new Message("Emergency Phone Contact is required.", 126));
			list.Add("Exceptions.Validation.PackageHazmat.EmergencyPhoneNumberAndContactMustNotBeEqual", new Message("Emergency Phone Number and Emergency Phone Contact cannot be the same value.", 262));
			list.Add("Exceptions.Validation.PackageHazmat.EmergencyPhoneNumberFormatNotValid", new Message("Emergency Phone Number format is not valid. May only contain numbers, periods, parentheses, dashes, plus signs, and the text ‘EXT’ or ‘OPT’.", 263));
			list.Add("Exceptions.Validation.PackageHazmat.QValueIsRequired", new Message("QValue is required and must be between 0 and 1.", 127));
			list.Add("Exceptions.Validation.PackageHazmat.RegulationIndicatorValueDALSALOR", new Message("Regulation Indicator must contain a valid value of ADR, CFR, IATA or TDG.", 81));
			list.Add("Exceptions.Validation.PackageHazmat.RegulatoryQuantityCodeDALSALOR", new Message("Regulatory Quantity Code is not valid", 326));
			list.Add("Exceptions.Validation.PackageHazmat.RegulationIndicatorValueFDX", new Message("Regulation Indicator is optional. When provided must contain a valid value of IATA, ORM-D.", 82));
            list.Add("Exceptions.Validation.PackageHazmat.SpecialServiceIsRequired", new Message("A special service is required for package containing hazardous materials", 85));
			list.Add("Exceptions.Validation.PackageHazmat.HazamatGroundNotAvailableToDestination", new Message("Ground service for Hazardous Materials is not available to destination", 130));
			list.Add("Exceptions.Validation.PackageHazmat.HazamatItemNotAvailableToDestination", new Message("Hazardous Materials item is not available for shipping to destination country", 180));
			list.Add("Exceptions.Validation.PackageHazmat.HazamatMaximumPackageWeightExceeded", new Message("Maximum weight for package containing hazardous materials has been exceeded", 131));
			list.Add("Exceptions.Validation.PackageHazmat.HazamatItemCountExceeded", new Message("Maximum item count package containing hazardous materials has been exceeded", 162));
			list.Add("Exceptions.Validation.PackageHazmat.HazamatItemRequired", new Message("A hazardous materials item is required", 163));
			list.Add("Exceptions.Validation.PackageHazmat.DangerousGoodsOptionNotAvailableForService", new Message("Dangerous Goods option is not available for the requested shipping service", 226));
			list.Add("Exceptions.Validation.PackageHazmat.DangerousGoodsPackingMethodCombinationRule", new Message("Dangerous Goods cannot be marked as both All-Packed-In-One and Overpack.", 254));
			list.Add("Exceptions.Validation.PackageHazmat.ContentHazmatOptionNotAvailableForService", new Message("Content Hazmat option is not available for the requested shipping service", 315));
            
            // Shipment validation entries. Some of them have similar wording, so callers must
            // choose an entry by its key, never by its text.
            list.Add("Exceptions.Validation.Shipment.SolmerenRatingSiteName", new Message("Site name SOLMEREN Rating is not valid for shipping.", 129));
			list.Add("Exceptions.Validation.Shipment.ShipToDesignation", new Message("Ship to address requires a value for at least one of Company or Contact.", 102));
			list.Add("Exceptions.Validation.Shipment.DestinationCountryName", new Message("Country name is not valid.", 87));
			list.Add("Exceptions.Validation.Shipment.ShipToState", new Message("Ship to state is not valid.", 98));
			list.Add("Exceptions.Validation.Shipment.ShipToPostalCode", new Message("Ship to postal code is not valid.", 99));
			list.Add("Exceptions.Validation.Shipment.ShipToZipCodeFormat", new Message("Ship to zip code is required and must be 5 digits (or 5 digits - 4 digits).", 99));
			list.Add("Exceptions.Validation.Shipment.ShipToPhoneNumber", new Message("Ship to phone number is required.", 100));
			list.Add("Exceptions.Validation.Shipment.ShipToPhoneNumberOrEmail", new Message("Ship to phone number or ship to email is required.", 274));
			list.Add("Exceptions.Validation.Shipment.ShipToContact", new Message("Ship to contact name is required.", 101));
			list.Add("Exceptions.Validation.Shipment.ShipToCity", new Message("Ship to city is not valid.", 119));
			list.Add("Exceptions.Validation.Shipment.ServiceDestination", new Message("Shipping service is not available for the destination.", 138));
			list.Add("Exceptions.Validation.Shipment.ServiceDestinationCountryName", new Message("Shipping service is not available for the destination country.", 88));
			list.Add("Exceptions.Validation.Shipment.SpecialServiceOccurence", new Message("A special service is required for this shipping service.", 89));
			list.Add("Exceptions.Validation.Shipment.SpecialServiceType", new Message("Package Special service may not be to a shipment.", 95));
			list.Add("Exceptions.Validation.Shipment.SpecialServiceParameter", new Message("Special service has at least one required parameter without a value.", 96));
			list.Add("Exceptions.Validation.Shipment.SpecialServiceAvailable", new Message("Special service is not available for the requested shipping service", 97));
			list.Add("Exceptions.Validation.Shipment.SiteServiceCodeFormat", new Message("Site Service Code format is not valid.", 171));
			list.Add("Exceptions.Validation.Shipment.BillingOptionsDestination", new Message("Billing Options value not available for the destination.", 168));
			list.Add("Exceptions.Validation.Shipment.SpecialServiceDestination", new Message("One or more special services are not available for the destination.", 306));
			list.Add("Exceptions.Validation.Shipment.LetterShipmentsMayBeSinglePieceOnly", new Message("Letter shipments may be single piece only.", 178));
			list.Add("Exceptions.Validation.Shipment.ProNumberSequenceFull", new Message("No Pro Number available. Sequence is full and rollover disabled.", 255));
			list.Add("Exceptions.Validation.Shipment.AirWaybillIsRequired", new Message("Airwaybill is required.", 260));
			list.Add("Exceptions.Validation.Shipment.FimAirWaybillLength", new Message("Airwaybill length must be 12 digits.", 261));
			list.Add("Exceptions.Validation.Shipment.DeliveryDetailRequired", new Message("Delivery Detail special service is required.", 299));
			list.Add("Exceptions.Validation.Shipment.DeliveryContactOrShipToCustomerRequired", new Message("Delivery Contact special service or Ship To Customer is required.", 300));
			list.Add("Exceptions.Validation.Shipment.DeliveryContactNameOrShipToContactRequired", new Message("Delivery Contact special service values first and last name or Ship To Contact is required.", 301));
			list.Add("Exceptions.Validation.Shipment.RequireFirstAndLastNameForToAndFrom", new Message("Ship To and Ship From contact name should include both first name and last name.", 319));
			list.Add("Exceptions.Validation.Shipment.POSInternationalAPOPTFASAccountRule", new Message("Destination is not available for account type eVs.", 320));
			list.Add("Exceptions.Validation.Shipment.PayOnUseReturnLabelZip4ValidRule", new Message("Valid ZipPlus4 is required for origin and destination addresses if Include Pay On Use Return Label special service is selected.", 321));
			list.Add("Exceptions.Validation.Shipment.ServiceAvailabelForAccountTypeRule", new Message("Service is not available for eVS accounts.", 322));
            
            // SpecialService validation entries. All are fixed text apart from the two combination
            // rules and NotValidForRequestedService below.
            list.Add("Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination", new Message("Saturday Delivery is not valid for the current service and destination.", 111));
			list.Add("Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceWithReturns", new Message("Saturday Delivery is not valid for the current service with Returns.", 177));
			list.Add("Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForShipDate", new Message("Saturday Delivery is not valid for the requested ship date.", 250));
            list.Add("Exceptions.Validation.SpecialService.NotificationSpecialServiceRequiresValue", new Message("Notification special service is missing a value.", 251));
            // Needs two special-service names. ("A", "B") gives "Special Services A and B cannot
            // be combined."
            list.Add("Exceptions.Validation.SpecialService.MutuallyExclusive", new Message("Special Services {0} and {1} cannot be combined.", 112));
            // Also two names, in order: the service that is present, then the service it requires.
            // ("A", "B") gives "Special Service A must also have Special Service B applied."
            list.Add("Exceptions.Validation.SpecialService.MustOccurTogether", new Message("Special Service {0} must also have Special Service {1} applied.", 113));
            list.Add("Exceptions.Validation.SpecialService.BillReceipientNotValidWithReturns", new Message("Cannot combine Billing Options - Receipient with Returns services", 114));
			list.Add("Exceptions.Validation.SpecialService.BillingOptionsTypeNotValidWithFreightPricing", new Message("Billing Options Type is not valid with DALSALOR Ground Freight Pricing", 143));
			list.Add("Exceptions.Validation.SpecialService.BillThirdPartyShipmentDestinationRule", new Message("Billing Options - Bill Third Party allowed only when the origin and destination pairs are US to US, US to PR, CA to CA, PR to PR, or PR to US.", 164));
            list.Add("Exceptions.Validation.SpecialService.MaxDeclaredValue", new Message("Declared Value exceeds maximum amount", 133));
            list.Add("Exceptions.Validation.SpecialService.MaxDeclaredValueWithShipperRelease", new Message("Declared Value exceeds maximum amount for Shipper Release", 115));
            list.Add("Exceptions.Validation.SpecialService.MaxDeclaredValueWithReturns", new Message("Declared Value exceeds maximum amount for Returns services", 116));
            list.Add("Exceptions.Validation.SpecialService.ContactNameRequired", new Message("Special Service requires a contact name.", 117));
            list.Add("Exceptions.Validation.SpecialService.PhoneNumberRequired", new Message("Special Service requires a phone number.", 118));
            list.Add("Exceptions.Validation.SpecialService.BillToAddressRequired", new Message("Special Service requires a billing address", 123));
            list.Add("Exceptions.Validation.SpecialService.BillToAccountNumberRequired", new Message("Special Service requires account number", 124));
            list.Add("Exceptions.Validation.SpecialService.BillToAccountNumberFormatNotValid", new Message("Billing account number format is not valid", 125));
            list.Add("Exceptions.Validation.SpecialService.BillToAddressStateProvinceNotValid", new Message("Billing address state/province is not valid", 150));
			list.Add("Exceptions.Validation.SpecialService.BillToAddressCountryNotValidForShipment", new Message("Billing address country is not valid for the shipment", 229));
			list.Add("Exceptions.Validation.SpecialService.SensorIdentifierSpecialServiceIsRequired", new Message("Sensor Identifier special service is required", 295));
			list.Add("Exceptions.Validation.SpecialService.SensorIdentifierIDValueFormat", new Message("Sensor Identifier ID value is not valid", 296));
			list.Add("Exceptions.Validation.SpecialService.FreightPricingSpecialServiceIsRequired", new Message("Freight Pricing special service is required", 139));
            list.Add("Exceptions.Validation.SpecialService.FreightPricingNmfcNumberFormat", new Message("Freight Pricing Nmfc number is not valid. Must be 3 to 6 digits", 140));
			list.Add("Exceptions.Validation.SpecialService.UpgFreightPricingNmfcNumberFormat", new Message("Nmfc number is not valid. Must be 4 to 8 digits", 271));
			list.Add("Exceptions.Validation.SpecialService.CommercialInvoiceRemovalNotValidForDestinationCountry", new Message("Commercial Invoice Removal is not valid for the destination country", 145));
			list.Add("Exceptions.Validation.SpecialService.DirectDeliveryOnlyNotValidForDestinationCountry", new Message("Direct Delivery Only is not valid for the destination country", 179));
			list.Add("Exceptions.Validation.SpecialService.DirectToRetailCollectOnDeliveryNotValidForDestinationCountry", new Message("Direct To Retail Shipment COD is not valid for the destination country", 179));
            list.Add("Exceptions.Validation.SpecialService.PaperlessInvoiceNotValidForDestinationCountry", new Message("Paperless Invoice is not valid for the destination country", 146));
            list.Add("Exceptions.Validation.SpecialService.PaperlessNaftaCertOrgNotValidForDestinationCountry", new Message("Paperless NAFTA C/O is not valid for the destination country", 158));
            list.Add("Exceptions.Validation.SpecialService.MustIncludeASignatureRequiredSpecialService", new Message("Special Service must also include a 'signature required' special service.", 149));
            list.Add("Exceptions.Validation.SpecialService.BillingOptionsCollectIsNotValid", new Message("Billing Options - Collect is not valid for the requested service", 154));
            // One argument, the item that is not valid, placed at the start of the sentence.
            list.Add("Exceptions.Validation.SpecialService.NotValidForRequestedService", new Message("{0} is not valid for the requested service", 155));
            list.Add("Exceptions.Validation.SpecialService.DescriptionOfGoodsRequired", new Message("Special Service requires a description of goods", 157));
            list.Add("Exceptions.Validation.SpecialService.TimeDefiniteDeliveryDateTime", new Message("Time Definite Special Service requires a valid date time value", 161));
			list.Add("Exceptions.Validation.SpecialService.ElectronicReturnLabelReferenceAddressRequired", new Message("Electronic Return Label requires a well formatted email address", 169));
            list.Add("Exceptions.Validation.SpecialService.ElectronicReturnLabelReferenceAddressEmailAddressRequired", new Message("Reference Address for Electronic Return Label requires an email address", 170));
			list.Add("Exceptions.Validation.SpecialService.UndeliverableEmailAddressRequired", new Message("Email notification requires an undeliverable email address", 268));
			list.Add("Exceptions.Validation.SpecialService.QuantumViewShipNotificationEmailIsRequired", new Message("Quantum View Ship Notification Email is required", 174));
			list.Add("Exceptions.Validation.SpecialService.DeclaredValueRequired", new Message("Declared value is required", 185));
			list.Add("Exceptions.Validation.SpecialService.AccessPointReleaseCodeFormat", new Message("DALSALOR Access Point Release Code is not valid", 238));
			list.Add("Exceptions.Validation.SpecialService.AccessPointReleaseCodeWithAddresseeOnlyDelivery", new Message("DALSALOR Access Point Release Code is not valid with Addressee Only Delivery", 247));
			list.Add("Exceptions.Validation.SpecialService.AccessPointDirectToRetailEmailAddressReqiured", new Message("DALSALOR Access Point Direct To Retail Shipment requires an email address", 292));
			list.Add("Exceptions.Validation.SpecialService.AccessPointReleaseCodeRequiresDirectToRetail", new Message("DALSALOR Access Point with release code requires 'Direct To Retail Shipment' special service", 293));
			list.Add("Exceptions.Validation.SpecialService.AccessPointPackageMaxLengthGirth", new Message("Package dimensions (length + girth) exceeds the maximum for DALSALOR Access Point", 248));
			list.Add("Exceptions.Validation.SpecialService.AccessPointPackageMaxLength", new Message("Package dimensions (length) exceeds the maximum for DALSALOR Access Point", 283));
			list.Add("Exceptions.Validation.SpecialService.AccessPointPackageMaxWeight", new Message("Package weight exceeds the maximum for DALSALOR Access Point", 284));
			list.Add("Exceptions.Validation.SpecialService.AccessPointReleaseCodeNotValidWithHFP", new Message("DALSALOR Access Point release code not valid when combined with Hold For Pickup", 316));
			list.Add("Exceptions.Validation.SpecialService.AccessPointEmailAddressNotValidWithHFP", new Message("DALSALOR Access Point email address not valid when combined with Hold For Pickup", 317));
			list.Add("Exceptions.Validation.SpecialService.CustomsValueRequired", new Message("Customs Value is required", 252));
			
            // The remaining special-service entries take no arguments.
            list.Add("Exceptions.Validation.SpecialService.Unavailable", new Message("Special Service is currently unavailable", 257));
			list.Add("Exceptions.Validation.SpecialService.AustralianTaxOfficeRequired", new Message("Australian Tax Office (ATO) special service is required", 264));
			list.Add("Exceptions.Validation.SpecialService.QuantumViewInTransitNotificationMustIncludeReturns", new Message("Quantum View In-Transit Notification requires a 'returns' special service", 265));
			list.Add("Exceptions.Validation.SpecialService.QuantumViewInboundNotificationMustIncludeReturns", new Message("Quantum View Inbound Notification requires a 'returns' special service", 266));
			list.Add("Exceptions.Validation.SpecialService.QuantumViewShipNotificationMustNotIncludeReturns", new Message("Quantum View Ship Notification cannot be combined with a 'returns' special service", 267));
			list.Add("Exceptions.Validation.SpecialService.ResidentialDeliveryRequired", new Message("Residential Delivery is required the requested shipping service", 272));
			list.Add("Exceptions.Validation.SpecialService.PalletPackageCountRequired", new Message("Special Service Pallet Package Count is required", 275));
			list.Add("Exceptions.Validation.SpecialService.DeliveryTimeWindowRequired", new Message("Special Service Delivery Time Window is required", 294));
			list.Add("Exceptions.Validation.SpecialService.IssuingCountryNotValid", new Message("Special Service value for Issuing Country is not valid", 297));
			list.Add("Exceptions.Validation.SpecialService.RegistrationNumberFormatNotValid", new Message("Special Service value for registration number is not valid", 298));
			list.Add("Exceptions.Validation.SpecialService.MultipieceDanagerousGoods", new Message("All packages in a Dangerous Goods shipment require the Dangerous Goods special service ", 307));
			list.Add("Exceptions.Validation.SpecialService.FreightCollectRequiresBillRecipient", new Message("Freight Collect requires 'Billing Options - Recipient'", 302));
            list.Add("Exceptions.Validation.SpecialService.ReadyByTimeIsInThePast", new Message("Ready By Time is in the past", 308));
			list.Add("Exceptions.Validation.SpecialService.ReadyByDayIsNotValid", new Message("Ready By Day is not valid", 309));
			list.Add("Exceptions.Validation.SpecialService.ReadyByDayIsInThePast", new Message("Ready By Day is in the past", 310));

			// Account validation entries, the last group; all are fixed text.
			list.Add("Exceptions.Validation.Account.ShipperNumberRequired", new Message("Account requires a shipper number", 270));
			list.Add("Exceptions.Validation.Account.ContractServiceNotEnabled", new Message("Account contract service is not enabled", 137));
            list.Add("Exceptions.Validation.Account.ContractServiceForSinglePieceShipments", new Message("Account contract service for single piece shipments only", 151));
            list.Add("Exceptions.Validation.Account.ContractServiceSequenceAvailable", new Message("Account contract service sequence number is not available", 152));
            list.Add("Exceptions.Validation.Account.ContractServiceRequiresSubClassification", new Message("Account contract service requires sub-classification", 153));
			list.Add("Exceptions.Validation.Account.ReferenceFieldValueMustBeNumeric", new Message("Account reference field value must be numeric", 166));
			list.Add("Exceptions.Validation.Account.CostCenterMustBeNumeric", new Message("Cost Center must be numeric", 241));
			list.Add("Exceptions.Validation.Account.CostCenterReferenceValueIsRequired", new Message("Account reference 'Cost Center' is required", 172));
			list.Add("Exceptions.Validation.Account.ContractServiceConfigurationSettingsRequired", new Message("Additional Contract Service configuration settings are required", 175));
            list.Add("Exceptions.Validation.Account.MailerAlphaCodeRequired", new Message("Account value Mailer Alpha Code is required", 240));
			list.Add("Exceptions.Validation.Account.VerificationRequired", new Message("Account verification required", 273));
			list.Add("Exceptions.Validation.Account.ProcessingLocationRequired", new Message("Account processing location required", 311));
			list.Add("Exceptions.Validation.Account.CustomerIDRequired", new Message("Account customer ID or number required", 312));
			list.Add("Exceptions.Validation.Account.TransactionTypeNotSupported", new Message("Account transaction type is not supported", 314));
        }
		
		/// <summary>
		/// Returns the number stored with the key's template. The key is converted with ToString
		/// and that string is looked up. An unknown key throws InvalidOperationException instead of
		/// returning a default, so a caller never receives a number for a key that is not in the
		/// table.
		/// </summary>
		public static int GetMessageNumber(MessageKey key) {
			// Checking first lets the error carry the key's text, where the dictionary indexer
			// alone would throw KeyNotFoundException. ToString runs up to three times per call, so
			// it must return the same string each time.
			if (!list.ContainsKey(key.ToString()))
				throw new InvalidOperationException(String.Format("Message Key not found ({0})", key.ToString()));
				
            // Reached only when the key exists, so the indexer cannot throw here.
            return list[key.ToString()].MessageNumber;
		}
		
		/// <summary>
		/// Returns the raw template for the key without formatting it; placeholders such as {0}
		/// stay in the result. The params overload calls this method to get its template, so both
		/// report a missing key with the same error.
		/// </summary>
		public static String GetMessage(MessageKey key) {
			// Same check as in GetMessageNumber: an unknown key becomes an
			// InvalidOperationException that names the key string.
			if (!list.ContainsKey(key.ToString()))
				throw new InvalidOperationException(String.Format("Message Key not found ({0})", key.ToString()));
				
			return list[key.ToString()].MessageString;
		}
		
		/// <summary>
		/// Wraps the single argument in an array. Overload resolution picks the params overload
		/// here: an object[] argument matches object[] exactly, while this overload would need a
		/// conversion to object. So the call does not recurse into itself.
		/// </summary>
		public static String GetMessage(MessageKey key, object arg0) {
			return GetMessage(key, new object[] { arg0 });
		}

		/// <summary>
		/// Two-argument form. It builds a two-element array and, like the one-argument form, binds
		/// to the params overload. The argument order decides which value fills {0} and which fills
		/// {1}.
		/// </summary>
		public static String GetMessage(MessageKey key, object arg0, object arg1) {
			return GetMessage(key, new object[] {arg0, arg1});
		}
        
		/// <summary>
		/// Three-argument form, used for templates such as the order, shipment and package entries.
		/// Templates with more placeholders, like the four-value commodity entry, must go through
		/// the params overload directly.
		/// </summary>
		public static String GetMessage(MessageKey key, object arg0, object arg1, object arg2) {
 			return GetMessage(key, new object[] {arg0, arg1, arg2});
		}

		/// <summary>
		/// Fills the key's template with args using string.Format. ItemDoesNotExist with
		/// ("Account", "X1") gives "Account: X1 does not exist." A template with no placeholder
		/// comes back unchanged whatever args holds.
		/// </summary>
		public static String GetMessage(MessageKey key, params object[] args) {
            // A missing key throws here, before args is looked at.
            string message = GetMessage(key);
            // A null or empty template is returned as it is, and string.Format is not called.
            if (String.IsNullOrEmpty(message)) {
                return message;
            }
            else {
                // string.Format uses the current culture. It throws FormatException when the
                // template refers to an index beyond args, such as {1} with a single argument, and
                // ArgumentNullException when args itself is null. A null element renders as an
                // empty string, and elements that no placeholder refers to are ignored.
                return string.Format(message, args);
            }
		}
    }
}
