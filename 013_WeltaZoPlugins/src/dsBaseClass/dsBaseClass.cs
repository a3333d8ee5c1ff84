using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using WeltaZo.Plugins.MessageState;

namespace WeltaZo.Plugins.dsBaseClass
{
    /// <summary>
    /// The shared shipment record. Every string property declared on this class starts as empty,
    /// not null. Data sets, lists and the freight and rate shop details are created in the
    /// constructor. Extensions, ExportInfo and RateShopGroupNames start as null.
    /// </summary>
    [Serializable]
    public class dsBaseClass
    {
        #region Constructors (1) 

        /// <summary>
        /// Runs on every new instance, including ones created during deserialization, before stored
        /// values are applied.
        /// </summary>
        public dsBaseClass()
        {
            // Only the public properties declared on dsBaseClass are found here, because the type
            // is fixed rather than taken from GetType(). String properties added by a derived
            // class are not set by this loop and start as null. Every string property here has a
            // public setter, so SetValue does not fail. A new string property without a setter
            // would make SetValue throw on every construction.
            foreach (PropertyInfo info in typeof(dsBaseClass).GetProperties())
            {
                // Only exact string properties are touched. Nullable types, numbers, bools, enums
                // and the data set properties keep their default values until the assignments
                // below.
                if (info.PropertyType == typeof(string))
                {
                    info.SetValue(this, string.Empty, null);
                }
            }

            // The collections and data sets are created here so that a new instance never hands
            // callers a null container. Extensions, ExportInfo and RateShopGroupNames are not
            // created and stay null until a caller assigns them.
            SpecialServicesDataSet = new SpecialServicesDataSet();
            DropDownListItems = new List<DropDownListItem>();
            HazmatDataSet = new HazmatDataSet();
            ShippingNotes = new List<ShippingNote>();
            SwogDataSet = new SwogDataSet();
            // Replaced, not merged, when a caller assigns a new data set.
            ReferenceAddressDataSet = new ReferenceAddressDataSet();
            PackageDataSet = new PackageDataSet();
            ShipmentDataSet = new ShipmentDataSet();
            ShipmentExportDataSet = new ShipmentExportDataSet();
            PackageCommoditiesDataSet = new PackageCommoditiesDataSet();
            OrderPackagesDataSet = new OrderPackagesDataSet();
            // An enum's zero value is not relied on here: billing always starts as Prepaid and
            // signature as None.
            this.BillingType = BillingTypeOptions.Prepaid;
            SignatureRequired = SignatureOption.None;
            // This is the only place FreightDetails is assigned.
            FreightDetails = new FreightDetails();
            // This is the only place RateShopDetails is assigned.
            RateShopDetails = new RateShopDetails();

            // This runs after the reflection loop, which set TransactionId to empty. Moving it
            // above the loop would wipe out the generated id.
            TransactionId = CorrelationIdGenerator.GetNextId();
        }

        #endregion Constructors 

        #region Common Properties (3) 

        /// <summary>
        /// Each new instance gets its own id from CorrelationIdGenerator. Copying fields from one
        /// instance to another copies this id too.
        /// </summary>
        public string TransactionId { get; set; }
        public bool IsFirstPackage { get; set; }
        public bool AllPackagesShipped { get; set; }

        #endregion Common Properties 

        #region Shipment Properties (333) 

        /// <summary>
        /// Used to populate the SiteName field in the ShipmentTable. This will
        /// default to the WeltaZo sitename and generally should not be
        /// changed.
        /// </summary>
        [Searchable]
        public string SiteName { get; set; }

        [ShipmentsPageSetup]
        public string CustomPrefix { get; set; }
        [ShipmentsPageSetup]
        public string CustomSuffix { get; set; }
        /// <summary>
        /// The OrderNumber will be used by the system in the pick ticket
        /// id section of the carrier manifest output screen to set the order
        /// number or group id for all packages shipped.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string OrderNumber { get; set; }
        /// <summary>
        /// Used to populate ChildOrderNumber field in the PackageTable. This
        /// will typically be the OrderNumber from the kit, although all Order
        /// Child Items (including the component Note) are available in the
        /// PackageDataSet.PackageTable.Component rows.
        /// </summary>
        [Searchable(true)]
        public string ChildOrderNumber { get; set; }
        /// <summary>
        /// This will populate the ProductCode field in the PackageTable. In most
        /// cases, it will be set to OrderNumber, but not in the case of kits. The
        /// OrderNumber will always be populated into the ProductCode field in the
        /// ShipmentTable.
        /// </summary>
        [Searchable(true)]
        public string ChildProductCode { get; set; }
        /// <summary>
        /// The ShipmentNumber will be used by the system to reference this
        /// shipment. The customer may choose to use an external identifying
        /// number that is generated outside of the system, or the system will
        /// automatically assign an internal number that gets used for
        /// workstation printing, and will be the default id used in Digital
        /// Shipper reporting/printing.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ShipmentNumber { get; set; }
        /// <summary>
        /// Marked searchable, like ShipmentNumber.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string InternalShipmentNumber { get; set; }

