/*
 * Builds a tree of static MessageKey fields, each created once from a dotted key string that a
 * resource entry has to match. The sealed nested classes only group the keys, so a caller names
 * one by its type path, such as MessageKeys.Exceptions.Shipping.CloseFailed. Each nested class is
 * a separate type, and its fields are assigned in textual order during that type's own
 * initialization, before the first use of any of them. No method here reads, compares or resolves
 * a key. The string passed to each constructor, not the field name, is what ties a key to its
 * resource entry.
 */
namespace WeltaZo.Integration.Resources
{
    /// <summary>
    /// Message keys available throughout the assembly. These should all
    /// be placed in the appropriate resource strings and only these
    /// values should be used throughout the assembly.
    /// </summary>
    public sealed class MessageKeys
    {
        #region Static (Keys)
        
        /// <summary>
        /// With the private constructor and the sealed modifier together, MessageKeys cannot be
        /// created or derived from outside its own declaration and nested types, so it serves only
        /// as the root of the key path. The explicit base() call adds nothing, since every
        /// constructor already calls the parameterless object constructor. MessageKeys declares no
        /// static fields of its own, so naming a nested class through it runs no initializer for
        /// MessageKeys itself; only the nested class that is actually touched gets initialized.
        /// </summary>
        private MessageKeys()
            : base() { }
        
        /// <summary>
        /// Keys used for exception messaging
        /// </summary>
        public sealed class Exceptions
        {
            /// <summary>
            /// Exceptions follows its container's pattern: sealed, with a private constructor, and
            /// holding only keys and nested groups. Every key string beneath it, in its nested
            /// classes too, starts with the Exceptions. prefix, while the key under Feedback starts
            /// with Feedback., so the two branches can never share a resource entry. Touching a
            /// field of a nested class such as Shipping initializes Shipping alone, not the fields
            /// declared directly in Exceptions.
            /// </summary>
            private Exceptions()
                : base() { }

            // Generic Exceptions
            public static MessageKey LicenseNotValid = new MessageKey("Exceptions.LicenseNotValid");
            /// <summary>
            /// Like every key in this file, this field is public static but not readonly, so the
            /// language itself allows later assignment; a use site sees the string written here
            /// only as long as no code assigns the field again. If a MessageKey constructor call
            /// throws while this class initializes, the runtime reports a
            /// TypeInitializationException, and every later access to any field of this class fails
            /// the same way.
            /// </summary>
            public static MessageKey LicenseExpired = new MessageKey("Exceptions.LicenseExpired");
            public static MessageKey CarrierNotLicensed = new MessageKey("Exceptions.CarrierNotLicensed");
            /// <summary>
            /// CarrierNotLicensed and CarrierModuleNotFound are separate key strings, so the two
            /// conditions can carry different resource texts even though both concern a carrier.
            /// </summary>
            public static MessageKey CarrierModuleNotFound = new MessageKey("Exceptions.CarrierModuleNotFound");
            public static MessageKey ConfigurationSettingNotFound = new MessageKey("Exceptions.ConfigurationSettingNotFound");
            /// <summary>
            /// NotFound, IsNotValid and IsNotActive name no subject in either the field or the key
            /// string, so each has a single resource entry whatever item it concerns. Wording about
            /// a particular item belongs to a more specific key such as Management.SiteNotFound or
            /// Shipping.ShipmentNotFound, which map to their own entries.
            /// </summary>
            public static MessageKey NotFound = new MessageKey("Exceptions.NotFound");
            public static MessageKey IsNotValid = new MessageKey("Exceptions.IsNotValid");
            public static MessageKey IsNotActive = new MessageKey("Exceptions.IsNotActive");
            /// <summary>
            /// FailedSchemaValidation maps to Exceptions.FailedSchemaValidation, an entry distinct
            /// from Exceptions.Validation.Failed, which Validation.Failed holds. Choosing between
            /// the two fields means choosing between two resource strings, not between two names
            /// for one string.
            /// </summary>
            public static MessageKey FailedSchemaValidation = new MessageKey("Exceptions.FailedSchemaValidation");
            /// <summary>
            /// UnexpectedException is its own key, separate from
            /// Closing.ClosingTrackingNumbersUnexpectedError and
            /// Shipping.TransactionCouldNotBeCompleted, so each of these general failures resolves
            /// to a different resource entry.
            /// </summary>
            public static MessageKey UnexpectedException = new MessageKey("Exceptions.UnexpectedException");


            // Management Exceptions
            public sealed class Management
            {
                /// <summary>
                /// Management repeats the field name LicenseNotValid that is also declared directly
                /// under Exceptions, but the key strings differ.
                /// MessageKeys.Exceptions.LicenseNotValid holds Exceptions.LicenseNotValid, while
                /// MessageKeys.Exceptions.Management.LicenseNotValid holds
                /// Exceptions.Management.LicenseNotValid. Inside Management, the bare name
                /// LicenseNotValid binds to the Management field, because C# searches the nested
                /// class's members before those of the enclosing class.
                /// </summary>
                private Management()
                    : base() { }

                public static MessageKey LicenseNotValid = new MessageKey("Exceptions.Management.LicenseNotValid");
                /// <summary>
                /// LicenseNotFound and SiteLicenseNotFound are separate entries; the Site prefix in
                /// the field carries over into the key string, so a site-level license and a
                /// general one keep distinct texts.
                /// </summary>
                public static MessageKey LicenseNotFound = new MessageKey("Exceptions.Management.LicenseNotFound");
                public static MessageKey SiteLicenseNotFound = new MessageKey("Exceptions.Management.SiteLicenseNotFound");
                /// <summary>
                /// SiteMismatch, SiteNotFound and UserNotFound each have their own key string under
                /// Exceptions.Management.; none of them shares an entry with the unqualified
                /// Exceptions.NotFound.
                /// </summary>
                public static MessageKey SiteMismatch = new MessageKey("Exceptions.Management.SiteMismatch");
                public static MessageKey SiteNotFound = new MessageKey("Exceptions.Management.SiteNotFound");
                public static MessageKey UserNotFound = new MessageKey("Exceptions.Management.UserNotFound");
                /// <summary>
                /// ItemAlreadyExists and ItemDoesNotExist name no kind of item in their key
                /// strings, so one pair of resource entries covers every kind of managed item they
                /// are used with.
                /// </summary>
                public static MessageKey ItemAlreadyExists = new MessageKey("Exceptions.Management.ItemAlreadyExists");
                public static MessageKey ItemDoesNotExist = new MessageKey("Exceptions.Management.ItemDoesNotExist");
                /// <summary>
                /// The CannotBeDeleted keys cover site, carrier, account, service and special
                /// service, each with its own key string. Adding another deletable kind therefore
                /// takes both a new field here and a matching resource entry; reusing one of these
                /// fields would show that field's text instead.
                /// </summary>
                public static MessageKey SiteCannotBeDeleted = new MessageKey("Exceptions.Management.SiteCannotBeDeleted");
                public static MessageKey CarrierCannotBeDeleted = new MessageKey("Exceptions.Management.CarrierCannotBeDeleted");
                public static MessageKey AccountCannotBeDeleted = new MessageKey("Exceptions.Management.AccountCannotBeDeleted");
                public static MessageKey ServiceCannotBeDeleted = new MessageKey("Exceptions.Management.ServiceCannotBeDeleted");
                public static MessageKey SpecialServiceCannotBeDeleted = new MessageKey("Exceptions.Management.SpecialServiceCannotBeDeleted");
            }
        
            // Parameter Exceptions
            public sealed class Parameters
            {
                /// <summary>
                /// Parameters leaves out the explicit : base() call that most sibling classes
                /// write. The result is the same, since the parameterless object constructor is
                /// called either way. Its keys describe argument problems without naming the
                /// argument in the key.
                /// </summary>
                private Parameters() { }

                /// <summary>
                /// Mismatched and Required live under Exceptions.Parameters., so they never collide
                /// with the similarly worded keys under Validation, such as
                /// Validation.BillOfLading.IsRequired.
                /// </summary>
                public static MessageKey Mismatched = new MessageKey("Exceptions.Parameters.Mismatched");
                public static MessageKey Required = new MessageKey("Exceptions.Parameters.Required");
                /// <summary>
                /// MustBeGreaterThanZero and ExceedsMaxLength carry no bound in their key strings,
                /// so two checks with different limits share one resource entry; any limit value
                /// shown to a user is not part of the key.
                /// </summary>
                public static MessageKey MustBeGreaterThanZero = new MessageKey("Exceptions.Parameters.MustBeGreaterThanZero");
                public static MessageKey ExceedsMaxLength = new MessageKey("Exceptions.Parameters.ExceedsMaxLength");
            }

            // Closing Exceptions
            public sealed class Closing
            {
                /// <summary>
                /// Closing keys all begin with Exceptions.Closing.; all but
                /// ClosingSubsetNotSupported continue with the word ClosingTrackingNumbers, so a
                /// search for that text finds the tracking-number group together.
                /// </summary>
                private Closing() { }

