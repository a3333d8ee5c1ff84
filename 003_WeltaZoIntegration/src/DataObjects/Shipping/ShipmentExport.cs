namespace WeltaZo.Integration.DataObjects.Shipping {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("shipmentExport", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class ShipmentExport {
        
        private System.Nullable<AESFilingStatus> aESFilingStatusField;
        
        private string aESTransNumberField;
        
        private bool commercialInvoiceFlagField;
        
        private ShipmentExportCommercialInvoice commercialInvoiceField;
        
        private ShipmentExportCommodityOrigin commodityOriginField;
        
        private string currencyRateField;
        
        private string currencyTypeField;
        
        private string descriptionOfGoodsField;
        
        private bool isDocumentsOnlyField;
        
        private string documentTypeField;
        
        private IdentificationNumber exporterIdentificationNumberField;
        
        private System.Nullable<ExportInformationCode> exportInformationCodeField;
        
        private string fTSRExcemptionNumberField;
        
        private bool isNAFTAField;
        
        private string packagingTypeField;
        
        private bool isPartiesRelatedField;
        
        private bool isPowerOfAttorneyField;
        
        private string reasonForExportField;
        
        private IdentificationNumber recipientIdentificationNumberField;
        
        private bool isRoutedTransactionField;
        
        private IdentificationNumber senderIdentificationNumberField;
        
        private System.Nullable<TermsOfShipment> termsOfShipmentField;
        
        private string ultimateDestinationCountryNameField;
        
        private string xTNSuffixNumberField;
        
        private string acSmtPowerOfAttorneyCategoryCdField;
        
        private string aESExemptionLegendField;
        
        private string ultimateConsigneeTypeField;
        
        private string uSStateofOriginCodeField;
        
        private string inbondCodeField;
        
        private string inbondNumberField;
        
        private string fTZIdentifierField;
        
        private string approvedCommunityMemberNumField;
        
        private string dDTCUSMLCategoryCodeField;
        
        private string dDTCEligiblePartyCertificationIndField;
        
        private string licenseTypeField;
        
        private string dDTCRegistrationNumField;
        
        private string foreignDomesticOriginIndField;
        
        private int dDTCQuantityField;
        
        private string dDTCUnitofMeasureCodeField;
        
        private System.Nullable<decimal> licenseLineValueField;
        
        private string dDTCSignificantMilitaryEquipmentSMEIndField;
        
        public ShipmentExport() {
            this.currencyRateField = "USD";
            this.currencyTypeField = "USD";
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<AESFilingStatus> AESFilingStatus {
            get {
                return this.aESFilingStatusField;
            }
            set {
                this.aESFilingStatusField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AESTransNumber {
            get {
                return this.aESTransNumberField;
            }
            set {
                this.aESTransNumberField = value;
            }
        }
        
        /// <remarks/>
        public bool CommercialInvoiceFlag {
            get {
                return this.commercialInvoiceFlagField;
            }
            set {
                this.commercialInvoiceFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ShipmentExportCommercialInvoice CommercialInvoice {
            get {
                return this.commercialInvoiceField;
            }
            set {
                this.commercialInvoiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ShipmentExportCommodityOrigin CommodityOrigin {
            get {
                return this.commodityOriginField;
            }
            set {
                this.commodityOriginField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CurrencyRate {
            get {
                return this.currencyRateField;
            }
            set {
                this.currencyRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CurrencyType {
            get {
                return this.currencyTypeField;
            }
            set {
                this.currencyTypeField = value;
            }
        }
        
        /// <remarks/>
        public string DescriptionOfGoods {
            get {
                return this.descriptionOfGoodsField;
            }
            set {
                this.descriptionOfGoodsField = value;
            }
        }
        
        /// <remarks/>
        public bool IsDocumentsOnly {
            get {
                return this.isDocumentsOnlyField;
            }
            set {
                this.isDocumentsOnlyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DocumentType {
            get {
                return this.documentTypeField;
            }
            set {
                this.documentTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public IdentificationNumber ExporterIdentificationNumber {
            get {
                return this.exporterIdentificationNumberField;
            }
            set {
                this.exporterIdentificationNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<ExportInformationCode> ExportInformationCode {
            get {
                return this.exportInformationCodeField;
            }
            set {
                this.exportInformationCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FTSRExcemptionNumber {
            get {
                return this.fTSRExcemptionNumberField;
            }
            set {
                this.fTSRExcemptionNumberField = value;
            }
        }
        
        /// <remarks/>
        public bool IsNAFTA {
            get {
                return this.isNAFTAField;
            }
            set {
                this.isNAFTAField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PackagingType {
            get {
                return this.packagingTypeField;
            }
            set {
                this.packagingTypeField = value;
            }
        }
        
        /// <remarks/>
        public bool IsPartiesRelated {
            get {
                return this.isPartiesRelatedField;
            }
            set {
                this.isPartiesRelatedField = value;
            }
        }
        
        /// <remarks/>
        public bool IsPowerOfAttorney {
            get {
                return this.isPowerOfAttorneyField;
            }
            set {
                this.isPowerOfAttorneyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReasonForExport {
            get {
                return this.reasonForExportField;
            }
            set {
                this.reasonForExportField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public IdentificationNumber RecipientIdentificationNumber {
            get {
                return this.recipientIdentificationNumberField;
            }
            set {
                this.recipientIdentificationNumberField = value;
            }
        }
        
        /// <remarks/>
        public bool IsRoutedTransaction {
            get {
                return this.isRoutedTransactionField;
            }
            set {
                this.isRoutedTransactionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public IdentificationNumber SenderIdentificationNumber {
            get {
                return this.senderIdentificationNumberField;
            }
            set {
                this.senderIdentificationNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<TermsOfShipment> TermsOfShipment {
            get {
                return this.termsOfShipmentField;
            }
            set {
                this.termsOfShipmentField = value;
            }
        }
        
        /// <remarks/>
        public string UltimateDestinationCountryName {
            get {
                return this.ultimateDestinationCountryNameField;
            }
            set {
                this.ultimateDestinationCountryNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string XTNSuffixNumber {
            get {
                return this.xTNSuffixNumberField;
            }
            set {
                this.xTNSuffixNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AcSmtPowerOfAttorneyCategoryCd {
            get {
                return this.acSmtPowerOfAttorneyCategoryCdField;
            }
            set {
                this.acSmtPowerOfAttorneyCategoryCdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AESExemptionLegend {
            get {
                return this.aESExemptionLegendField;
            }
            set {
                this.aESExemptionLegendField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UltimateConsigneeType {
            get {
                return this.ultimateConsigneeTypeField;
            }
            set {
                this.ultimateConsigneeTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string USStateofOriginCode {
            get {
                return this.uSStateofOriginCodeField;
            }
            set {
                this.uSStateofOriginCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InbondCode {
            get {
                return this.inbondCodeField;
            }
            set {
                this.inbondCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InbondNumber {
            get {
                return this.inbondNumberField;
            }
            set {
                this.inbondNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FTZIdentifier {
            get {
                return this.fTZIdentifierField;
            }
            set {
                this.fTZIdentifierField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ApprovedCommunityMemberNum {
            get {
                return this.approvedCommunityMemberNumField;
            }
            set {
                this.approvedCommunityMemberNumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DDTCUSMLCategoryCode {
            get {
                return this.dDTCUSMLCategoryCodeField;
            }
            set {
                this.dDTCUSMLCategoryCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DDTCEligiblePartyCertificationInd {
            get {
                return this.dDTCEligiblePartyCertificationIndField;
            }
            set {
                this.dDTCEligiblePartyCertificationIndField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LicenseType {
            get {
                return this.licenseTypeField;
            }
            set {
                this.licenseTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DDTCRegistrationNum {
            get {
                return this.dDTCRegistrationNumField;
            }
            set {
                this.dDTCRegistrationNumField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ForeignDomesticOriginInd {
            get {
                return this.foreignDomesticOriginIndField;
            }
            set {
                this.foreignDomesticOriginIndField = value;
            }
        }
        
        /// <remarks/>
        public int DDTCQuantity {
            get {
                return this.dDTCQuantityField;
            }
            set {
                this.dDTCQuantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DDTCUnitofMeasureCode {
            get {
                return this.dDTCUnitofMeasureCodeField;
            }
            set {
                this.dDTCUnitofMeasureCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> LicenseLineValue {
            get {
                return this.licenseLineValueField;
            }
            set {
                this.licenseLineValueField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DDTCSignificantMilitaryEquipmentSMEInd {
            get {
                return this.dDTCSignificantMilitaryEquipmentSMEIndField;
            }
            set {
                this.dDTCSignificantMilitaryEquipmentSMEIndField = value;
            }
        }
    }
}