        /// <summary>
        /// Defaults to 0.
        /// </summary>
        [ShipmentsPageSetup]
        public int LabelQuantity { get; set; }
        public bool LabelPrintEnabled { get; set; }
        public bool LabelPrintToFile { get; set; }
        public int DuplicateBoxCount { get; set; }
        /// <summary>
        /// The OrderNumber will be used by the system in the pick ticket
        /// id section of the carrier manifest output screen to set the order
        /// number or group id for all packages shipped.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ProductCode { get; set; }
        /// <summary>
        /// The primary shipping destination's company name.  Maps to ShipmentTable
        /// field ShipToCompany.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ShipToCompany { get; set; }
        /// <summary>
        /// The primary shipping destination's ship to reference field. Maps to
        /// ShipmentTable field ShipToReference.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ShipToReference { get; set; }
        /// <summary>
        /// The primary shipping destination's contact name. Maps to ShipmentTable
        /// field ShipToContact.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ShipToContact { get; set; }
        /// <summary>
        /// The primary shipping destination's customer number (or id). Maps to
        /// ShipmentTable field ShipToCustomer.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ShipToCustomer { get; set; }
        /// <summary>
        /// The primary shipping destination's first street address. Maps to
        /// ShipmentTable field ShipToAddress1.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string ShipToAddress1 { get; set; }
        /// <summary>
        /// The primary shipping destination's second street address. Maps to
        /// ShipmentTable field ShipToAddress2.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string ShipToAddress2 { get; set; }
        [Searchable]
        [ShipmentsPageSetup]
        public string ShipToAddress3 { get; set; }
        /// <summary>
        /// The primary shipping destination's city. Maps to ShipmentTable field
        /// ShipToCity.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ShipToCity { get; set; }
        /// <summary>
        /// The primary shipping destination's state/province. Maps to
        /// ShipmentTable field ShipToState.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ShipToState { get; set; }
        /// <summary>
        /// The primary shipping destination's postal code. Maps to ShipmentTable
        /// field ShipToZip.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ShipToZip { get; set; }
        /// <summary>
        /// The primary shipping destination's country. Maps to ShipmentTable
        /// field ShipToCountry.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ShipToCountry { get; set; }
        /// <summary>
        /// The primary shipping destination's phone. Maps to ShipmentTable
        /// field ShipToPhone.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ShipToPhone { get; set; }
        /// <summary>
        /// The primary shipping destination's email address. Maps to
        /// ShipmentTable field ShipToEmailAddress.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string ShipToEmailAddress { get; set; }
        /// <summary>
        /// The billing (sold to) destination's company name.  Maps to ShipmentTable
        /// field BillToCompany.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string BillToCompany { get; set; }
        /// <summary>
        /// The billing (sold to) destination's contact name. Maps to ShipmentTable
        /// field BillToContact.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string BillToContact { get; set; }
        /// <summary>
        /// The billing (sold to) destination's customer number (or id). Maps to
        /// ShipmentTable field BillToCustomer.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string BillToCustomer { get; set; }
        /// <summary>
        /// The billing (sold to) destination's first street address. Maps to
        /// ShipmentTable field BillToAddress1.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string BillToAddress1 { get; set; }
        /// <summary>
        /// The billing (sold to) destination's second street address. Maps to
        /// ShipmentTable field BillToAddress2.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string BillToAddress2 { get; set; }
        /// <summary>
        /// The billing (sold to) destination's third street address. Maps to
        /// ShipmentTable field BillToAddress3.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string BillToAddress3 { get; set; }
        /// <summary>
        /// The billing (sold to) destination's city. Maps to ShipmentTable field
        /// BillToCity.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string BillToCity { get; set; }
        /// <summary>
        /// The billing (sold to) destination's state/province. Maps to
        /// ShipmentTable field BillToState.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string BillToState { get; set; }
        /// <summary>
        /// The billing (sold to) destination's postal code. Maps to ShipmentTable
        /// field BillToZip.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string BillToZip { get; set; }
        /// <summary>
        /// The billing (sold to) destination's country. Maps to ShipmentTable
        /// field BillToCountry.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string BillToCountry { get; set; }
        /// <summary>
        /// The billing (sold to) destination's phone. Maps to ShipmentTable
        /// field BillToPhone.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string BillToPhone { get; set; }
        /// <summary>
        /// The reference type must be set for the shipment. Possible values are:
        ///     -> Text
        ///     -> Phone
        ///     -> Email
        ///     -> PO
        ///     -> Reference 1
        ///     -> Reference 2
        ///     -> Reference 3
        ///     -> Password
        ///     -> TCN
        /// </summary>
        [ShipmentsPageSetup]
        public string ReferenceType { get; set; }
        /// <summary>
        /// Used to populate ShipDate in the PackageTable. This field doesn't have
        /// to be populated for workstation shipping because the system will
        /// automatically set the date the shipment is verified. If the date is
        /// populated in the data to the system, the value will be retained. This
        /// date can also be updated on the Application Screen - or data flow
        /// piece - by pressing Advanced Options and selecting Update General. The
        /// Ship Date string format can be in the following formats without
        /// issue:
        /// DD-Mmm-yyyy| Automatic system format.
        /// yyyy-MM-dd | International standard.
        /// MM/dd/yy
        /// </summary>
        [Searchable]
        public string ShipDate { get; set; }
        /// <summary>
        /// Used to populate PackageNumber in the PackageTable. A kit order
        /// shipment will typically contain multiple packages, or boxes. Assigning
        /// a package number greater than one indicates that a multiple package
        /// shipment is being made.
        /// </summary>
        [Searchable]
        public int PackageNumber
        {
            // PackageNumber has no storage of its own. Reading or writing it reads or writes
            // CurrentPackage, so both always hold the same value.
            get { return CurrentPackage; }
            set { CurrentPackage = value; }
        }
        /// <summary>
        /// Used to populate TotalPackages in the PackageTable. This value may be
        /// retrieved from the service web API carrier supplied rate shop lookup
        /// or from a BoxTypeTable Box Type to determine the package count when
        /// verifying on the workstation.
        /// </summary>
        [Searchable]
        public int TotalPackages { get; set; }
        /// <summary>
        /// Defaults to 0, like every int here.
        /// </summary>
        public int Quantity { get; set; }
        /// <summary>
        /// The current package that is being wet shipped. 
        /// </summary>
        public int CurrentPackage { get; set; }