                public static MessageKey ClosingSubsetNotSupported = new MessageKey("Exceptions.Closing.ClosingSubsetNotSupported");
                public static MessageKey ClosingTrackingNumbersNotValid = new MessageKey("Exceptions.Closing.ClosingTrackingNumbersNotValid");
                /// <summary>
                /// MultipleCarriers and CarrierMismatch are two distinct keys, as are MultipleSites
                /// and the site mismatch key below; each pair needs two resource entries, one for
                /// several carriers or sites at once and one for a single mismatch.
                /// </summary>
                public static MessageKey ClosingTrackingNumbersMultipleCarriers = new MessageKey("Exceptions.Closing.ClosingTrackingNumbersMultipleCarriers");
                public static MessageKey ClosingTrackingNumbersCarrierMismatch = new MessageKey("Exceptions.Closing.ClosingTrackingNumbersCarrierMismatch");
                public static MessageKey ClosingTrackingNumbersMultipleSites = new MessageKey("Exceptions.Closing.ClosingTrackingNumbersMultipleSites");
                public static MessageKey ClosingTrackingNumbersSiteMistmatch = new MessageKey("Exceptions.Closing.ClosingTrackingNumbersSiteMistmatch");
                /// <summary>
                /// NoTrackingNumbersFound and UnexpectedError close this group with their own key
                /// strings, separate from the general Exceptions.NotFound and
                /// Exceptions.UnexpectedException.
                /// </summary>
                public static MessageKey ClosingTrackingNumbersNoTrackingNumbersFound = new MessageKey("Exceptions.Closing.ClosingTrackingNumbersNoTrackingNumbersFound");
                public static MessageKey ClosingTrackingNumbersUnexpectedError = new MessageKey("Exceptions.Closing.ClosingTrackingNumbersUnexpectedError");
            }
        
            // Rating Exceptions
            public sealed class Rating
            {
                /// <summary>
                /// Rating keys state why a rate cannot be produced: a service limited by
                /// destination or origin, then package weight and dimension bounds. None of the key
                /// strings contains a limit value, so the same entry serves whatever minimum or
                /// maximum applies.
                /// </summary>
                private Rating()
                    : base() { }

                public static MessageKey CarrierServiceNotAvailableToDestination = new MessageKey("Exceptions.Rating.CarrierServiceNotAvailableToDestination");
                public static MessageKey CarrierServiceNotAvaialbleFromOrigin = new MessageKey("Exceptions.Rating.CarrierServiceNotAvaialbleFromOrigin");
                /// <summary>
                /// Weight has both a minimum key and a maximum key, while height, width, length and
                /// length plus girth have maximum keys only; a check on a lower dimension bound
                /// would need a key that does not exist here.
                /// </summary>
                public static MessageKey PackageWeightDoesNotMeetMinimum = new MessageKey("Exceptions.Rating.PackageWeightDoesNotMeetMinimum");
                public static MessageKey PackageWeightExceedsMaximum = new MessageKey("Exceptions.Rating.PackageWeightExceedsMaximum");
                public static MessageKey PackageHeightExceedsMaximum = new MessageKey("Exceptions.Rating.PackageHeightExceedsMaximum");
                public static MessageKey PackageWidthExceedsMaximum = new MessageKey("Exceptions.Rating.PackageWidthExceedsMaximum");
                public static MessageKey PackageLengthExceedsMaximum = new MessageKey("Exceptions.Rating.PackageLengthExceedsMaximum");
                public static MessageKey PackageLengthPlusGirthExceedsMaximum = new MessageKey("Exceptions.Rating.PackageLengthPlusGirthExceedsMaximum");
                /// <summary>
                /// These three fields sit directly in Rating, but their key strings add a Package.
                /// segment. For example, Rating.LengthMustBeLongest holds
                /// Exceptions.Rating.Package.LengthMustBeLongest, so the resource entry follows
                /// that string and is one level deeper than the C# path.
                /// </summary>
                public static MessageKey LengthMustBeLongest = new MessageKey("Exceptions.Rating.Package.LengthMustBeLongest");
                public static MessageKey HeightCannotBeZero = new MessageKey("Exceptions.Rating.Package.HeightCannotBeZero");
                public static MessageKey WidthCannotBeZero = new MessageKey("Exceptions.Rating.Package.WidthCannotBeZero");
            }
          
            // Shipping Exceptions
            public sealed class Shipping
            {
                /// <summary>
                /// Shipping keys cover orders, shipments, packages, commodities, labels, freight
                /// details and transactions, all under the Exceptions.Shipping. prefix. Shipping is
                /// a separate type from Validation.Shipment; the two hold different key strings
                /// even where their topics overlap.
                /// </summary>
                private Shipping()
                    : base() { }

                /// <summary>
                /// OrderAlreadyExistsDuplicateNotPermitted, ShipmentAlreadyExists,
                /// PackageAlreadyExists and PackageCommodityAlreadyExists describe the same kind of
                /// conflict at different levels, and each level has its own key string and so its
                /// own resource text.
                /// </summary>
                public static MessageKey OrderAlreadyExistsDuplicateNotPermitted = new MessageKey("Exceptions.Shipping.OrderAlreadyExistsDuplicateNotPermitted");
                /// <summary>
                /// ServiceCannotBeAlteredItemExists differs from ShipmentCannotBeAltered and
                /// PackageCannotBeAltered below: it names the service and an existing item in its
                /// key, while those two name only the shipment or the package.
                /// </summary>
                public static MessageKey ServiceCannotBeAlteredItemExists = new MessageKey("Exceptions.Shipping.ServiceCannotBeAlteredItemExists");
                /// <summary>
                /// ShippingServiceRequired and ShippingServiceRequiredForSpecialService are
                /// separate entries, so a missing service can be reported differently when it is
                /// needed by a special service.
                /// </summary>
                public static MessageKey ShippingServiceRequired = new MessageKey("Exceptions.Shipping.ShippingServiceRequired");
                public static MessageKey ShippingServiceRequiredForSpecialService = new MessageKey("Exceptions.Shipping.ShippingServiceRequiredForSpecialService");
                public static MessageKey ShipmentAlreadyExists = new MessageKey("Exceptions.Shipping.ShipmentAlreadyExists");
                public static MessageKey ShipmentNotFound = new MessageKey("Exceptions.Shipping.ShipmentNotFound");
                public static MessageKey PackageAlreadyExists = new MessageKey("Exceptions.Shipping.PackageAlreadyExists");
                public static MessageKey PackageNotFound = new MessageKey("Exceptions.Shipping.PackageNotFound");
                public static MessageKey PackageCommodityAlreadyExists = new MessageKey("Exceptions.Shipping.PackageCommodityAlreadyExists");
                public static MessageKey ShipmentCannotBeAltered = new MessageKey("Exceptions.Shipping.ShipmentCannotBeAltered");
                public static MessageKey PackageCannotBeAltered = new MessageKey("Exceptions.Shipping.PackageCannotBeAltered");
                /// <summary>
                /// CloseFailed and DeleteFailed are distinct from
                /// CloseTransactionCouldNotBeCompleted further down; both shapes exist for closing,
                /// each with its own key string.
                /// </summary>
                public static MessageKey CloseFailed = new MessageKey("Exceptions.Shipping.CloseFailed");
                public static MessageKey DeleteFailed = new MessageKey("Exceptions.Shipping.DeleteFailed");
                public static MessageKey VoidPackageFailded = new MessageKey("Exceptions.Shipping.VoidPackageFailed");
                /// <summary>
                /// SiteAccountNameOrNumberRequired is a single key covering both alternatives, so
                /// the same text appears whether the name or the number is the one missing.
                /// </summary>
                public static MessageKey SiteAccountNameOrNumberRequired = new MessageKey("Exceptions.Shipping.SiteAccountNameOrNumberRequired");
                public static MessageKey SpecialServiceTypeIsNotValid = new MessageKey("Exceptions.Shipping.SpecialServiceTypeIsNotValid");
                /// <summary>
                /// The three AlreadyAssigned keys split package values by kind: the tracking
                /// number, the negotiated rate and the published rate each have their own entry.
                /// </summary>
                public static MessageKey PackageTrackingNumberAlreadyAssigned = new MessageKey("Exceptions.Shipping.PackageTrackingNumberAlreadyAssigned");
                public static MessageKey PackageShipNegRateAlreadyAssigned = new MessageKey("Exceptions.Shipping.PackageShipNegRateAlreadyAssigned");
                public static MessageKey PackageShipPubRateAlreadyAssigned = new MessageKey("Exceptions.Shipping.PackageShipPubRateAlreadyAssigned");
                /// <summary>
                /// PackageLabelNotAvailable and PackageLabelNotAvailableAfterClose are two entries,
                /// so a label that cannot be produced after closing has wording of its own.
                /// </summary>
                public static MessageKey PackageLabelNotAvailable = new MessageKey("Exceptions.Shipping.PackageLabelNotAvailable");
                public static MessageKey PackageLabelNotAvailableAfterClose = new MessageKey("Exceptions.Shipping.PackageLabelNotAvailableAfterClose");
                /// <summary>
                /// These freight keys sit under Exceptions.Shipping.; the checks on the bill of
                /// lading's own content use the keys under Validation.BillOfLading instead.
                /// </summary>
                public static MessageKey FreightRatingRequiresBillOfLading = new MessageKey("Exceptions.Shipping.FreightRatingRequiresBillOfLading");
                public static MessageKey FreightRatingRequiresFreightClass = new MessageKey("Exceptions.Shipping.FreightRatingRequiresFreightClass");
                /// <summary>
                /// PronumberConfigurationNotComplete is its own entry, separate from
                /// Validation.Shipment.ProNumberSequenceFull, which is a different key under
                /// Exceptions.Validation.Shipment..
                /// </summary>
                public static MessageKey PronumberConfigurationNotComplete = new MessageKey("Exceptions.Shipping.PronumberConfigurationNotComplete");
                public static MessageKey CreateShipmentSpecialServicesFailed = new MessageKey("Exceptions.Shipping.CreateShipmentSpecialServicesFailed");
                /// <summary>
                /// Six keys name a kind of transaction that could not be completed (shipping,
                /// rating, voiding, configuration, close and transmit), and
                /// TransactionCouldNotBeCompleted below names none; each of the seven maps to its
                /// own resource entry.
                /// </summary>
                public static MessageKey ShippingTransactionCouldNotBeCompleted = new MessageKey("Exceptions.Shipping.ShippingTransactionCouldNotBeCompleted");
                public static MessageKey RatingTransactionCouldNotBeCompleted = new MessageKey("Exceptions.Shipping.RatingTransactionCouldNotBeCompleted");
                public static MessageKey VoidingTransactionCouldNotBeCompleted = new MessageKey("Exceptions.Shipping.VoidingTransactionCouldNotBeCompleted");
                public static MessageKey ConfigurationTransactionCouldNotBeCompleted = new MessageKey("Exceptions.Shipping.ConfigurationTransactionCouldNotBeCompleted");
                public static MessageKey CloseTransactionCouldNotBeCompleted = new MessageKey("Exceptions.Shipping.CloseTransactionCouldNotBeCompleted");
                public static MessageKey TransmitTransactionCouldNotBeCompleted = new MessageKey("Exceptions.Shipping.TransmitTransactionCouldNotBeCompleted");
                public static MessageKey TransactionCouldNotBeCompleted = new MessageKey("Exceptions.Shipping.TransactionCouldNotBeCompleted");
                /// <summary>
                /// PackageLevelVoidNotAllowed differs from the package void failure key above: the
                /// key strings differ, so the two texts stay separate.
                /// </summary>
                public static MessageKey PackageLevelVoidNotAllowed = new MessageKey("Exceptions.Shipping.PackageLevelVoidNotAllowed");
                /// <summary>
                /// The three DLV keys give canceled, returned and delivered shipments their own
                /// entries; the field name and the last segment of the key string read the same for
                /// each.
                /// </summary>
                public static MessageKey DLVShipmentHasAlreadyBeenCanceled = new MessageKey("Exceptions.Shipping.DLVShipmentHasAlreadyBeenCanceled");		
                public static MessageKey DLVShipmentHasAlreadyBeenReturned = new MessageKey("Exceptions.Shipping.DLVShipmentHasAlreadyBeenReturned");			 
                public static MessageKey DLVShipmentHasAlreadyBeenDelivered = new MessageKey("Exceptions.Shipping.DLVShipmentHasAlreadyBeenDelivered");
               

                

            }
            // ServiceMap Exceptions
            public sealed class ServiceMap
            {

