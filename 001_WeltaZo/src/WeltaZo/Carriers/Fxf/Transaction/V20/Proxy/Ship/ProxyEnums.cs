using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.ComponentModel;

#pragma warning disable 1591

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Ship {
    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class ShipmentEventNotificationSpecification {
        
        public ShipmentNotificationRoleType Role;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RoleSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("Events")]
        public NotificationEventType[] Events;
        
        public NotificationDetail NotificationDetail;
        
        public ShipmentNotificationFormatSpecification FormatSpecification;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class NotificationDetail {
        
        public NotificationType NotificationType;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NotificationTypeSpecified;
        
        public EMailDetail EmailDetail;
        
        public Localization Localization;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class EMailDetail {
        
        public string EmailAddress;
        
        public string Name;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class ShipmentNotificationFormatSpecification {
        
        public NotificationFormatType Type;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class ReturnShipmentDetail {
        
        public ReturnType ReturnType;
        
        public Rma Rma;
        
        public ReturnEMailDetail ReturnEMailDetail;
        
        public ReturnAssociationDetail ReturnAssociation;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class Rma {
        
        public string Reason;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class ReturnEMailDetail {
        
        public string MerchantPhoneNumber;
        
        [System.Xml.Serialization.XmlElementAttribute("AllowedSpecialServices")]
        public ReturnEMailAllowedSpecialServiceType[] AllowedSpecialServices;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class ReturnAssociationDetail {
        
        public string TrackingNumber;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime ShipDate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ShipDateSpecified;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class PendingShipmentDetail {
        
        public PendingShipmentType Type;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime ExpirationDate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExpirationDateSpecified;
        
        public EMailLabelDetail EmailLabelDetail;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Options", IsNullable=false)]
        public PendingShipmentProcessingOptionType[] ProcessingOptions;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Types", IsNullable=false)]
        public RecommendedDocumentType[] RecommendedDocumentSpecification;
        
        [System.Xml.Serialization.XmlElementAttribute("DocumentReferences")]
        public UploadDocumentReferenceDetail[] DocumentReferences;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class EMailLabelDetail {
        
        public string Message;
        
        [System.Xml.Serialization.XmlElementAttribute("Recipients")]
        public EMailRecipient[] Recipients;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class EMailRecipient {
        
        public string EmailAddress;
        
        public AccessorRoleType Role;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RoleSpecified;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Options", IsNullable=false)]
        public EmailOptionType[] OptionsRequested;
        
        public Localization Localization;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class UploadDocumentReferenceDetail {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string LineNumber;
        
        public string CustomerReference;
        
        public string Description;
        
        public UploadDocumentProducerType DocumentProducer;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentProducerSpecified;
        
        public UploadDocumentType DocumentType;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentTypeSpecified;
        
        public string DocumentId;
        
        public UploadDocumentIdProducer DocumentIdProducer;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentIdProducerSpecified;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class InternationalControlledExportDetail {
        
        public InternationalControlledExportType Type;
        
        public string ForeignTradeZoneCode;
        
        public string EntryNumber;
        
        public string LicenseOrPermitNumber;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime LicenseOrPermitExpirationDate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool LicenseOrPermitExpirationDateSpecified;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class InternationalTrafficInArmsRegulationsDetail {
        
        public string LicenseOrExemptionNumber;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class ShipmentDryIceDetail {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string PackageCount;
        
        public Weight TotalWeight;
        
        [System.Xml.Serialization.XmlArrayItemAttribute("Options", IsNullable=false)]
        public ShipmentDryIceProcessingOptionType[] ProcessingOptions;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class HomeDeliveryPremiumDetail {
        
        public HomeDeliveryPremiumType HomeDeliveryPremiumType;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Date;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateSpecified;
        
        public string PhoneNumber;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class FreightGuaranteeDetail {
        
        public FreightGuaranteeType Type;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Date;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DateSpecified;
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class EtdDetail {
        
        [System.Xml.Serialization.XmlElementAttribute("Attributes")]
        public EtdAttributeType[] Attributes;
        
        [System.Xml.Serialization.XmlElementAttribute("RequestedDocumentCopies")]
        public RequestedShippingDocumentType[] RequestedDocumentCopies;
        
        [System.Xml.Serialization.XmlElementAttribute("DocumentReferences")]
        public UploadDocumentReferenceDetail[] DocumentReferences;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class CustomDeliveryWindowDetail {
        
        public CustomDeliveryWindowType Type;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="time")]
        public System.DateTime RequestTime;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestTimeSpecified;
        
        public DateRange RequestRange;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime RequestDate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RequestDateSpecified;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class DateRange {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Begins;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool BeginsSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Ends;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool EndsSpecified;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class ExpressFreightDetail {
        
        public bool PackingListEnclosed;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackingListEnclosedSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="positiveInteger")]
        public string ShippersLoadAndCount;
        
        public string BookingConfirmationNumber;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class FreightShipmentDetail {
        
        public string FedExFreightAccountNumber;
        
        public ContactAndAddress FedExFreightBillingContactAndAddress;
        
        public Party AlternateBilling;
        
        [System.Xml.Serialization.XmlElementAttribute("PrintedReferences")]
        public PrintedReference[] PrintedReferences;
        
        public FreightShipmentRoleType Role;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RoleSpecified;
        
        public FreightCollectTermsType CollectTermsType;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CollectTermsTypeSpecified;
        
        public Money DeclaredValuePerUnit;
        
        public string DeclaredValueUnits;
        
        public LiabilityCoverageDetail LiabilityCoverageDetail;
        
        [System.Xml.Serialization.XmlElementAttribute("Coupons")]
        public string[] Coupons;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string TotalHandlingUnits;
        
        public decimal ClientDiscountPercent;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClientDiscountPercentSpecified;
        
        public Weight PalletWeight;
        
        public Dimensions ShipmentDimensions;
        
        public string Comment;
        
        [System.Xml.Serialization.XmlElementAttribute("SpecialServicePayments")]
        public FreightSpecialServicePayment[] SpecialServicePayments;
        
        public string HazardousMaterialsEmergencyContactNumber;
        
        public string HazardousMaterialsOfferor;
        
        [System.Xml.Serialization.XmlElementAttribute("LineItems")]
        public FreightShipmentLineItem[] LineItems;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class PrintedReference {
        
        public PrintedReferenceType Type;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified;
        
        public string Value;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class LiabilityCoverageDetail {
        
        public LiabilityCoverageType CoverageType;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool CoverageTypeSpecified;
        
        public Money CoverageAmount;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class Dimensions {
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Length;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Width;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Height;
        
        public LinearUnits Units;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class FreightSpecialServicePayment {
        
        public string SpecialService;
        
        public FreightShipmentRoleType PaymentType;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PaymentTypeSpecified;
    }
    
    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class FreightShipmentLineItem {
        
        public string Id;
        
        public FreightClassType FreightClass;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FreightClassSpecified;
        
        public bool ClassProvidedByCustomer;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClassProvidedByCustomerSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string HandlingUnits;
        
        public PhysicalPackagingType Packaging;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PackagingSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string Pieces;
        
        public string NmfcCode;
        
        public HazardousCommodityOptionType HazardousMaterials;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool HazardousMaterialsSpecified;
        
        public string PurchaseOrderNumber;
        
        public string Description;
        
        public Weight Weight;
        
        public Dimensions Dimensions;
        
        public Volume Volume;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class Volume {
        
        public VolumeUnits Units;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UnitsSpecified;
        
        public decimal Value;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ValueSpecified;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class VariableHandlingChargeDetail {
        
        public Money FixedValue;
        
        public decimal PercentValue;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PercentValueSpecified;
        
        public RateElementBasisType RateElementBasis;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RateElementBasisSpecified;
        
        public RateTypeBasisType RateTypeBasis;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool RateTypeBasisSpecified;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class CustomsClearanceDetail {
        
        [System.Xml.Serialization.XmlElementAttribute("Brokers")]
        public BrokerDetail[] Brokers;
        
        public ClearanceBrokerageType ClearanceBrokerage;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ClearanceBrokerageSpecified;
        
        public CustomsOptionDetail CustomsOptions;
        
        public Party ImporterOfRecord;
        
        public RecipientCustomsId RecipientCustomsId;
        
        public Payment DutiesPayment;
        
        public InternationalDocumentContentType DocumentContent;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool DocumentContentSpecified;
        
        public Money CustomsValue;
        
        public FreightOnValueType FreightOnValue;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool FreightOnValueSpecified;
        
        public Money InsuranceCharges;
        
        public bool PartiesToTransactionAreRelated;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PartiesToTransactionAreRelatedSpecified;
        
        public CommercialInvoice CommercialInvoice;
        
        [System.Xml.Serialization.XmlElementAttribute("Commodities")]
        public Commodity[] Commodities;
        
        public ExportDetail ExportDetail;
        
        [System.Xml.Serialization.XmlElementAttribute("RegulatoryControls")]
        public RegulatoryControlType[] RegulatoryControls;
        
        public CustomsDeclarationStatementDetail DeclarationStatementDetail;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class BrokerDetail {
        
        public BrokerType Type;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified;
        
        public Party Broker;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class CustomsOptionDetail {
        
        public CustomsOptionType Type;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified;
        
        public string Description;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class RecipientCustomsId {
        
        public RecipientCustomsIdType Type;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TypeSpecified;
        
        public string Value;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class CommercialInvoice {
        
        [System.Xml.Serialization.XmlElementAttribute("Comments")]
        public string[] Comments;
        
        public Money FreightCharge;
        
        public Money TaxesOrMiscellaneousCharge;
        
        public TaxesOrMiscellaneousChargeType TaxesOrMiscellaneousChargeType;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool TaxesOrMiscellaneousChargeTypeSpecified;
        
        public Money PackingCosts;
        
        public Money HandlingCosts;
        
        public string SpecialInstructions;
        
        public string DeclarationStatement;
        
        public string PaymentTerms;
        
        public PurposeOfShipmentType Purpose;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PurposeSpecified;
        
        [System.Xml.Serialization.XmlElementAttribute("CustomerReferences")]
        public CustomerReference[] CustomerReferences;
        
        public string OriginatorName;
        
        public string TermsOfSale;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class CustomerReference {
        
        public CustomerReferenceType CustomerReferenceType;
        
        public string Value;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class Commodity {
        
        public string Name;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger")]
        public string NumberOfPieces;
        
        public string Description;
        
        public CommodityPurposeType Purpose;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PurposeSpecified;
        
        public string CountryOfManufacture;
        
        public string HarmonizedCode;
        
        public Weight Weight;
        
        public decimal Quantity;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantitySpecified;
        
        public string QuantityUnits;
        
        [System.Xml.Serialization.XmlElementAttribute("AdditionalMeasures")]
        public Measure[] AdditionalMeasures;
        
        public Money UnitPrice;
        
        public Money CustomsValue;
        
        [System.Xml.Serialization.XmlElementAttribute("ExciseConditions")]
        public EdtExciseCondition[] ExciseConditions;
        
        public string ExportLicenseNumber;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime ExportLicenseExpirationDate;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ExportLicenseExpirationDateSpecified;
        
        public string CIMarksAndNumbers;
        
        public string PartNumber;
        
        public NaftaCommodityDetail NaftaDetail;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class Measure {
        
        public decimal Quantity;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool QuantitySpecified;
        
        public string Units;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class EdtExciseCondition {
        
        public string Category;
        
        public string Value;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class NaftaCommodityDetail {
        
        public NaftaPreferenceCriterionCode PreferenceCriterion;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool PreferenceCriterionSpecified;
        
        public NaftaProducerDeterminationCode ProducerDetermination;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool ProducerDeterminationSpecified;
        
        public string ProducerId;
        
        public NaftaNetCostMethodCode NetCostMethod;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NetCostMethodSpecified;
        
        public DateRange NetCostDateRange;
    }

    [GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v26")]
    public class ExportDetail {
        
        public B13AFilingOptionType B13AFilingOption;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool B13AFilingOptionSpecified;
        
        public string ExportComplianceStatement;
        
        public string PermitNumber;
        
        public DestinationControlDetail DestinationControlDetail;
    }
}
#pragma warning restore 1591