        public string DropDownListId { get; set; }
        public string DropDownListText { get; set; }
        public string DropDownListValue { get; set; }

        public SpecialServicesDataSet SpecialServicesDataSet { get; set; }
        public List<DropDownListItem> DropDownListItems { get; set; }
        public HazmatDataSet HazmatDataSet { get; set; }
        public List<ShippingNote> ShippingNotes { get; set; }
        /// <summary>
        /// Only the constructor assigns this, so it is never null after construction. Callers
        /// change its contents but cannot replace the object.
        /// </summary>
        public FreightDetails FreightDetails { get; private set; }
        /// <summary>
        /// Only the constructor assigns this, so it is never null after construction. Callers
        /// change its contents but cannot replace the object.
        /// </summary>
        public RateShopDetails RateShopDetails { get; private set; }
        /// <summary>
        /// A SWOGDataSet will be returned by the Multi-Server Service API in the
        /// case of a SWOG address being classified during shipment Add.
        /// </summary>
        public SwogDataSet SwogDataSet { get; set; }
        /// <summary>
        /// A ReferenceAddressDataSet will be returned by the Multi-Server
        /// Service API in the case of a Reference address being classified
        /// during shipment Add.  The packages returned take the settings of the
        /// reference address.
        /// </summary>
        public ReferenceAddressDataSet ReferenceAddressDataSet { get; set; }
        /// <summary>
        /// A PackageDataSet will be returned by the Multi-Server Service API in
        /// the case of verifying shipment(s).
        /// </summary>
        public PackageDataSet PackageDataSet { get; set; }
        /// <summary>
        /// A ShipmentDataSet will be returned by the Multi-Server Service API in
        /// the case of verifying shipment(s).
        /// </summary>
        public ShipmentDataSet ShipmentDataSet { get; set; }
        /// <summary>
        /// A ShipmentExportDataSet will be returned by the Multi-Server Service API in
        /// the case of verifying shipment(s).
        /// </summary>
        public ShipmentExportDataSet ShipmentExportDataSet { get; set; }
        /// <summary>
        /// A PackageCommoditiesDataSet will be returned by the Multi-Server Service API in
        /// the case of verifying shipment(s).
        /// </summary>
        public PackageCommoditiesDataSet PackageCommoditiesDataSet { get; set; }
        /// <summary>
        /// A OrderPackagesDataSet will be returned by the Multi-Server Service API in
        /// the case of verifying shipment(s).
        /// </summary>
        public OrderPackagesDataSet OrderPackagesDataSet { get; set; }
        /// <summary>
        /// Used to populate FromCompany in the PackageTable. Set the ship from
        /// (return) address information for the package. This value will default
        /// to the WeltaZo From Address Book entry if not specified.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string FromCompany { get; set; }
        /// <summary>
        /// Used to populate FromContact in the PackageTable.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string FromContact { get; set; }
        /// <summary>
        /// Used to populate FromAddress1 in the PackageTable.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string FromAddress1 { get; set; }
        /// <summary>
        /// Used to populate FromAddress2 in the PackageTable.
        /// </summary>
        [ShipmentsPageSetup]
        public string FromAddress2 { get; set; }
        /// <summary>
        /// Used to populate FromCity in the PackageTable.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string FromCity { get; set; }
        /// <summary>
        /// Used to populate FromState in the PackageTable.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string FromState { get; set; }
        /// <summary>
        /// Used to populate FromZip in the PackageTable.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string FromZip { get; set; }
        [Searchable]
        [ShipmentsPageSetup]
        public string FromReference { get; set; }
        /// <summary>
        /// Used to populate FromPhone in the PackageTable.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string FromPhone { get; set; }
        /// <summary>
        /// Used to populate Height in the PackageTable. The height dimension of
        /// the shipped box; values are in pixels - with 200 pixels equal to 1 inch.
        /// </summary>
        [Searchable]
        public int Height { get; set; }
        /// <summary>
        /// Used to populate Width in the PackageTable. The width dimension of the
        /// shipped box; values are in pixels - with 200 pixels equal to 1 inch.
        /// </summary>
        [Searchable]
        public int Width { get; set; }
        /// <summary>
        /// Used to populate Dimensions in the PackageTable.
        /// </summary>
        public string Dimensions { get; set; }
        /// <summary>
        /// Used to populate Length in the PackageTable. The length dimension of
        /// the shipped box; values are in pixels - with 200 pixels equal to 1 inch.
        /// </summary>
        [Searchable]
        public int Length { get; set; }
        /// <summary>
        /// Starts as an empty string, set by the constructor loop.
        /// </summary>
        public string BoxSizeName { get; set; }
        /// <summary>
        /// Defaults to 0.
        /// </summary>
        public decimal BoxWeight { get; set; }
        /// <summary>
        /// Used to populate the ActualWeight field in the PackageTable. Sets the actual
        /// weight, in pounds, of the box and its contents.
        /// </summary>
        public decimal ActualWeight { get; set; }
        /// <summary>
        /// Used to populate the PackageHandlingCharge field in the PackageTable.
        /// Sets the package handling fee that will be passed back to the service
        /// web API carrier rate shop lookup. This will be a default value dervied
        /// from the BoxTypeTable Fee field if not specified.
        /// </summary>
        [ShipmentsPageSetup]
        public decimal PackageHandlingCharge { get; set; }
        /// <summary>
        /// Used to populate the ShipMethod field in the PackageTable.
        /// </summary>
        public string ShipMethod { get; set; }
        /// <summary>
        /// Used to populate the HoldAfterShip field in the PackageTable.
        /// Indicated if the shipment should be put on hold - prohibiting the
        /// printing of a carrier supplied label.
        /// </summary>
        [ShipmentsPageSetup]
        public bool HoldAfterShip { get; set; }
        /// <summary>
        /// Used to populate the ActualService field in the PackageTable.  Will be
        /// the resulting service from a rate shop lookup if applicable.
        /// </summary>
        [Searchable(true)]
        public string ActualService { get; set; }
        /// <summary>
        /// Used to populate the ShipmentHandlingCharge field in the ShipmentTable.
        /// Sets the shipment handling fee that will be passed back to the
        /// service web API carrier rate shop lookup. This will be the sum of all
        /// PackageHandlingCharges on a kit shipment.
        /// </summary>
        [ShipmentsPageSetup]
        public decimal ShipmentHandlingCharge { get; set; }
        /// <summary>
        /// Used to populate the RequestedService field in the PackageTable.  Indicates
        /// a chosen service such as DALSALOR ground, Delivery Day Defined, and etc.
        /// </summary>
        [Searchable(true)]
        public string RequestedService { get; set; }
        /// <summary>
        /// Used to populate the AlternateService field in the PackageTable.  Allows for
        /// storage of a second or alternate service.
        /// </summary>
        [Searchable]
        public string AlternateService { get; set; }
        /// <summary>
        /// Used to populate the SiteServiceDesc field in the PackageTable.  A description
        /// RequestedService.  Example:  "DALSALOR GROUND"
        /// </summary>
        public string SiteServiceDesc { get; set; }
        /// <summary>
        /// Used to populate the CarrierAbbrev field in the PackageTable.  Abbreviaton for
        /// the carrier.  Example:  "DALSALOR".
        /// </summary>
        [Searchable(true)]
        public string CarrierAbbrev { get; set; }
        /// <summary>
        /// Used to populate the RateShopGroup field in the PackageTable.  Example:  "LTL".
        /// </summary>
        public string RateShopGroup { get; set; }
        /// <summary>
        /// Used to populate the Picker field in the ShipmentTable. The name of the
        /// person who physically picked the merchandise for this order.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string Picker { get; set; }
        /// <summary>
        /// Used to populate the Packer field in the ShipmentTable. The name of the
        /// person who physically packed the merchandise for this order.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public string Packer { get; set; }
        /// <summary>
        /// Null means no in-hand date was given. The constructor does not set it.
        /// </summary>
        [Searchable]
        [ShipmentsPageSetup]
        public DateTime? InHandDate { get; set; }
        /// <summary>
        /// An integer value returned from the ServiceName lookup in the database.
        /// Used to populate the ServiceLevel field in the ShipmentTable and the
        /// PackageTable.
        /// </summary>
        public int ServiceLevel { get; set; }
        /// <summary>
        /// A boolean value used to populate the ServiceIsInternational field in 
        /// the ShipmentTable and the PackageTable.
        /// </summary>
        public bool ServiceIsInternational { get; set; }
        /// <summary>
        /// Used to populate the ServiceTypeCode field in the PackageTable. Will
        /// be defaulted up in the service layer from a ServiceCrossRefTable lookup
        /// using the Actual Service string value. This field is used in Multi-Carrier
        /// Eventing to pass the correct Transit Time Service Code Request type.
        /// </summary>
        public string ServiceTypeCode { get; set; }