                /// <summary>
                /// ServiceMap keys all begin with Exceptions.ServiceMap. and, like the other
                /// groups, exist only as static fields.
                /// </summary>
                public ServiceMap()
                    : base() { }

                public static MessageKey ServiceNotFould = new MessageKey("Exceptions.ServiceMap.ServiceMap.ServiceNotFound");
                public static MessageKey ServiceElementNotFould = new MessageKey("Exceptions.ServiceMap.ServiceMap.ServiceElementNotFould");
            }

            // Validation Exceptions
            public sealed class Validation
            {
                /// <summary>
                /// Validation is the deepest branch. Beside its own Failed key, it nests groups for
                /// bill of lading, export, commodity, hazmat, special service, reference address,
                /// package, shipment and account. Every key string below it starts with
                /// Exceptions.Validation., even where a middle segment differs from the C# class
                /// that holds the field.
                /// </summary>
                private Validation()
                    : base() { }

                /// <summary>
                /// Failed holds Exceptions.Validation.Failed, a single entry that names no rule,
                /// unlike the rule-specific keys in the nested classes below.
                /// </summary>
                public static MessageKey Failed = new MessageKey("Exceptions.Validation.Failed");
                
                // Bill of Lading
                public sealed class BillOfLading
                {
                    /// <summary>
                    /// BillOfLading keys move from the document as a whole to its freight units,
                    /// its freight items, and the freight unit of an item; each step has its own
                    /// key string.
                    /// </summary>
                    private BillOfLading() { }

                    /// <summary>
                    /// Several groups here declare a field named IsRequired (BillOfLading,
                    /// ShipmentExport, PackageCommodity, PackageHazmat). The enclosing class in the
                    /// path decides which key string is used; for example,
                    /// Validation.BillOfLading.IsRequired holds
                    /// Exceptions.Validation.BillOfLading.IsRequired.
                    /// </summary>
                    public static MessageKey IsRequired = new MessageKey("Exceptions.Validation.BillOfLading.IsRequired");
                    public static MessageKey FreightUnitRequired = new MessageKey("Exceptions.Validation.BillOfLading.FreightUnitRequired");
                    public static MessageKey FreightItemRequired = new MessageKey("Exceptions.Validation.BillOfLading.FreightItemRequired");
                    public static MessageKey FreightItemFreightUnitRequired = new MessageKey("Exceptions.Validation.BillOfLading.FreightItemFreightUnitRequired");
                }

                // Shipment Export
                public sealed class ShipmentExport
                {
                    /// <summary>
                    /// ShipmentExport gathers rules for export details. Several concepts appear
                    /// twice, once with a suffix such as IsValid and once with IsRequired or
                    /// Required, and each of these has its own key string, so each pair needs two
                    /// resource entries.
                    /// </summary>
                    private ShipmentExport() { }

                    public static MessageKey IsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.IsRequired");
                    /// <summary>
                    /// The type keys for currency, document, commercial invoice and export
                    /// information code each map to their own IsRequired entry under
                    /// Exceptions.Validation.ShipmentExport..
                    /// </summary>
                    public static MessageKey CurrencyTypeIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.CurrencyTypeIsRequired");
                    public static MessageKey DocumentTypeIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.DocumentTypeIsRequired");
                    public static MessageKey CommercialInvoiceTypeIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.CommercialInvoiceTypeIsRequired");
                    public static MessageKey ExportInformationCodeIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.ExportInformationCodeIsRequired");
                    /// <summary>
                    /// The field is ExporterIdentificationIsRequired, but its key string ends in
                    /// ExporterIdentificationNumberIsRequired; callers use the field name, and the
                    /// resource entry must match the longer string.
                    /// </summary>
                    public static MessageKey ExporterIdentificationIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.ExporterIdentificationNumberIsRequired");
                    public static MessageKey CommercialInvoiceDestControlStatementIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.CommercialInvoiceDestControlStatementIsRequired");
                    public static MessageKey CommodityOriginTypeIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.CommodityOriginTypeIsRequired");
                    /// <summary>
                    /// AESTransNumberIsRequired and AESTransNumberLengthRange are separate entries;
                    /// the range key carries no bounds, so any numbers in its text come from the
                    /// resource, not from the key.
                    /// </summary>
                    public static MessageKey AESTransNumberIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.AESTransNumberIsRequired");
                    public static MessageKey AESTransNumberLengthRange = new MessageKey("Exceptions.Validation.ShipmentExport.AESTransNumberLengthRange");
                    public static MessageKey CommoditiyOriginCountryIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.CommoditiyOriginCountryIsRequired");
                    public static MessageKey OutboundIdentificationNumberIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.OutboundIdentificationNumberIsRequired");
                    /// <summary>
                    /// ExportReasonCodeMustBeValid has no paired required key in this group, unlike
                    /// the concepts around it that come in valid and required pairs.
                    /// </summary>
                    public static MessageKey ExportReasonCodeMustBeValid = new MessageKey("Exceptions.Validation.ShipmentExport.ExportReasonCodeMustBeValid");
                    /// <summary>
                    /// DescriptionOfGoodsRequired here holds
                    /// Exceptions.Validation.ShipmentExport.DescriptionOfGoodsRequired, a different
                    /// entry from the SpecialService field of the same name.
                    /// </summary>
                    public static MessageKey DescriptionOfGoodsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.DescriptionOfGoodsRequired");
                    public static MessageKey DALSALORPowerOfAttorneyStatusIsValid = new MessageKey("Exceptions.Validation.ShipmentExport.DALSALORPowerOfAttorneyStatusIsValid");
                    public static MessageKey DALSALORPowerOfAttorneyStatusIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.DALSALORPowerOfAttorneyStatusIsRequired");
                    /// <summary>
                    /// The field is AESExceptionCode, while its key string ends in
                    /// AESExceptionCodeRule; the resource entry must use the string form.
                    /// </summary>
                    public static MessageKey AESExceptionCode = new MessageKey("Exceptions.Validation.ShipmentExport.AESExceptionCodeRule");
                    public static MessageKey UtlimateConsigneeTypeIsValid = new MessageKey("Exceptions.Validation.ShipmentExport.UtlimateConsigneeTypeIsValid");
                    public static MessageKey UltimateConsigneeTypeRequired = new MessageKey("Exceptions.Validation.ShipmentExport.UltimateConsigneeTypeRequired");
                    public static MessageKey USStateOriginCodeRequired = new MessageKey("Exceptions.Validation.ShipmentExport.USStateOriginCodeRequired");
                    public static MessageKey InbondCodeIsValid = new MessageKey("Exceptions.Validation.ShipmentExport.InbondCodeIsValid");
                    public static MessageKey InbondCodeIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.InbondCodeIsRequired");
                    public static MessageKey InbondNumberIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.InbondNumberIsRequired");
                    public static MessageKey FtzIdentifierIsRequired = new MessageKey("Exceptions.Validation.ShipmentExport.FtzIdentifierIsRequired");
                    /// <summary>
                    /// The DDTC keys cover category code, eligible-party certification,
                    /// registration number, quantity, unit of measure and the equipment indicator;
                    /// each is a separate entry under the export group.
                    /// </summary>
                    public static MessageKey DDTCCategoryCodeRequired = new MessageKey("Exceptions.Validation.ShipmentExport.DDTCCategoryCodeRequired");
                    public static MessageKey DDTCEligiblePartyCertificationIndRequired = new MessageKey("Exceptions.Validation.ShipmentExport.DDTCEligiblePartyCertificationIndRequired");
                    public static MessageKey DDTCRegistrationNumRequired = new MessageKey("Exceptions.Validation.ShipmentExport.DDTCRegistrationNumRequired");
                    public static MessageKey DomesticForeignIndicatorIsValid = new MessageKey("Exceptions.Validation.ShipmentExport.DomesticForeignIndicatorIsValid");
                    public static MessageKey DomesticForeignIndicatorRequired = new MessageKey("Exceptions.Validation.ShipmentExport.DomesticForeignIndicatorRequired");
                    public static MessageKey DDTCQuantityRequired = new MessageKey("Exceptions.Validation.ShipmentExport.DDTCQuantityRequired");
                    public static MessageKey DDTCUnitOfMeasureRequired = new MessageKey("Exceptions.Validation.ShipmentExport.DDTCUnitOfMeasureRequired");
                    public static MessageKey DDTCSignificantMilitaryEquipmentIndicatorIsValid = new MessageKey("Exceptions.Validation.ShipmentExport.DDTCSignificantMilitaryEquipmentIndicatorIsValid");
                    public static MessageKey DDTCSignificantMilitaryEquipmentIndicatorRequired = new MessageKey("Exceptions.Validation.ShipmentExport.DDTCSignificantMilitaryEquipmentIndicatorRequired");
                    /// <summary>
                    /// LicenseTypeRequired and MovementReferenceNumberFormat end the export group;
                    /// the format key carries no pattern in its string, so a format described to
                    /// the user lives in the resource text.
                    /// </summary>
                    public static MessageKey LicenseTypeRequired = new MessageKey("Exceptions.Validation.ShipmentExport.LicenseTypeRequired");
                    public static MessageKey MovementReferenceNumberFormat = new MessageKey("Exceptions.Validation.ShipmentExport.MovementReferenceNumberFormat");
                }

