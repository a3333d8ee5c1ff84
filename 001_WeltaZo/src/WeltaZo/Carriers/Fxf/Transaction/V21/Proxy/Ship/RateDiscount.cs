using System;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    /// <summary>
    /// A collection of discounts which applied in the calculation of the rate/charges.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class RateDiscount
    {
        [XmlElement(Order = 0)]
        public RateDiscountType RateDiscountType { get; set; }

        [XmlIgnore]
        public bool RateDiscountTypeSpecified { get; set; }

        [XmlElement(Order = 1)]
        public string Description { get; set; }

        [XmlElement(Order = 2)]
        public Money Amount { get; set; }

        [XmlElement(Order = 3)]
        public decimal Percent { get; set; }

        [XmlIgnore]
        public bool PercentSpecified { get; set; }
    }

    /// <summary>
    /// An incentive which applies in the calculation of the rate/charges.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Rebate
    {
        [XmlElement(Order = 0)]
        public RebateType RebateType { get; set; }

        [XmlIgnore]
        public bool RebateTypeSpecified { get; set; }

        [XmlElement(Order = 1)]
        public string Description { get; set; }

        [XmlElement(Order = 2)]
        public Money Amount { get; set; }

        [XmlElement(Order = 3)]
        public decimal Percent { get; set; }

        [XmlIgnore]
        public bool PercentSpecified { get; set; }
    }

    /// <summary>
    /// A collection of charges which applied in the calculation of the total package charges.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Surcharge
    {
        [XmlElement(Order = 0)]
        public SurchargeType SurchargeType { get; set; }

        [XmlIgnore]
        public bool SurchargeTypeSpecified { get; set; }

        [XmlElement(Order = 1)]
        public SurchargeLevelType Level { get; set; }

        [XmlIgnore]
        public bool LevelSpecified { get; set; }

        [XmlElement(Order = 2)]
        public string Description { get; set; }

        [XmlElement(Order = 3)]
        public Money Amount { get; set; }
    }

    /// <summary>
    /// A collection of taxes which applied in the calculation of the rate/charges.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class Tax
    {
        [XmlElement(Order = 0)]
        public TaxType TaxType { get; set; }

        [XmlIgnore]
        public bool TaxTypeSpecified { get; set; }

        [XmlElement(Order = 1)]
        public string Description { get; set; }

        [XmlElement(Order = 2)]
        public Money Amount { get; set; }
    }

    /// <summary>
    /// The collection of taxes for a given harmonized code for the shipment.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EdtCommodityTax
    {
        [XmlElement(Order = 0)]
        public string HarmonizedCode { get; set; }

        [XmlElement("Taxes", Order = 1)]
        public EdtTaxDetail[] Taxes { get; set; }

        [XmlElement(Order = 2)]
        public Money Total { get; set; }
    }

    /// <summary>
    /// Contains the information for the taxes applicable to a single charge.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class EdtTaxDetail
    {
        [XmlElement(Order = 0)]
        public EdtTaxType TaxType { get; set; }

        [XmlIgnore]
        public bool TaxTypeSpecified { get; set; }

        [XmlElement(Order = 1, DataType = "date")]
        public System.DateTime EffectiveDate { get; set; }

        [XmlIgnore]
        public bool EffectiveDateSpecified { get; set; }

        [XmlElement(Order = 2)]
        public string Name { get; set; }

        [XmlElement(Order = 3)]
        public Money TaxableValue { get; set; }

        [XmlElement(Order = 4)]
        public string Description { get; set; }

        [XmlElement(Order = 5)]
        public string Formula { get; set; }

        [XmlElement(Order = 6)]
        public Money Amount { get; set; }
    }

    /// <summary>
    /// Identifies the Variable Handling fees that apply to a shipment.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class VariableHandlingCharges
    {
        [XmlElement(Order = 0)]
        public Money VariableHandlingCharge { get; set; }

        [XmlElement(Order = 1)]
        public Money FixedVariableHandlingCharge { get; set; }

        [XmlElement(Order = 2)]
        public Money PercentVariableHandlingCharge { get; set; }

        [XmlElement(Order = 3)]
        public Money TotalCustomerCharge { get; set; }
    }

    /// <summary>
    /// Fee and Taxes that are included in rates quote result
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AncillaryFeeAndTax
    {
        [XmlElement(Order = 0)]
        public AncillaryFeeAndTaxType Type { get; set; }

        [XmlIgnore]
        public bool TypeSpecified { get; set; }

        [XmlElement(Order = 1)]
        public string Description { get; set; }

        [XmlElement(Order = 2)]
        public Money Amount { get; set; }
    }

    /// <summary>
    /// Details of the location at which the shipment is held.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CompletedHoldAtLocationDetail
    {
        [XmlElement(Order = 0)]
        public ContactAndAddress HoldingLocation { get; set; }

        /// <summary>
        /// Identifies the final HAL location type.
        /// </summary>
        [XmlElement(Order = 1)]
        public FedExLocationType HoldingLocationType { get; set; }

        [XmlIgnore]
        public bool HoldingLocationTypeSpecified { get; set; }

        [XmlElement(Order = 2)]
        public string HoldingLocationTypeForDisplay { get; set; }
    }

    /// <summary>
    /// Identifies the set of documents that are required or prohibited when creating a&#xd;
    /// shipment, or, a transaction within a shipment.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DocumentRequirementsDetail
    {
        [XmlElement("RequiredDocuments", Order = 0)]
        public RequiredDocumentType[] RequiredDocuments { get; set; }

        [XmlElement("GenerationDetails", Order = 1)]
        public DocumentGenerationDetail[] GenerationDetails { get; set; }

        [XmlElement("ProhibitedDocuments", Order = 2)]
        public EnterpriseDocumentType[] ProhibitedDocuments { get; set; }
    }

    /// <summary>
    /// Document Generation Details are all types of documents for which requirements have been specified.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class DocumentGenerationDetail
    {
        [XmlElement(Order = 0)]
        public EnterpriseDocumentType Type { get; set; }

        [XmlIgnore]
        public bool TypeSpecified { get; set; }

        [XmlElement(Order = 1, DataType = "nonNegativeInteger")]
        public string MinimumCopiesRequired { get; set; }

        [XmlElement(Order = 2)]
        public RequirementType Letterhead { get; set; }

        [XmlIgnore]
        public bool LetterheadSpecified { get; set; }

        [XmlElement(Order = 3)]
        public RequirementType ElectronicSignature { get; set; }

        [XmlIgnore]
        public bool ElectronicSignatureSpecified { get; set; }
    }

    /// <summary>
    /// Contains information, such as Electronic Trade Document type and reference IDs, for the COMPLETED electronic trade documents stored by FedEx Trade Documents Managment.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class CompletedEtdDetail
    {
        [XmlElement(Order = 0)]
        public string FolderId { get; set; }

        [XmlElement(Order = 1)]
        public CompletedEtdType Type { get; set; }

        [XmlIgnore]
        public bool TypeSpecified { get; set; }

        [XmlElement("UploadDocumentReferenceDetails", Order = 2)]
        public UploadDocumentReferenceDetail[] UploadDocumentReferenceDetails { get; set; }
    }

    /// <summary>
    /// The electronic image of one or more shipping documents returned by the server when making a shipping request.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ShippingDocument
    {
        [XmlElement(Order = 0)]
        public ReturnedShippingDocumentType Type { get; set; }

        [XmlIgnore]
        public bool TypeSpecified { get; set; }

        [XmlElement("Localizations", Order = 1)]
        public Localization[] Localizations { get; set; }

        [XmlElement(Order = 2)]
        public ShippingDocumentGroupingType Grouping { get; set; }

        [XmlIgnore]
        public bool GroupingSpecified { get; set; }

        [XmlElement(Order = 3)]
        public ShippingDocumentDispositionType ShippingDocumentDisposition { get; set; }

        [XmlIgnore]
        public bool ShippingDocumentDispositionSpecified { get; set; }

        [XmlElement(Order = 4)]
        public string AccessReference { get; set; }

        [XmlElement(Order = 5)]
        public ShippingDocumentImageType ImageType { get; set; }

        [XmlIgnore]
        public bool ImageTypeSpecified { get; set; }

        [XmlElement(Order = 6, DataType = "nonNegativeInteger")]
        public string Resolution { get; set; }

        [XmlElement(Order = 7, DataType = "nonNegativeInteger")]
        public string CopiesToPrint { get; set; }

        [XmlElement("Parts", Order = 8)]
        public ShippingDocumentPart[] Parts { get; set; }
    }

    /// <summary>
    /// The electronic image of a part of the document.  A document consists of zero or more images. A part is used to reference a given image. A ShippingDocument consists of zero more shipping document parts.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ShippingDocumentPart
    {
        [XmlElement(Order = 0, DataType = "positiveInteger")]
        public string DocumentPartSequenceNumber { get; set; }

        [XmlElement(Order = 1, DataType = "base64Binary")]
        public byte[] Image { get; set; }
    }

    /// <summary>
    /// The details of a shipment created with MPS (Multiple Piece Shipping) shipping option, also known as the shipment or package association shipment.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class AssociatedShipmentDetail
    {
        [XmlElement(Order = 0)]
        public AssociatedShipmentType Type { get; set; }

        [XmlIgnore]
        public bool TypeSpecified { get; set; }

        [XmlElement(Order = 1)]
        public Party Sender { get; set; }

        [XmlElement(Order = 2)]
        public Party Recipient { get; set; }

        [XmlElement(Order = 3)]
        public string ServiceType { get; set; }

        [XmlElement(Order = 4)]
        public string PackagingType { get; set; }

        [XmlElement(Order = 5)]
        public TrackingId TrackingId { get; set; }

        [XmlElement("CustomerReferences", Order = 6)]
        public CustomerReference[] CustomerReferences { get; set; }

        [XmlElement(Order = 7)]
        public ShipmentOperationalDetail ShipmentOperationalDetail { get; set; }

        /// <summary>
        /// Contains operational data related to an individual associated package.
        /// </summary>
        [XmlElement(Order = 8)]
        public PackageOperationalDetail PackageOperationalDetail { get; set; }

        [XmlElement(Order = 9)]
        public ShippingDocument Label { get; set; }
    }

    /// <summary>
    /// Contains operational data related to a package within a shipment.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PackageOperationalDetail
    {
        [XmlElement(Order = 0)]
        public string AstraHandlingText { get; set; }

        [XmlElement("OperationalInstructions", Order = 1)]
        public OperationalInstruction[] OperationalInstructions { get; set; }

        /// <summary>
        /// Identifies any barcodes to be applied to this package in the shipment.
        /// </summary>
        [XmlElement(Order = 2)]
        public PackageBarcodes Barcodes { get; set; }

        [XmlElement(Order = 3)]
        public string GroundServiceCode { get; set; }
    }

    /// <summary>
    /// An operational instruction returned for a package in the shipment.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class OperationalInstruction
    {
        [XmlElement(Order = 0)]
        public int Number { get; set; }

        [XmlIgnore]
        public bool NumberSpecified { get; set; }

        [XmlElement(Order = 1)]
        public string Content { get; set; }
    }

    /// <summary>
    /// Identifies the various types of barcode information assigned to a given package.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class PackageBarcodes
    {
        /// <summary>
        /// Identifies the types of binary barcodes assigned to this package.
        /// </summary>
        [XmlElement("BinaryBarcodes", Order = 0)]
        public BinaryBarcode[] BinaryBarcodes { get; set; }

        /// <summary>
        /// Identifies the types of ASCII barcodes assigned to this package.
        /// </summary>
        [XmlElement("StringBarcodes", Order = 1)]
        public StringBarcode[] StringBarcodes { get; set; }
    }

    /// <summary>
    /// Identifies segmentation and routing barcode information for a given package.
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/ship/v28")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BinaryBarcode
    {
        [XmlElement(Order = 0)]
        public BinaryBarcodeType Type { get; set; }

        [XmlIgnore]
        public bool TypeSpecified { get; set; }

        [XmlElement(Order = 1, DataType = "base64Binary")]
        public byte[] Value { get; set; }
    }
}