        /// <summary>
        /// The Reference Information fields are used with the ShipmentTable fields ReferenceP1 - ReferenceP8.
        /// These fields are user defined text fields used to classify data that can be associated 
        /// with shipments in the system.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ReferenceP1 { get; set; }
        /// <summary>
        /// The Reference Information fields are used with the ShipmentTable fields ReferenceP1 - ReferenceP8.
        /// These fields are user defined text fields used to classify data that can be associated 
        /// with shipments in the system.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ReferenceP2 { get; set; }
        /// <summary>
        /// The Reference Information fields are used with the ShipmentTable fields ReferenceP1 - ReferenceP8.
        /// These fields are user defined text fields used to classify data that can be associated 
        /// with shipments in the system.
        /// </summary>
        [ShipmentsPageSetup]
        public string ReferenceP3 { get; set; }
        /// <summary>
        /// The Reference Information fields are used with the ShipmentTable fields ReferenceP1 - ReferenceP8.
        /// These fields are user defined text fields used to classify data that can be associated 
        /// with shipments in the system.
        /// </summary>
        [ShipmentsPageSetup]
        public string ReferenceP4 { get; set; }
        /// <summary>
        /// The Reference Information fields are used with the ShipmentTable fields ReferenceP1 - ReferenceP8.
        /// These fields are user defined text fields used to classify data that can be associated 
        /// with shipments in the system.
        /// </summary>
        [ShipmentsPageSetup]
        public string ReferenceP5 { get; set; }
        /// <summary>
        /// The Reference Information fields are used with the ShipmentTable fields ReferenceP1 - ReferenceP8.
        /// These fields are user defined text fields used to classify data that can be associated 
        /// with shipments in the system.
        /// </summary>
        [ShipmentsPageSetup]
        public string ReferenceP6 { get; set; }
        /// <summary>
        /// The Reference Information fields are used with the ShipmentTable fields ReferenceP1 - ReferenceP8.
        /// These fields are user defined text fields used to classify data that can be associated 
        /// with shipments in the system.
        /// </summary>
        [ShipmentsPageSetup]
        public string ReferenceP7 { get; set; }
        /// <summary>
        /// The Reference Information fields are used with the ShipmentTable fields ReferenceP1 - ReferenceP8.
        /// These fields are user defined text fields used to classify data that can be associated 
        /// with shipments in the system.
        /// </summary>
        [ShipmentsPageSetup]
        public string ReferenceP8 { get; set; }
        /// <summary>
        /// If specifyTracking is set the system will use the provided Tracking Number
        /// as the output label piece identification code.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string TrackingNumber { get; set; }
        /// <summary>
        /// Defaults to false.
        /// </summary>
        public bool IsSWOG { get; set; }
        /// <summary>
        /// Used to populate the DevlieryDateTime field in the ShipmentTable.
        /// This will return a value if it was received.
        /// </summary>
        public DateTime? DeliveryDateTime { get; set; }
        /// <summary>
        /// Used to populate the AccountNumber field in the ShipmentTable.
        /// This will represent a carrier account number or billing account number.
        /// </summary>
        [Searchable(true)]
        public string AccountNumber { get; set; }
        /// <summary>
        /// Used to populate the AccountName field in the ShipmentTable.
        /// This will represent the name for the carrier account number or billing account number.
        /// </summary>
        [Searchable(true)]
        public string AccountName { get; set; }
        /// <summary>
        /// Used to populate the BillingAccountNumber field in the ShipmentTable,
        /// and if the BillTo... fields are populated, and the BillingAccountNumber 
        /// is set to Third Party then a call to the carrier's GL Rate API will
        /// take place with the account infomation returned accordingly.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string BillingAccountNumber { get; set; }
        /// <summary>
        /// Used to populate the BillingType field in the ShipmentTable, and will determine
        /// how GL Rates will be returned and the BillingAccountNumber that
        /// will be used in the GL Provider Rate Requests. The BillingType options
        /// are:
        ///     FreightCollect
        ///     Prepaid
        ///     ThirdParty
        /// </summary>
        public BillingTypeOptions BillingType { get; set; }
        /// <summary>
        /// Marked obsolete without error, so existing references still compile but give a warning.
        /// </summary>
        [Obsolete]
        public string AltShipMethod { get; set; }
        public decimal FreightShipmentMinimumRate { get; set; }
        public decimal FreightDiscount { get; set; }
        public string FreightCompany { get; set; }
        public decimal FreightClass { get; set; }
        public string FreightTerms { get; set; }
        public decimal FreightCharge { get; set; }
        public double FreightTotalWeight { get; set; }
        /// <summary>
        /// Used to populate the NonOrderShipment field in the ShipmentTable.
        /// </summary>
        public bool NonOrderShipment { get; set; }
        /// <summary>
        /// Used to populate the AddressBookShipment field in the ShipmentTable.
        /// </summary>
        public bool AddressBookShipment { get; set; }