                // Package Commodity
                public sealed class PackageCommodity
                {
                    /// <summary>
                    /// PackageCommodity keys apply to single commodity lines: country of
                    /// manufacture, schedule codes and units, license data, values, quantities,
                    /// weights and limits on line counts. Several concepts have more than one key,
                    /// each chosen by the condition that requires it.
                    /// </summary>
                    private PackageCommodity() { }

                    public static MessageKey IsRequired = new MessageKey("Exceptions.Validation.PackageCommodity.IsRequired");
                    /// <summary>
                    /// Four country-of-manufacture keys exist: three name the condition that
                    /// requires the country (filing status, CO type or value), and the plain
                    /// CountryOfManufactureIsRequired further down names none; each maps to a
                    /// different entry.
                    /// </summary>
                    public static MessageKey CountryOfManufactureIsRequiredForAESFilingStatus = new MessageKey("Exceptions.Validation.PackageCommodity.CountryOfManufactureIsRequiredForAESFilingStatus");
                    public static MessageKey CountryOfManufactureIsRequiredForCOType = new MessageKey("Exceptions.Validation.PackageCommodity.CountryOfManufactureIsRequiredForCOType");
                    public static MessageKey CountryOfManufactureIsRequiredForValue = new MessageKey("Exceptions.Validation.PackageCommodity.CountryOfManufactureIsRequiredForValue");
                    /// <summary>
                    /// COTypeHarmonizedCodeIsRequired, HarmonizedCodeIsRequired and
                    /// HarmonizedCodeIsRequiredAndMinLength are three separate keys, so a missing
                    /// code and a code that is too short can carry different texts.
                    /// </summary>
                    public static MessageKey COTypeHarmonizedCodeIsRequired = new MessageKey("Exceptions.Validation.PackageCommodity.COTypeHarmonizedCodeIsRequired");
                    public static MessageKey LicenseExpirationDateIsRequired = new MessageKey("Exceptions.Validation.PackageCommodity.LicenseExpirationDateIsRequired");
                    public static MessageKey EccnValue = new MessageKey("Exceptions.Validation.PackageCommodity.EccnValue");
                    public static MessageKey ScheduleB1CodeLicenseSymbol = new MessageKey("Exceptions.Validation.PackageCommodity.ScheduleB1CodeLicenseSymbol");
                    /// <summary>
                    /// Schedule B keys come in Sed and non-Sed forms for the first and second code,
                    /// unit of measure and quantity; for example, SedScheduleB1UnitOfMeasure and
                    /// ScheduleB1UnitOfMeasure hold different strings and need separate entries.
                    /// </summary>
                    public static MessageKey SedScheduleB1Code = new MessageKey("Exceptions.Validation.PackageCommodity.SedScheduleB1Code");
                    public static MessageKey SEDLineAmountValue = new MessageKey("Exceptions.Validation.PackageCommodity.SEDLineAmountValue");
                    public static MessageKey SedScheduleB1UnitOfMeasure = new MessageKey("Exceptions.Validation.PackageCommodity.SedScheduleB1UnitOfMeasure");
                    public static MessageKey SedScheduleB1Quantity = new MessageKey("Exceptions.Validation.PackageCommodity.SedScheduleB1Quantity");
                    public static MessageKey ScheduleB1UnitOfMeasure = new MessageKey("Exceptions.Validation.PackageCommodity.ScheduleB1UnitOfMeasure");
                    public static MessageKey ScheduleB2UnitOfMeasure = new MessageKey("Exceptions.Validation.PackageCommodity.ScheduleB2UnitOfMeasure");
                    public static MessageKey SedScheduleB2UnitOfMeasure = new MessageKey("Exceptions.Validation.PackageCommodity.SedScheduleB2UnitOfMeasure");
                    public static MessageKey SedScheduleB2Quantity = new MessageKey("Exceptions.Validation.PackageCommodity.SedScheduleB2Quantity");
                    /// <summary>
                    /// CommodityWeightSed and CommodityWeightCoType split the weight rule by the
                    /// condition it applies under, each with its own entry.
                    /// </summary>
                    public static MessageKey CommodityWeightSed = new MessageKey("Exceptions.Validation.PackageCommodity.CommodityWeightSed");
                    public static MessageKey CommodityWeightCoType = new MessageKey("Exceptions.Validation.PackageCommodity.CommodityWeightCoType");
                    public static MessageKey LicenseInformationIsRequired = new MessageKey("Exceptions.Validation.PackageCommodity.LicenseInformationIsRequired");
                    public static MessageKey ScheduleBCodeIsRequired = new MessageKey("Exceptions.Validation.PackageCommodity.ScheduleBCodeIsRequired");
                    /// <summary>
                    /// Three form-related keys differ by case: MaxFiveLineItemsForUspsFormCn22 has
                    /// the limit in its name, while SingleItemForCombinedUspsFormCn22 and
                    /// MaxItemsForCombinedUspsFormCn22 cover the combined form; none shares a
                    /// string with another.
                    /// </summary>
                    public static MessageKey MaxFiveLineItemsForUspsFormCn22 = new MessageKey("Exceptions.Validation.PackageCommodity.MaxFiveLineItemsForUspsFormCn22");
                    public static MessageKey SingleItemForCombinedUspsFormCn22 = new MessageKey("Exceptions.Validation.PackageCommodity.SingleItemForCombinedUspsFormCn22");
                    public static MessageKey NetCostCodeRVCBeginDateIsRequied = new MessageKey("Exceptions.Validation.PackageCommodity.NetCostCodeRVCBeginDateIsRequied");
                    public static MessageKey NetCostCodeRVCEndDateIsRequied = new MessageKey("Exceptions.Validation.PackageCommodity.NetCostCodeRVCEndDateIsRequied");
                    public static MessageKey HarmonizedCodeIsRequired = new MessageKey("Exceptions.Validation.PackageCommodity.HarmonizedCodeIsRequired");
                    public static MessageKey ProducerOfGoodsCodeIsRequired = new MessageKey("Exceptions.Validation.PackageCommodity.ProducerOfGoodsCodeIsRequired");
                    public static MessageKey CountryOfManufactureIsRequired = new MessageKey("Exceptions.Validation.PackageCommodity.CountryOfManufactureIsRequired");
                    public static MessageKey NetCostCodeIsRequired = new MessageKey("Exceptions.Validation.PackageCommodity.NetCostCodeIsRequired");
                    /// <summary>
                    /// These greater-than-zero keys are specific to commodity value and quantity
                    /// and are distinct from Parameters.MustBeGreaterThanZero, which names no
                    /// field.
                    /// </summary>
                    public static MessageKey CommodityValueMustBeGreaterThanZero = new MessageKey("Exceptions.Validation.PackageCommodity.CommodityValueMustBeGreaterThanZero");
                    public static MessageKey CommodityQuantityMustBeGreaterThanZero = new MessageKey("Exceptions.Validation.PackageCommodity.CommodityQuantityMustBeGreaterThanZero");
                    /// <summary>
                    /// The ExceedsMax keys for invoice line number, commodity value and commodity
                    /// weight carry no limits in their strings.
                    /// </summary>
                    public static MessageKey DHLInvoiceLineNumberExceedsMax = new MessageKey("Exceptions.Validation.PackageCommodity.DHLInvoiceLineNumberExceedsMax");
                    public static MessageKey CommodityValueExceedsMax = new MessageKey("Exceptions.Validation.PackageCommodity.CommodityValueExceedsMax");
                    public static MessageKey CommodityWeightExceedsMax = new MessageKey("Exceptions.Validation.PackageCommodity.CommodityWeightExceedsMax");
                    public static MessageKey MaxItemsForCombinedUspsFormCn22 = new MessageKey("Exceptions.Validation.PackageCommodity.MaxItemsForCombinedUspsFormCn22");
                    /// <summary>
                    /// CommodityWeightMustBePoundsOrKilograms and
                    /// CommodityWeightsSmallerThanTotalWeight cover the unit and the sum of line
                    /// weights against the total, as separate entries.
                    /// </summary>
                    public static MessageKey CommodityWeightMustBePoundsOrKilograms = new MessageKey("Exceptions.Validation.PackageCommodity.CommodityWeightMustBePoundsOrKilograms");
                    public static MessageKey CommodityWeightsSmallerThanTotalWeight = new MessageKey("Exceptions.Validation.PackageCommodity.CommodityWeightsSmallerThanTotalWeight");
                    public static MessageKey HarmonizedCodeIsRequiredAndMinLength = new MessageKey("Exceptions.Validation.PackageCommodity.HarmonizedCodeIsRequiredAndMinLength");
                }