        /// <summary>
        /// This value will be the total shipment amount for Shipment Sure packages.
        /// If the package is Shipment Sure, then what is in ShipAmount will be
        /// what is in PubAmount.
        /// </summary>
        public decimal SSPubRate { get; set; }
        /// <summary>
        /// This value will be the total shipment amount for Shipment Sure packages.
        /// If the package is Shipment Sure, then what is in ShipAmount will be
        /// what is in NegAmount.
        /// </summary>
        public decimal SSNegRate { get; set; }
        /// <summary>
        /// The publish rate for the verified shipment package.
        /// </summary>
        [ShipmentsPageSetup]
        public decimal PubRate { get; set; }
        /// <summary>
        /// The negotiated rate for the verified shipment package.
        /// </summary>
        [ShipmentsPageSetup]
        public decimal NegRate { get; set; }
        /// <summary>
        /// The publish rate from binary switch from the Rate Shopping call.
        /// </summary>
        [ShipmentsPageSetup]
        public decimal AltPubRate { get; set; }
        /// <summary>
        /// The negotiated rate from binary switch from the Rate Shopping call.
        /// </summary>
        [ShipmentsPageSetup]
        public decimal AltNegRate { get; set; }
        /// <summary>
        /// This value will be the total shipment amount that the user will get
        /// charged for.
        /// </summary>
        public decimal PackageTotalAmount { get; set; }
        /// <summary>
        /// This value will be the total packaged public rate per shipment.
        /// </summary>
        public decimal PackageTotalPubAmount { get; set; }
        /// <summary>
        /// This value will be the total packaged negotiated rate per shipment.
        /// </summary>
        public decimal PackageTotalNegAmount { get; set; }

        /// <summary>
        /// This value will be the total weight of all the packages in the shipment.
        /// This is used on the workstation to keep a running count of how much and
        /// heavy a shipment is.
        /// </summary>
        public decimal ShipWeight { get; set; }
        /// <summary>
        /// The true argument makes any compiled reference to this property a compile error, not a
        /// warning.
        /// </summary>
        [Obsolete("Use ShipmentDataSet.ShipmentTable", true)]
        public decimal TotalPkgSSAmount { get; set; }
        /// <summary>
        /// The true argument makes any compiled reference to this property a compile error, not a
        /// warning.
        /// </summary>
        [Obsolete("Use ShipmentDataSet.ShipmentTable", true)]
        public decimal TotalPkgShipAmount { get; set; }

        /// <summary>
        /// Use the Id field on CustomerPreference entered in the system.  Valid values
        /// include:
        /// "BEST"
        /// "ECO"
        /// "NO PREF"
        /// "ECONOMY"
        /// "FAST"
        /// </summary>
        [ShipmentsPageSetup]
        public string CustomerPreference { get; set; }
        /// <summary>
        /// Marked obsolete without error, so existing references still compile but give a warning.
        /// </summary>
        [Obsolete]
        public bool CustomerPreference_Flag { get; set; }
        public bool IsCOD { get; set; }
        public bool IsHazmat { get; set; }
        [ShipmentsPageSetup]
        public bool IsResidential { get; set; }
        [ShipmentsPageSetup]
        public bool IsPoBox { get; set; }
        [ShipmentsPageSetup]
        public bool IsUnboxed { get; set; }
        /// <summary>
        /// Starts as SignatureOption.None, set by the constructor.
        /// </summary>
        public SignatureOption SignatureRequired { get; set; }
        public bool PlanForSaturdayDelivery { get; set; }
        /// <summary>
        /// The centrally collected COD amount from the customer for the shipment. Be
        /// sure to set the IsCOD flag and the CodAmount otherwise to get the rate 
        /// lookup to work properly.  CodCharge is The ucollected COD amount that will 
        /// be printed on the label.
        /// </summary>
        [ShipmentsPageSetup]
        public decimal CodAmount { get; set; }
        [ShipmentsPageSetup]
        public decimal CodCharge { get; set; }
        [ShipmentsPageSetup]
        public decimal DeclaredValue { get; set; }

        public string UserName { get; set; }
        public string UserGroup { get; set; }
        public string WorkstationName { get; set; }
        public string PeripheralName { get; set; }
        public string PeripheralPort { get; set; }
        /// <summary>
        /// Starts as an empty string, not null. Any unit check must treat empty as "not given".
        /// </summary>
        public string WeightUOM { get; set; }
        public string DimUOM { get; set; }
        [Searchable]
        [ShipmentsPageSetup]
        public string Shipper { get; set; }
        [Searchable]
        [ShipmentsPageSetup]
        public string EmailAddressFrom { get; set; }
        [Searchable]
        [ShipmentsPageSetup]
        public string EmailAddressTo { get; set; }
        public string EmailAddressCc { get; set; }
        public string EmailAddressBcc { get; set; }
        public string EmailSentDateTime { get; set; }
        /// <summary>
        /// The Reference Information fields are used with the ShippedByTable fields ReferenceS1 - ReferenceS4.
        /// These fields are user defined text fields used to classify data that can be associated 
        /// with shipments and purchases in the system.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ReferenceS1 { get; set; }
        /// <summary>
        /// The Reference Information fields are used with the ShippedByTable fields ReferenceS1 - ReferenceS4.
        /// These fields are user defined text fields used to classify data that can be associated 
        /// with shipments and purchases in the system.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ReferenceS2 { get; set; }
        /// <summary>
        /// The Reference Information fields are used with the ShippedByTable fields ReferenceS1 - ReferenceS4.
        /// These fields are user defined text fields used to classify data that can be associated 
        /// with shipments and purchases in the system.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ReferenceS3 { get; set; }
        /// <summary>
        /// The Reference Information fields are used with the ShippedByTable fields ReferenceS1 - ReferenceS4.
        /// These fields are user defined text fields used to classify data that can be associated 
        /// with shipments and purchases in the system.
        /// </summary>
        [Searchable(true)]
        [ShipmentsPageSetup]
        public string ReferenceS4 { get; set; }
        public string ReportType { get; set; }
        public string ReportName { get; set; }
        public string GenericFormName { get; set; }
        public bool SuppressCarrierLabel { get; set; }
        public bool SuppressShipping { get; set; }
        public bool SuppressShippingPrintLabel { get; set; }