                // Package Hazmat
                public sealed class PackageHazmat
                {
                    /// <summary>
                    /// PackageHazmat keys cover hazardous material details on a package: class,
                    /// packing, emergency contact, regulation values, destination and weight
                    /// limits, and options allowed for a service.
                    /// </summary>
                    private PackageHazmat() { }

                    public static MessageKey IsRequired = new MessageKey("Exceptions.Validation.PackageHazmat.IsRequired");
                    public static MessageKey ClassDivisionNumberIsRequired = new MessageKey("Exceptions.Validation.PackageHazmat.ClassDivisionNumberIsRequired");
                    public static MessageKey PackingInstructionsIsRequired = new MessageKey("Exceptions.Validation.PackageHazmat.PackingInstructionsIsRequired");
                    public static MessageKey PackingTypeIsRequired = new MessageKey("Exceptions.Validation.PackageHazmat.PackingTypeIsRequired");
                    /// <summary>
                    /// EmergencyPhoneNumberIsRequired and EmergencyPhoneContactIsRequired are
                    /// separate entries, so a missing number and a missing contact are reported
                    /// with different texts.
                    /// </summary>
                    public static MessageKey EmergencyPhoneNumberIsRequired = new MessageKey("Exceptions.Validation.PackageHazmat.EmergencyPhoneNumberIsRequired");
                    public static MessageKey EmergencyPhoneContactIsRequired = new MessageKey("Exceptions.Validation.PackageHazmat.EmergencyPhoneContactIsRequired");
                    public static MessageKey QValueIsRequired = new MessageKey("Exceptions.Validation.PackageHazmat.QValueIsRequired");
                    /// <summary>
                    /// The regulation indicator has two keys whose names end in different suffixes,
                    /// and the regulatory quantity code has its own; each suffix appears in the key
                    /// string, so each needs its own entry.
                    /// </summary>
                    public static MessageKey RegulationIndicatorValueDALSALOR = new MessageKey("Exceptions.Validation.PackageHazmat.RegulationIndicatorValueDALSALOR");
                    public static MessageKey RegulatoryQuantityCodeDALSALOR = new MessageKey("Exceptions.Validation.PackageHazmat.RegulatoryQuantityCodeDALSALOR");
                    public static MessageKey RegulationIndicatorValueFDX = new MessageKey("Exceptions.Validation.PackageHazmat.RegulationIndicatorValueFDX");
                    public static MessageKey SpecialServiceIsRequired = new MessageKey("Exceptions.Validation.PackageHazmat.SpecialServiceIsRequired");
                    public static MessageKey HazamatGroundNotAvailableToDestination = new MessageKey("Exceptions.Validation.PackageHazmat.HazamatGroundNotAvailableToDestination");
                    public static MessageKey HazamatItemNotAvailableToDestination = new MessageKey("Exceptions.Validation.PackageHazmat.HazamatItemNotAvailableToDestination");
                    public static MessageKey HazamatMaximumPackageWeightExceeded = new MessageKey("Exceptions.Validation.PackageHazmat.HazamatMaximumPackageWeightExceeded");
                    public static MessageKey HazamatItemCountExceeded = new MessageKey("Exceptions.Validation.PackageHazmat.HazamatItemCountExceeded");
                    public static MessageKey HazamatItemRequired = new MessageKey("Exceptions.Validation.PackageHazmat.HazamatItemRequired");
                    /// <summary>
                    /// DangerousGoodsOptionNotAvailableForService and
                    /// ContentHazmatOptionNotAvailableForService share an ending but are separate
                    /// strings.
                    /// </summary>
                    public static MessageKey DangerousGoodsOptionNotAvailableForService = new MessageKey("Exceptions.Validation.PackageHazmat.DangerousGoodsOptionNotAvailableForService");
                    public static MessageKey PackagingTypeAndQuantityIsRequired = new MessageKey("Exceptions.Validation.PackageHazmat.HazmatPackagingTypeAndGroupIsRequired");
                    /// <summary>
                    /// TransportationModeIsRequired and DangerousGoodsPackingMethodCombinationRule
                    /// end this group; the combination rule key names no combination, so any detail
                    /// comes from the resource text.
                    /// </summary>
                    public static MessageKey TransportationModeIsRequired = new MessageKey("Exceptions.Validation.PackageHazmat.TransportationModeIsRequired");
                    public static MessageKey DangerousGoodsPackingMethodCombinationRule = new MessageKey("Exceptions.Validation.PackageHazmat.DangerousGoodsPackingMethodCombinationRule");
                    public static MessageKey ContentHazmatOptionNotAvailableForService = new MessageKey("Exceptions.Validation.PackageHazmat.ContentHazmatOptionNotAvailableForService");
                }

                // Special Service
                public sealed class SpecialService
                {
                    /// <summary>
                    /// SpecialService is the largest validation group; blank lines split it into
                    /// runs such as Saturday delivery, billing, declared value, sensor, freight
                    /// pricing, destination-country limits, access point, notifications and
                    /// ready-by times. Every key string starts with
                    /// Exceptions.Validation.SpecialService..
                    /// </summary>
                    private SpecialService() { }

                    /// <summary>
                    /// The Saturday delivery keys name the reason a request is refused: the service
                    /// and destination, the presence of returns, or the ship date; each reason maps
                    /// to its own entry.
                    /// </summary>
                    public static MessageKey SaturdayDeliveryNotValidForServiceAndDestination = new MessageKey("Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceAndDestination");
                    public static MessageKey SaturdayDeliveryNotValidForServiceWithReturns = new MessageKey("Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForServiceWithReturns");
                    public static MessageKey SaturdayDeliveryNotValidForShipDate = new MessageKey("Exceptions.Validation.SpecialService.SaturdayDeliveryNotValidForShipDate");        
                    /// <summary>
                    /// MutuallyExclusive and MustOccurTogether name no special service, so one
                    /// entry each serves every pair of services they are used with.
                    /// </summary>
                    public static MessageKey MutuallyExclusive = new MessageKey("Exceptions.Validation.SpecialService.MutuallyExclusive");
                    public static MessageKey MustOccurTogether = new MessageKey("Exceptions.Validation.SpecialService.MustOccurTogether");
                    public static MessageKey BillReceipientNotValidWithReturns =new MessageKey("Exceptions.Validation.SpecialService.BillReceipientNotValidWithReturns");
                    /// <summary>
                    /// The billing keys cover billing options with freight pricing, a third-party
                    /// destination rule and the bill-to country; the bill-to address details
                    /// further down are separate keys.
                    /// </summary>
                    public static MessageKey BillingOptionsTypeNotValidWithFreightPricing = new MessageKey("Exceptions.Validation.SpecialService.BillingOptionsTypeNotValidWithFreightPricing");
                    public static MessageKey BillThirdPartyShipmentDestinationRule = new MessageKey("Exceptions.Validation.SpecialService.BillThirdPartyShipmentDestinationRule");
                    public static MessageKey BillToAddressCountryNotValidForShipment = new MessageKey("Exceptions.Validation.SpecialService.BillToAddressCountryNotValidForShipment");
                    /// <summary>
                    /// MaxDeclaredValue has two variants, with shipper release and with returns,
                    /// plus DeclaredValueRequired later on; all four hold distinct strings.
                    /// </summary>
                    public static MessageKey MaxDeclaredValue = new MessageKey("Exceptions.Validation.SpecialService.MaxDeclaredValue");
                    public static MessageKey MaxDeclaredValueWithShipperRelease = new MessageKey("Exceptions.Validation.SpecialService.MaxDeclaredValueWithShipperRelease");
                    public static MessageKey MaxDeclaredValueWithReturns = new MessageKey("Exceptions.Validation.SpecialService.MaxDeclaredValueWithReturns");
                    public static MessageKey ContactNameRequired = new MessageKey("Exceptions.Validation.SpecialService.ContactNameRequired");
                    public static MessageKey PhoneNumberRequired = new MessageKey("Exceptions.Validation.SpecialService.PhoneNumberRequired");
                    public static MessageKey BillToAddressRequired = new MessageKey("Exceptions.Validation.SpecialService.BillToAddressRequired");
                    public static MessageKey BillToAccountNumberRequired = new MessageKey("Exceptions.Validation.SpecialService.BillToAccountNumberRequired");
                    public static MessageKey BillToAccountNumberFormatNotValid = new MessageKey("Exceptions.Validation.SpecialService.BillToAccountNumberFormatNotValid");
                    public static MessageKey BillToAddressStateProvinceNotValid = new MessageKey("Exceptions.Validation.SpecialService.BillToAddressStateProvinceNotValid");
                    /// <summary>
                    /// The sensor keys pair a required special service with a format check on the
                    /// identifier value; neither string contains the expected format.
                    /// </summary>
                    public static MessageKey SensorIdentifierSpecialServiceIsRequired = new MessageKey("Exceptions.Validation.SpecialService.SensorIdentifierSpecialServiceIsRequired");
                    public static MessageKey SensorIdentifierIDValueFormat = new MessageKey("Exceptions.Validation.SpecialService.SensorIdentifierIDValueFormat");