        /// <summary>
        /// Populates the ShipmentStatus field in the ShipmentTable.
        /// </summary>
        [Searchable]
        public string Status { get; set; }
        /// <summary>
        /// Indictes a shipment was Reset.
        /// </summary>
        public bool Reset { get; set; }
        /// <summary>
        /// Populates the WorkstationName field in the ShippedByTable.
        /// </summary>
        public string ShippedAtWorkstation { get; set; }
        /// <summary>
        /// Populates the UserName field in the ShippedByTable.
        /// </summary>
        public string ShippedByUser { get; set; }
        /// <summary>
        /// Populates the SiteAddressLine1 field in the ShippedByTable.
        /// </summary>
        public string SiteAddressLine1 { get; set; }
        /// <summary>
        /// Populates the SiteAddressLine2 field in the ShippedByTable.
        /// </summary>
        public string SiteAddressLine2 { get; set; }
        /// <summary>
        /// Populates the SiteAddressLine3 field in the ShippedByTable.
        /// </summary>
        public string SiteAddressLine3 { get; set; }
        /// <summary>
        /// Populates the SiteCity field in the ShippedByTable.
        /// </summary>
        public string SiteCity { get; set; }
        /// <summary>
        /// Populates the SiteAlias field in the ShippedByTable.
        /// </summary>
        public string SiteAlias { get; set; }
        /// <summary>
        /// Populates the SiteContact field in the ShippedByTable.
        /// </summary>
        public string SiteContact { get; set; }
        /// <summary>
        /// Populates the SiteCountryName field in the ShippedByTable.
        /// </summary>
        public string SiteCountryName { get; set; }
        /// <summary>
        /// Populates the SiteEmailAddress field in the ShippedByTable.
        /// </summary>
        public string SiteEmailAddress { get; set; }
        /// <summary>
        /// Populates the SitePhoneNumber field in the ShippedByTable.
        /// </summary>
        public string SitePhoneNumber { get; set; }
        /// <summary>
        /// Populates the SitePostalCode field in the ShippedByTable.
        /// </summary>
        public string SitePostalCode { get; set; }
        /// <summary>
        /// Populates the SiteState field in the ShippedByTable.
        /// </summary>
        public string SiteState { get; set; }
        /// <summary>
        /// Populates the SiteTimezone field in the ShippedByTable.
        /// </summary>
        public string SiteTimezone { get; set; }
        /// <summary>
        /// Populates the SiteLocationID field in the ShippedByTable.
        /// </summary>
        public string SiteLocationID { get; set; }
        /// <summary>
        /// Populates the SiteLocationRef1 field in the ShippedByTable.
        /// </summary>
        public string SiteLocationRef1 { get; set; }
        /// <summary>
        /// Populates the SiteLocationRef2 field in the ShippedByTable.
        /// </summary>
        public string SiteLocationRef2 { get; set; }
        /// <summary>
        /// Defaults to 0.
        /// </summary>
        public decimal TotalDeclaredValue { get; set; }
        /// <summary>
        /// Only used with NonOrderShipment=true, and will save the shipment
        /// record as a "planning record".
        /// </summary>
        public bool IsPlanning { get; set; }
        /// <summary>
        /// Used to populate the IsRecall field in the ShipmentTable.
        /// </summary>
        [ShipmentsPageSetup]
        public bool IsRecall {get; set; }
        /// <summary>
        /// Not set by the constructor, so it holds the enum's zero value.
        /// </summary>
        [ShipmentsPageSetup]
        public RecallOption RecallOption {get; set; }
        /// <summary>
        /// Used to populate the DoShipOnLookup field in the ShipmentTable. Used in
        ///  a recall type scenario.
        /// </summary>
        [ShipmentsPageSetup]
        public bool DoShipOnLookup { get; set; }
        /// <summary>
        /// Defaults to 0.
        /// </summary>
        public decimal ShipmentCoverageFee { get; set; }
        public decimal ShipmentCoverageTotal { get; set; }
        public decimal OrderValue { get; set; }

        /// <summary>
        /// Not created by the constructor, so it is null until assigned. Callers must create
        /// ExtentionProperties before reaching PackShipDocumentNotify or BatchRequest.
        /// </summary>
        public ExtentionProperties Extensions { get; set; }
        /// <summary>
        /// This field will be used on shipment verification(s) to populate the
        /// ShippmentExportTable. If the fields are left blank, the shipment will
        /// not be routed as an export type of shipment.
        /// </summary>
        public SimpleExportInfo ExportInfo { get; set; }
        /// <summary>
        /// If the shipment isn't an export type, the result will be False.
        /// </summary>
        public bool HasExportInfo
        {
            // All four parts are needed: the object itself, a value, a quantity, and a non-empty
            // name or part number. A value or quantity of 0 still counts as present, because only
            // null is rejected. A name of "" returns false, just like null.
            get
            {
                // The && operators short-circuit, so a null ExportInfo returns false before any of
                // its members are read.
                return ExportInfo != null
                       && ExportInfo.CommodityValue != null
                       && ExportInfo.CommodityQuantity != null
                       && !string.IsNullOrEmpty(ExportInfo.CommodityNameOrPartNumber);
            }
        }

        /// <summary>
        /// Kept out of XML serialization, so it is null after deserializing. It is also never set
        /// by the constructor.
        /// </summary>
        [XmlIgnore]
        public IEnumerable<string> RateShopGroupNames { get; set; }

        /// <summary>
        /// Starts as an empty string, set by the constructor loop.
        /// </summary>
        [ShipmentsPageSetup]
        public string SensorID { get; set; }
        public string ShipmentTimezone { get; set; }
        #endregion Shipment Properties (333) 

        
    }

    #region Other Classes (5) 

    /// <summary>
    /// Every property is nullable or a reference type, and the constructor sets none of them. A new
    /// instance therefore has all fields null, and HasExportInfo reports false for it.
    /// </summary>
    [Serializable()]
    public class SimpleExportInfo
    {
        #region Constructors (1) 

        /// <summary>
        /// An explicit public parameterless constructor, as needed to create the type by
        /// deserialization.
        /// </summary>
        public SimpleExportInfo()
        {
        }

        #endregion Constructors 

        #region Properties (12) 