                    /// <summary>
                    /// FreightPricingNmfcNumberFormat here and UpgFreightPricingNmfcNumberFormat in
                    /// the Shipment group both have key strings under
                    /// Exceptions.Validation.SpecialService., but they hold different strings and
                    /// need separate entries.
                    /// </summary>
                    public static MessageKey FreightPricingSpecialServiceIsRequired = new MessageKey("Exceptions.Validation.SpecialService.FreightPricingSpecialServiceIsRequired");
                    public static MessageKey FreightPricingNmfcNumberFormat = new MessageKey("Exceptions.Validation.SpecialService.FreightPricingNmfcNumberFormat");
                    
                    /// <summary>
                    /// Five keys refuse a service for the destination country: commercial invoice
                    /// removal, direct delivery only, direct-to-retail collect on delivery,
                    /// paperless invoice and the paperless certificate of origin; each is its own
                    /// entry.
                    /// </summary>
                    public static MessageKey CommercialInvoiceRemovalNotValidForDestinationCountry = new MessageKey("Exceptions.Validation.SpecialService.CommercialInvoiceRemovalNotValidForDestinationCountry");
                    public static MessageKey DirectDeliveryOnlyNotValidForDestinationCountry = new MessageKey("Exceptions.Validation.SpecialService.DirectDeliveryOnlyNotValidForDestinationCountry");
                    public static MessageKey DirectToRetailCollectOnDeliveryNotValidForDestinationCountry = new MessageKey("Exceptions.Validation.SpecialService.DirectToRetailCollectOnDeliveryNotValidForDestinationCountry");
                    public static MessageKey PaperlessInvoiceNotValidForDestinationCountry = new MessageKey("Exceptions.Validation.SpecialService.PaperlessInvoiceNotValidForDestinationCountry");
                    public static MessageKey PaperlessNaftaCertOrgNotValidForDestinationCountry = new MessageKey("Exceptions.Validation.SpecialService.PaperlessNaftaCertOrgNotValidForDestinationCountry");
                    public static MessageKey MustIncludeASignatureRequiredSpecialService = new MessageKey("Exceptions.Validation.SpecialService.MustIncludeASignatureRequiredSpecialService");
                    public static MessageKey BillingOptionsCollectIsNotValid = new MessageKey("Exceptions.Validation.SpecialService.BillingOptionsCollectIsNotValid");
                    public static MessageKey NotValidForRequestedService = new MessageKey("Exceptions.Validation.SpecialService.NotValidForRequestedService");
                    /// <summary>
                    /// DescriptionOfGoodsRequired here holds
                    /// Exceptions.Validation.SpecialService.DescriptionOfGoodsRequired, distinct
                    /// from the ShipmentExport field of the same name.
                    /// </summary>
                    public static MessageKey DescriptionOfGoodsRequired = new MessageKey("Exceptions.Validation.SpecialService.DescriptionOfGoodsRequired");
                    public static MessageKey TimeDefiniteDeliveryDateTime = new MessageKey("Exceptions.Validation.SpecialService.TimeDefiniteDeliveryDateTime");
                    /// <summary>
                    /// The electronic return label keys require a reference address and an email
                    /// address on it, as two separate entries.
                    /// </summary>
                    public static MessageKey ElectronicReturnLabelReferenceAddressRequired = new MessageKey("Exceptions.Validation.SpecialService.ElectronicReturnLabelReferenceAddressRequired");
                    public static MessageKey ElectronicReturnLabelReferenceAddressEmailAddressRequired = new MessageKey("Exceptions.Validation.SpecialService.ElectronicReturnLabelReferenceAddressEmailAddressRequired");
                    public static MessageKey UndeliverableEmailAddressRequired = new MessageKey("Exceptions.Validation.SpecialService.UndeliverableEmailAddressRequired");

                    public static MessageKey QuantumViewShipNotificationEmailIsRequired = new MessageKey("Exceptions.Validation.SpecialService.QuantumViewShipNotificationEmailIsRequired");
                    public static MessageKey DeclaredValueRequired = new MessageKey("Exceptions.Validation.SpecialService.DeclaredValueRequired");
                    
                    /// <summary>
                    /// The access point run covers the release code format, its combination with
                    /// addressee-only delivery and direct to retail, package limits on length,
                    /// length plus girth and weight, and two combinations refused with HFP; no
                    /// limit or format appears in the strings.
                    /// </summary>
                    public static MessageKey AccessPointReleaseCodeFormat = new MessageKey("Exceptions.Validation.SpecialService.AccessPointReleaseCodeFormat");
                    public static MessageKey AccessPointReleaseCodeWithAddresseeOnlyDelivery = new MessageKey("Exceptions.Validation.SpecialService.AccessPointReleaseCodeWithAddresseeOnlyDelivery");
                    public static MessageKey AccessPointDirectToRetailEmailAddressReqiured = new MessageKey("Exceptions.Validation.SpecialService.AccessPointDirectToRetailEmailAddressReqiured");
                    public static MessageKey AccessPointReleaseCodeRequiresDirectToRetail = new MessageKey("Exceptions.Validation.SpecialService.AccessPointReleaseCodeRequiresDirectToRetail");
                    public static MessageKey AccessPointPackageMaxLengthGirth = new MessageKey("Exceptions.Validation.SpecialService.AccessPointPackageMaxLengthGirth");
                    public static MessageKey AccessPointPackageMaxLength = new MessageKey("Exceptions.Validation.SpecialService.AccessPointPackageMaxLength");
                    public static MessageKey AccessPointPackageMaxWeight = new MessageKey("Exceptions.Validation.SpecialService.AccessPointPackageMaxWeight");
                    public static MessageKey AccessPointReleaseCodeNotValidWithHFP = new MessageKey("Exceptions.Validation.SpecialService.AccessPointReleaseCodeNotValidWithHFP");
                    public static MessageKey AccessPointEmailAddressNotValidWithHFP = new MessageKey("Exceptions.Validation.SpecialService.AccessPointEmailAddressNotValidWithHFP");

                    public static MessageKey NotificationSpecialServiceRequiresValue = new MessageKey("Exceptions.Validation.SpecialService.NotificationSpecialServiceRequiresValue");
                    public static MessageKey CustomsValueRequired = new MessageKey("Exceptions.Validation.SpecialService.CustomsValueRequired");
                    public static MessageKey Unavailable = new MessageKey("Exceptions.Validation.SpecialService.Unavailable");
                    public static MessageKey AustralianTaxOfficeRequired = new MessageKey("Exceptions.Validation.SpecialService.AustralianTaxOfficeRequired");
                    /// <summary>
                    /// Three notification keys tie notifications to returns: two require returns
                    /// and one forbids them, each with its own entry.
                    /// </summary>
                    public static MessageKey QuantumViewInTransitNotificationMustIncludeReturns = new MessageKey("Exceptions.Validation.SpecialService.QuantumViewInTransitNotificationMustIncludeReturns");
                    public static MessageKey QuantumViewInboundNotificationMustIncludeReturns = new MessageKey("Exceptions.Validation.SpecialService.QuantumViewInboundNotificationMustIncludeReturns");
                    public static MessageKey QuantumViewShipNotificationMustNotIncludeReturns = new MessageKey("Exceptions.Validation.SpecialService.QuantumViewShipNotificationMustNotIncludeReturns");
                    
                    /// <summary>
                    /// These keys cover residential delivery, pallet package count, delivery time
                    /// window, issuing country, registration number format and dangerous goods
                    /// across several pieces, each as a separate entry.
                    /// </summary>
                    public static MessageKey ResidentialDeliveryRequired = new MessageKey("Exceptions.Validation.SpecialService.ResidentialDeliveryRequired");
                    public static MessageKey PalletPackageCountRequired = new MessageKey("Exceptions.Validation.SpecialService.PalletPackageCountRequired");
                    public static MessageKey DeliveryTimeWindowRequired = new MessageKey("Exceptions.Validation.SpecialService.DeliveryTimeWindowRequired");
                    public static MessageKey IssuingCountryNotValid = new MessageKey("Exceptions.Validation.SpecialService.IssuingCountryNotValid");
                    public static MessageKey RegistrationNumberFormatNotValid = new MessageKey("Exceptions.Validation.SpecialService.RegistrationNumberFormatNotValid");
                    public static MessageKey MultipieceDanagerousGoods = new MessageKey("Exceptions.Validation.SpecialService.MultipieceDanagerousGoods");

                    /// <summary>
                    /// FreightCollectRequiresBillRecipient is distinct from
                    /// BillReceipientNotValidWithReturns above, though both concern the bill
                    /// recipient.
                    /// </summary>
                    public static MessageKey FreightCollectRequiresBillRecipient = new MessageKey("Exceptions.Validation.SpecialService.FreightCollectRequiresBillRecipient");

                    /// <summary>
                    /// The ready-by keys split a time in the past, a day that is not valid and a
                    /// day in the past into three entries.
                    /// </summary>
                    public static MessageKey ReadyByTimeIsInThePast = new MessageKey("Exceptions.Validation.SpecialService.ReadyByTimeIsInThePast");
                    public static MessageKey ReadyByDayIsNotValid = new MessageKey("Exceptions.Validation.SpecialService.ReadyByDayIsNotValid");
                    public static MessageKey ReadyByDayIsInThePast = new MessageKey("Exceptions.Validation.SpecialService.ReadyByDayIsInThePast");


                }

                //ReferenceAddress Schema Rules
                public sealed class ReferenceAddress
                {
                    /// <summary>
                    /// ReferenceAddress keys name the field missing from a reference address:
                    /// billing company name, notification company name and email or fax, the
                    /// bill-to lines, and the Hal address fields.
                    /// </summary>
                    private ReferenceAddress() { }

                    public static MessageKey BillingAddressCompanyNameIsRequired = new MessageKey("Exceptions.Validation.ReferenceAddress.BillingAddressCompanyNameIsRequired");
                    public static MessageKey QuantumViewAddressCompanyNameIsRequired = new MessageKey("Exceptions.Validation.ReferenceAddress.QuantumViewAddressCompanyNameIsRequired");
                    public static MessageKey QuantumViewAddressEmailOrFaxIsRequired = new MessageKey("Exceptions.Validation.ReferenceAddress.QuantumViewAddressEmailOrFaxIsRequired");
                    /// <summary>
                    /// The BillToAddressLine1Required, BillToCityRequired and
                    /// BillToPostalCodeRequired keys live here, apart from
                    /// SpecialService.BillToAddressRequired, which covers the address as a whole.
                    /// </summary>
                    public static MessageKey BillToAddressLine1Required = new MessageKey("Exceptions.Validation.ReferenceAddress.BillToAddressLine1Required");
                    public static MessageKey BillToCityRequired = new MessageKey("Exceptions.Validation.ReferenceAddress.BillToCityRequired");
                    public static MessageKey BillToPostalCodeRequired = new MessageKey("Exceptions.Validation.ReferenceAddress.BillToPostalCodeRequired");
                    /// <summary>
                    /// The Hal keys cover company name, first address line, city, state and postal
                    /// code; state has both a required key and a not-valid key.
                    /// </summary>
                    public static MessageKey HalCompanyNameRequired = new MessageKey("Exceptions.Validation.ReferenceAddress.HalCompanyNameRequired");
                    public static MessageKey HalAddressLine1Required = new MessageKey("Exceptions.Validation.ReferenceAddress.HalAddressLine1Required");
                    public static MessageKey HalCityRequired = new MessageKey("Exceptions.Validation.ReferenceAddress.HalCityRequired");
                    public static MessageKey HalStateRequired = new MessageKey("Exceptions.Validation.ReferenceAddress.HalStateRequired");
                    public static MessageKey HalStateNotValid = new MessageKey("Exceptions.Validation.ReferenceAddress.HalStateNotValid");
                    public static MessageKey HalPostalCodeRequired = new MessageKey("Exceptions.Validation.ReferenceAddress.HalPostalCodeRequired");
                }

                //Package
                public sealed class Package
                {
                    /// <summary>
                    /// Package keys apply to a single package: count, dimensions, special service
                    /// occurrence, parameters and availability, residential delivery, box sizes and
                    /// weights for named packaging, product details, and size limits for one
                    /// service.
                    /// </summary>
                    public Package()
                        : base() { }

                    public static MessageKey MaximumPackageCount = new MessageKey("Exceptions.Validation.Package.MaximumPackageCount");
                    /// <summary>
                    /// DimensionLength is one key, while DimensionRequiredLength,
                    /// DimensionRequiredWidth and DimensionRequiredHeight below give each missing
                    /// dimension its own entry.
                    /// </summary>
                    public static MessageKey DimensionLength = new MessageKey("Exceptions.Validation.Package.DimensionLength");
                    public static MessageKey SpecialServiceOccurence = new MessageKey("Exceptions.Validation.Package.SpecialServiceOccurence");
                    public static MessageKey SpecialServiceType = new MessageKey("Exceptions.Validation.Package.SpecialServiceOccurence");
                    /// <summary>
                    /// The special service parameter keys split a general parameter problem, a date
                    /// value and a format into three entries.
                    /// </summary>
                    public static MessageKey SpecialServiceParameter = new MessageKey("Exceptions.Validation.Package.SpecialServiceParameter");
                    public static MessageKey SpecialServiceParameterDateValue = new MessageKey("Exceptions.Validation.Package.SpecialServiceParameterDateValue");
                    public static MessageKey SpecialServiceParameterFormat = new MessageKey("Exceptions.Validation.Package.SpecialServiceParameterFormat");
                    public static MessageKey SpecialServiceAvailable = new MessageKey("Exceptions.Validation.Package.SpecialServiceAvailable");
                    /// <summary>
                    /// ResidentialDeliveryAvailable and ResidentialDeliveryDestinationAvailable are
                    /// separate strings, one naming the destination.
                    /// </summary>
                    public static MessageKey ResidentialDeliveryAvailable = new MessageKey("Exceptions.Validation.Package.ResidentialDeliveryAvailable");
                    public static MessageKey ResidentialDeliveryDestinationAvailable = new MessageKey("Exceptions.Validation.Package.ResidentialDeliveryDestinationAvailable");
                    public static MessageKey DimensionRequiredLength = new MessageKey("Exceptions.Validation.Package.DimensionRequiredLength");
                    public static MessageKey DimensionRequiredWidth = new MessageKey("Exceptions.Validation.Package.DimensionRequiredWidth");
                    public static MessageKey DimensionRequiredHeight = new MessageKey("Exceptions.Validation.Package.DimensionRequiredHeight");
                    /// <summary>
                    /// The packaging keys give each box size, the tube and the pak its own
                    /// dimension entry, plus one weight key for the large box.
                    /// </summary>
                    public static MessageKey DALSALORPackagingSmallBoxDimensions = new MessageKey("Exceptions.Validation.Package.DALSALORPackagingSmallBoxDimensions");
                    public static MessageKey DALSALORPackagingMediumBoxDimensions = new MessageKey("Exceptions.Validation.Package.DALSALORPackagingMediumBoxDimensions");
                    public static MessageKey DALSALORPackagingLargeBoxDimensions = new MessageKey("Exceptions.Validation.Package.DALSALORPackagingLargeBoxDimensions");
                    public static MessageKey DALSALORPackagingLargeBoxWeightThirty = new MessageKey("Exceptions.Validation.Package.DALSALORPackagingLargeBoxWeightThirty");
                    public static MessageKey DALSALORPackagingTubeDimensions = new MessageKey("Exceptions.Validation.Package.DALSALORPackagingTubeDimensions");
                    public static MessageKey DALSALORPackagingPakDimensions = new MessageKey("Exceptions.Validation.Package.DALSALORPackagingPakDimensions");
                    public static MessageKey ProductDetailsRequired = new MessageKey("Exceptions.Validation.Package.ProductDetailsRequired");
                    public static MessageKey ProductPriceValueIsMoney = new MessageKey("Exceptions.Validation.Package.ProductPriceValueIsMoney");
                    /// <summary>
                    /// MinimumHeightForInternationalFirstClass and
                    /// LengthLimitsForInternationalFirstClass are separate keys; neither string
                    /// holds a number.
                    /// </summary>
                    public static MessageKey MinimumHeightForInternationalFirstClass =new MessageKey("Exceptions.Validation.Package.MinimumHeightForInternationalFirstClass");
                    public static MessageKey LengthLimitsForInternationalFirstClass = new MessageKey("Exceptions.Validation.Package.LengthLimitsForInternationalFirstClass");
                    
                }

                /// <summary>
                /// Inside Validation and its nested classes, the simple names Package and Shipment
                /// resolve to the nested classes declared here before any other type with those
                /// names, so code added within this branch must qualify such a type to reach it.
                /// </summary>
                public sealed class Shipment
                {
                    public Shipment()
                        : base() { }