        public string InternationalReasonForExport { get; set; }
        public string InternationalDescriptionOfGoods { get; set; }
        /// <summary>
        /// Null means "not stated", which is different from false.
        /// </summary>
        public bool? InternationalDocumentsOnly { get; set; }
        public string CommodityNameOrPartNumber { get; set; }
        public string CommodityDescription { get; set; }
        /// <summary>
        /// Null, not 0, marks the quantity as missing for HasExportInfo.
        /// </summary>
        public int? CommodityQuantity { get; set; }
        /// <summary>
        /// Null, not 0, marks the value as missing for HasExportInfo.
        /// </summary>
        public decimal? CommodityValue { get; set; }
        public decimal? CommodityWeight { get; set; }
        public string CommodityHarmonizeCode { get; set; }
        public string CommodityCountryOfManufacture { get; set; }
        public string ExpectedCarrierAbbreviation { get; set; }

        #endregion Properties 
    }

    /// <summary>
    /// Pairs a field name with a login role. Equality and hashing use only FieldName and Role, and
    /// ignore Scope.
    /// </summary>
    [Serializable]
    public class ReadOnlyField
    {
        #region Constructors (1) 

        /// <summary>
        /// Scope is not set here and keeps its default value.
        /// </summary>
        public ReadOnlyField(string fieldName, LoginRole role)
        {
            FieldName = fieldName;
            Role = role;
        }

        #endregion Constructors 

        #region Properties (3) 

        public string FieldName { get; set; }
        public LoginRole Role { get; set; }
        /// <summary>
        /// Not part of Equals or GetHashCode. Two instances that differ only in Scope are treated
        /// as equal, including as keys in hash sets and dictionaries.
        /// </summary>
        public ReadOnlyFieldScope Scope { get; set; }
        #endregion Properties 

        #region Methods (3) 

        // Public Methods (3) 

        public override bool Equals(object obj)
        {
            // Any other type, or null, gives false through the is check before the cast.
            return obj is ReadOnlyField && Equals((ReadOnlyField)obj);
        }

        /// <summary>
        /// Equality is decided only by comparing hash codes. Changing GetHashCode changes what
        /// counts as equal.
        /// </summary>
        public bool Equals(ReadOnlyField other)
        {
            // A null argument is handled here, so the hash comparison below never runs on null.
            if (other == null)
            {
                return false;
            }

            // FieldName or Role changed after the object was added to a hash set or dictionary
            // moves it under another hash, and lookups no longer find it.
            return GetHashCode() == other.GetHashCode();
        }

        public override int GetHashCode()
        {
            // A null FieldName hashes as an empty string. Example: a name hash of h and a role
            // hash of r give (91 + h) * 7 + r. The arithmetic runs in an unchecked context by
            // default, so overflow wraps instead of throwing.
            return (13 * 7 + (FieldName ?? string.Empty).GetHashCode()) * 7 + Role.GetHashCode();
        }

        #endregion Methods 
    }

    /// <summary>
    /// The constructor creates both nested objects, so they are not null after construction. Their
    /// own properties keep default values: false for PdsnComplete and null for the Batch strings.
    /// </summary>
    [Serializable]
    public class ExtentionProperties
    {
        #region Constructors (1) 

        public ExtentionProperties()
        {
            // Replacing either property with null later is not stopped, because both setters are
            // public.
            PackShipDocumentNotify = new PDSN();
            BatchRequest = new Batch();
        }

        #endregion Constructors 

        #region Properties (2) 

        public PDSN PackShipDocumentNotify { get; set; }

        public Batch BatchRequest { get; set; }

        #endregion Properties 

        #region Nested Classes (2) 

        [Serializable]
        public class PDSN
        {
            #region Constructors (1) 

            public PDSN()
            {
            }

            #endregion Constructors 

            #region Properties (1) 

            /// <summary>
            /// Defaults to false.
            /// </summary>
            public bool PdsnComplete { get; set; }

            #endregion Properties 
        }

        [Serializable]
        public class Batch
        {
            #region Constructors (1) 

            public Batch()
            {
            }

            #endregion Constructors 

            #region Properties (3) 

            /// <summary>
            /// Null until set. The constructor loop in dsBaseClass does not reach these strings.
            /// </summary>
            public string ImportId { get; set; }
            public string Source { get; set; }
            public string Format { get; set; }

            #endregion Properties 
        }

        #endregion Nested Classes 
    }
    /// <summary>
    /// Attribute to specify a field as searchable.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class SearchableAttribute : Attribute
    {
        #region Constructors (2) 

        /// <summary>
        /// Creates a new instance of the searchable attribute with IsSearchable = False
        /// </summary>
        public SearchableAttribute() : this(false)
        {
        }

        /// <summary>
        /// Creates a new instance of the searchable attribute
        /// </summary>
        /// <param name="isSearchable">Boolean indicating if the attributed property is searchable or not.</param>
        public SearchableAttribute(bool isSearchable)
        {
            // A bare [Searchable] leads here with false. The property is marked, but IsSearchable
            // reports false. Only [Searchable(true)] gives true, and a property with no attribute
            // has no instance of this class at all.
            IsSearchable = isSearchable;
        }

        #endregion Constructors 

        #region Properties (1) 

        /// <summary>
        /// The private setter means the value is fixed by the constructor argument.
        /// </summary>
        public bool IsSearchable { get; private set; }

        #endregion Properties 
    }

    /// <summary>
    /// Used only as a marker, with no data. No AttributeUsage is declared, so the compiler allows
    /// it on any target, and only once per target.
    /// </summary>
    public class ShipmentsPageSetupAttribute : Attribute
    {
        #region Constructors (1) 

        public ShipmentsPageSetupAttribute()
        {
        }

        #endregion Constructors 
    }

    #endregion Other Classes 
}