                    /// <summary>
                    /// Shipment keys cover the rating site name, ship-to details, service and
                    /// special service rules for the destination, billing options, site service
                    /// codes, sequence limits, air waybill details, delivery contacts and
                    /// account-based rules.
                    /// </summary>
                    public static MessageKey SolmerenRatingSiteName = new MessageKey("Exceptions.Validation.Shipment.SolmerenRatingSiteName");
                    /// <summary>
                    /// The ship-to keys each name one missing or invalid part of the destination
                    /// address or contact; ShipToPhoneNumberOrEmail is one key covering both
                    /// alternatives.
                    /// </summary>
                    public static MessageKey ShipToDesignation = new MessageKey("Exceptions.Validation.Shipment.ShipToDesignation");
                    public static MessageKey DestinationCountryName = new MessageKey("Exceptions.Validation.Shipment.DestinationCountryName");
                    public static MessageKey ShipToState = new MessageKey("Exceptions.Validation.Shipment.ShipToState");
                    public static MessageKey ShipToPostalCode = new MessageKey("Exceptions.Validation.Shipment.ShipToPostalCode");
                    public static MessageKey ShipToZipCodeFormat = new MessageKey("Exceptions.Validation.Shipment.ShipToZipCodeFormat");
                    public static MessageKey ShipToPhoneNumber = new MessageKey("Exceptions.Validation.Shipment.ShipToPhoneNumber");
                    public static MessageKey ShipToPhoneNumberOrEmail = new MessageKey("Exceptions.Validation.Shipment.ShipToPhoneNumberOrEmail");
                    public static MessageKey ShipToContact = new MessageKey("Exceptions.Validation.Shipment.ShipToContact");
                    public static MessageKey ShipToCity = new MessageKey("Exceptions.Validation.Shipment.ShipToCity");
                    /// <summary>
                    /// ServiceDestination and ServiceDestinationCountryName are separate entries,
                    /// one naming the country.
                    /// </summary>
                    public static MessageKey ServiceDestination = new MessageKey("Exceptions.Validation.Shipment.ServiceDestination");
                    public static MessageKey ServiceDestinationCountryName = new MessageKey("Exceptions.Validation.Shipment.ServiceDestinationCountryName");
                    public static MessageKey SpecialServiceOccurence = new MessageKey("Exceptions.Validation.Shipment.SpecialServiceOccurence");
                    public static MessageKey SpecialServiceType = new MessageKey("Exceptions.Validation.Shipment.SpecialServiceOccurence");
                    public static MessageKey SpecialServiceParameter = new MessageKey("Exceptions.Validation.Shipment.SpecialServiceParameter");
                    public static MessageKey SpecialServiceAvailable = new MessageKey("Exceptions.Validation.Shipment.SpecialServiceAvailable");
                    public static MessageKey BillingOptionsDestination = new MessageKey("Exceptions.Validation.Shipment.BillingOptionsDestination");
                    public static MessageKey SpecialServiceDestination = new MessageKey("Exceptions.Validation.Shipment.SpecialServiceDestination");
                    public static MessageKey SiteServiceCodeFormat = new MessageKey("Exceptions.Validation.Shipment.SiteServiceCodeFormat");
                    /// <summary>
                    /// LetterShipmentsMayBeSinglePieceOnly carries no piece count in its key.
                    /// </summary>
                    public static MessageKey LetterShipmentsMayBeSinglePieceOnly = new MessageKey("Exceptions.Validation.Shipment.LetterShipmentsMayBeSinglePieceOnly");
                    public static MessageKey ProNumberSequenceFull = new MessageKey("Exceptions.Validation.Shipment.ProNumberSequenceFull");
                    /// <summary>
                    /// AirWaybillIsRequired and FimAirWaybillLength split a missing air waybill
                    /// from one of the wrong length.
                    /// </summary>
                    public static MessageKey AirWaybillIsRequired = new MessageKey("Exceptions.Validation.Shipment.AirWaybillIsRequired");
                    public static MessageKey FimAirWaybillLength = new MessageKey("Exceptions.Validation.Shipment.FimAirWaybillLength");
                    /// <summary>
                    /// This field sits in the Shipment group, but its key string starts with
                    /// Exceptions.Validation.SpecialService., so its resource entry sits among the
                    /// special service entries.
                    /// </summary>
                    public static MessageKey UpgFreightPricingNmfcNumberFormat = new MessageKey("Exceptions.Validation.SpecialService.UpgFreightPricingNmfcNumberFormat");
                    /// <summary>
                    /// The delivery keys accept alternatives: a delivery contact or a ship-to
                    /// customer, and a delivery contact name or a ship-to contact, each as one
                    /// entry.
                    /// </summary>
                    public static MessageKey DeliveryDetailRequired = new MessageKey("Exceptions.Validation.Shipment.DeliveryDetailRequired");
                    public static MessageKey DeliveryContactOrShipToCustomerRequired = new MessageKey("Exceptions.Validation.Shipment.DeliveryContactOrShipToCustomerRequired");
                    public static MessageKey DeliveryContactNameOrShipToContactRequired = new MessageKey("Exceptions.Validation.Shipment.DeliveryContactNameOrShipToContactRequired");
                    /// <summary>
                    /// The last keys in this group name account or label rules for particular
                    /// services; each is a separate entry.
                    /// </summary>
                    public static MessageKey RequireFirstAndLastNameForToAndFrom = new MessageKey("Exceptions.Validation.Shipment.RequireFirstAndLastNameForToAndFrom");
                    public static MessageKey POSInternationalAPOPTFASAccountRule = new MessageKey("Exceptions.Validation.Shipment.POSInternationalAPOPTFASAccountRule");
                    public static MessageKey PayOnUseReturnLabelZip4ValidRule = new MessageKey("Exceptions.Validation.Shipment.PayOnUseReturnLabelZip4ValidRule");
                    public static MessageKey ServiceAvailabelForAccountTypeRule = new MessageKey("Exceptions.Validation.Shipment.ServiceAvailabelForAccountTypeRule");
                }

                /// <summary>
                /// Account keys cover account-level requirements: shipper number, contract service
                /// settings, numeric reference and cost center values, mailer code, verification,
                /// processing location, customer ID and supported transaction types.
                /// </summary>
                public sealed class Account
                {
                    public Account()
                        : base() { }
                    public static MessageKey ShipperNumberRequired = new MessageKey("Exceptions.Validation.Account.ShipperNumberRequired");
                    /// <summary>
                    /// The contract service keys cover a service that is not enabled, single-piece
                    /// use, an available sequence, a required sub classification and configuration
                    /// settings, each with its own entry.
                    /// </summary>
                    public static MessageKey ContractServiceNotEnabled = new MessageKey("Exceptions.Validation.Account.ContractServiceNotEnabled");
                    public static MessageKey ContractServiceForSinglePieceShipments = new MessageKey("Exceptions.Validation.Account.ContractServiceForSinglePieceShipments");
                    public static MessageKey ContractServiceSequenceAvailable = new MessageKey("Exceptions.Validation.Account.ContractServiceSequenceAvailable");
                    public static MessageKey ContractServiceRequiresSubClassification = new MessageKey("Exceptions.Validation.Account.ContractServiceRequiresSubClassification");
                    /// <summary>
                    /// ReferenceFieldValueMustBeNumeric and CostCenterMustBeNumeric are separate
                    /// keys; CostCenterReferenceValueIsRequired covers a missing value rather than
                    /// a non-numeric one.
                    /// </summary>
                    public static MessageKey ReferenceFieldValueMustBeNumeric = new MessageKey("Exceptions.Validation.Account.ReferenceFieldValueMustBeNumeric");
                    public static MessageKey CostCenterMustBeNumeric = new MessageKey("Exceptions.Validation.Account.CostCenterMustBeNumeric");
                    public static MessageKey CostCenterReferenceValueIsRequired = new MessageKey("Exceptions.Validation.Account.CostCenterReferenceValueIsRequired");
                    public static MessageKey ContractServiceConfigurationSettingsRequired = new MessageKey("Exceptions.Validation.Account.ContractServiceConfigurationSettingsRequired");
                    public static MessageKey MailerAlphaCodeRequired = new MessageKey("Exceptions.Validation.Account.MailerAlphaCodeRequired");
                    public static MessageKey VerificationRequired= new MessageKey("Exceptions.Validation.Account.VerificationRequired");
                    public static MessageKey ProcessingLocationRequired= new MessageKey("Exceptions.Validation.Account.ProcessingLocationRequired");
                    public static MessageKey CustomerIDRequired = new MessageKey("Exceptions.Validation.Account.CustomerIDRequired");
                    /// <summary>
                    /// TransactionTypeNotSupported is distinct from the Shipping keys about
                    /// transactions that could not be completed.
                    /// </summary>
                    public static MessageKey TransactionTypeNotSupported = new MessageKey("Exceptions.Validation.Account.TransactionTypeNotSupported");
                    
                    
                }

               
            }
        
        }

        /// <summary>
        /// Keys used for feedback messaging
        /// </summary>
        public sealed class Feedback
        {
            /// <summary>
            /// Feedback is the only branch outside Exceptions; its key strings start with
            /// Feedback., so they never share an entry with an exception key.
            /// </summary>
            private Feedback()
                : base() { }

            /// <summary>
            /// SuccessNoResults is the only feedback key here; as a separate type, Feedback
            /// initializes on its own, without touching the Exceptions fields.
            /// </summary>
            public static MessageKey SuccessNoResults = new MessageKey("Feedback.SuccessNoResults");

        }
        #endregion
    }
}
