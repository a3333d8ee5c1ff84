namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("packageCommodity", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class PackageCommodity {
        
        private string commodityCONumberField;
        
        private string commodityCOTypeField;
        
        private string commodityCurrencyTypeField;
        
        private string commodityDescField;
        
        private int commodityQuantityField;
        
        private string commodityRemarksField;
        
        private string commodityUOMField;
        
        private decimal commodityValueField;
        
        private decimal commodityWeightField;
        
        private string eCCNField;
        
        private bool eECAgreementField;
        
        private bool eFTAAgreementField;
        
        private string harmonizedCodeField;
        
        private int invoiceLineNumberField;
        
        private string licenseExceptionSymbolField;
        
        private System.Nullable<System.DateTime> licenseExpirationDateField;
        
        private string licenseExportNumberField;
        
        private string marksAndNumbersField;
        
        private string countryOfManufactureField;
        
        private bool nAFTAAgreementField;
        
        private string nAFTANetCostField;
        
        private string nAFTAPrefCriterionField;
        
        private string nAFTAProducerField;
        
        private string producerOfGoodsCodeField;
        
        private string netCostRVCBegDateField;
        
        private string netCostRVCEndDateField;
        
        private string partNumberField;
        
        private int scheduleB1QuantityField;
        
        private string scheduleB1UOMField;
        
        private int scheduleB2QuantityField;
        
        private string scheduleB2UOMField;
        
        private string scheduleBCodeField;
        
        private System.Nullable<decimal> sEDLineAmountField;
        
        private bool sEDRequiredField;
        
        private string salesOrderNumberField;
        
        private int salesOrderQuantityField;
        
        public PackageCommodity() {
            this.scheduleB1QuantityField = 0;
            this.scheduleB2QuantityField = 0;
            this.salesOrderQuantityField = 0;
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CommodityCONumber{
            get {
                return this.commodityCONumberField;
            }
            set {
                this.commodityCONumberField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CommodityCOType{
            get {
                return this.commodityCOTypeField;
            }
            set {
                this.commodityCOTypeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CommodityCurrencyType{
            get {
                return this.commodityCurrencyTypeField;
            }
            set {
                this.commodityCurrencyTypeField = value;
            }
        }
        
        /// <remarks/>
        public string CommodityDesc{
            get {
                return this.commodityDescField;
            }
            set {
                this.commodityDescField = value;
            }
        }

        /// <remarks/>
        public int CommodityQuantity{
            get {
                return this.commodityQuantityField;
            }
            set {
                this.commodityQuantityField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CommodityRemarks{
            get {
                return this.commodityRemarksField;
            }
            set {
                this.commodityRemarksField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CommodityUOM{
            get {
                return this.commodityUOMField;
            }
            set {
                this.commodityUOMField = value;
            }
        }

        /// <remarks/>
        public decimal CommodityValue{
            get {
                return this.commodityValueField;
            }
            set {
                this.commodityValueField = value;
            }
        }

        /// <remarks/>
        public decimal CommodityWeight{
            get {
                return this.commodityWeightField;
            }
            set {
                this.commodityWeightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ECCN{
            get {
                return this.eCCNField;
            }
            set {
                this.eCCNField = value;
            }
        }
        
        /// <remarks/>
        public bool EECAgreement{
            get {
                return this.eECAgreementField;
            }
            set {
                this.eECAgreementField = value;
            }
        }

        /// <remarks/>
        public bool EFTAAgreement{
            get {
                return this.eFTAAgreementField;
            }
            set {
                this.eFTAAgreementField = value;
            }
        }
        
        /// <remarks/>
        public string HarmonizedCode{
            get {
                return this.harmonizedCodeField;
            }
            set {
                this.harmonizedCodeField = value;
            }
        }

        /// <remarks/>
        public int InvoiceLineNumber{
            get {
                return this.invoiceLineNumberField;
            }
            set {
                this.invoiceLineNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LicenseExceptionSymbol{
            get {
                return this.licenseExceptionSymbolField;
            }
            set {
                this.licenseExceptionSymbolField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", IsNullable=true)]
        public System.Nullable<System.DateTime> LicenseExpirationDate {
            get {
                return this.licenseExpirationDateField;
            }
            set {
                this.licenseExpirationDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LicenseExportNumber{
            get {
                return this.licenseExportNumberField;
            }
            set {
                this.licenseExportNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string MarksAndNumbers{
            get {
                return this.marksAndNumbersField;
            }
            set {
                this.marksAndNumbersField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CountryOfManufacture{
            get {
                return this.countryOfManufactureField;
            }
            set {
                this.countryOfManufactureField = value;
            }
        }

        /// <remarks/>
        public bool NAFTAAgreement{
            get {
                return this.nAFTAAgreementField;
            }
            set {
                this.nAFTAAgreementField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NAFTANetCost{
            get {
                return this.nAFTANetCostField;
            }
            set {
                this.nAFTANetCostField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NAFTAPrefCriterion{
            get {
                return this.nAFTAPrefCriterionField;
            }
            set {
                this.nAFTAPrefCriterionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NAFTAProducer{
            get {
                return this.nAFTAProducerField;
            }
            set {
                this.nAFTAProducerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProducerOfGoodsCode{
            get {
                return this.producerOfGoodsCodeField;
            }
            set {
                this.producerOfGoodsCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NetCostRVCBegDate{
            get {
                return this.netCostRVCBegDateField;
            }
            set {
                this.netCostRVCBegDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NetCostRVCEndDate{
            get {
                return this.netCostRVCEndDateField;
            }
            set {
                this.netCostRVCEndDateField = value;
            }
        }
        
        /// <remarks/>
        public string PartNumber{
            get {
                return this.partNumberField;
            }
            set {
                this.partNumberField = value;
            }
        }

        /// <remarks/>
        public int ScheduleB1Quantity{
            get {
                return this.scheduleB1QuantityField;
            }
            set {
                this.scheduleB1QuantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ScheduleB1UOM{
            get {
                return this.scheduleB1UOMField;
            }
            set {
                this.scheduleB1UOMField = value;
            }
        }

        /// <remarks/>
        public int ScheduleB2Quantity{
            get {
                return this.scheduleB2QuantityField;
            }
            set {
                this.scheduleB2QuantityField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ScheduleB2UOM{
            get {
                return this.scheduleB2UOMField;
            }
            set {
                this.scheduleB2UOMField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ScheduleBCode{
            get {
                return this.scheduleBCodeField;
            }
            set {
                this.scheduleBCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> SEDLineAmount {
            get {
                return this.sEDLineAmountField;
            }
            set {
                this.sEDLineAmountField = value;
            }
        }
        
        /// <remarks/>
        public bool SEDRequired{
            get {
                return this.sEDRequiredField;
            }
            set {
                this.sEDRequiredField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SalesOrderNumber{
            get {
                return this.salesOrderNumberField;
            }
            set {
                this.salesOrderNumberField = value;
            }
        }

        /// <remarks/>
        public int SalesOrderQuantity{
            get {
                return this.salesOrderQuantityField;
            }
            set {
                this.salesOrderQuantityField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("swogOrder", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class SwogOrder {
        
        private string orderNumberField;
        
        private string productCodeField;
        
        private int packageNumberField;
        
        private string swogRef1Field;
        
        private string swogRef2Field;
        
        private string swogRef3Field;
        
        private string swogRef4Field;
        
        /// <remarks/>
        public string OrderNumber {
            get {
                return this.orderNumberField;
            }
            set {
                this.orderNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProductCode{
            get {
                return this.productCodeField;
            }
            set {
                this.productCodeField = value;
            }
        }

        /// <remarks/>
        public int PackageNumber{
            get {
                return this.packageNumberField;
            }
            set {
                this.packageNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SwogRef1{
            get {
                return this.swogRef1Field;
            }
            set {
                this.swogRef1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SwogRef2{
            get {
                return this.swogRef2Field;
            }
            set {
                this.swogRef2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SwogRef3{
            get {
                return this.swogRef3Field;
            }
            set {
                this.swogRef3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SwogRef4{
            get {
                return this.swogRef4Field;
            }
            set {
                this.swogRef4Field = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class PackageShipDateTime {
        
        private System.DateTime dateField;
        
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class PackageReference {
        
        private string invoiceNumberField;
        
        private string packerField;
        
        private string pickerField;
        
        private string referenceP1Field;
        
        private string referenceP2Field;
        
        private string shipperField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InvoiceNumber {
            get {
                return this.invoiceNumberField;
            }
            set {
                this.invoiceNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Packer{
            get {
                return this.packerField;
            }
            set {
                this.packerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Picker{
            get {
                return this.pickerField;
            }
            set {
                this.pickerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceP1{
            get {
                return this.referenceP1Field;
            }
            set {
                this.referenceP1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceP2{
            get {
                return this.referenceP2Field;
            }
            set {
                this.referenceP2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string Shipper{
            get {
                return this.shipperField;
            }
            set {
                this.shipperField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class PackageShipResult {
        
        private PackageShipResultCloseResult closeResultField;
        
        private PackageShipResultDeliveryDateTime deliveryDateTimeField;
        
        private System.Nullable<int> oversizeCodeField;
        
        private decimal packageHandlingChargeField;
        
        private decimal packageSpecialServiceNegRateField;
        
        private decimal packageSpecialServicePubRateField;
        
        private PackageShipResultShipDateTime shipDateTimeField;
        
        private decimal shipNegRateField;
        
        private decimal shipPubRateField;
        
        private decimal shipWeightField;
        
        private decimal dimWeightField;
        
        private int dimWeightFactorField;
        
        private string returnTrackingNumberField;
        
        private string trackingNumberField;
        
        private PackageShipResultVoidResult voidResultField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PackageShipResultCloseResult CloseResult{
            get {
                return this.closeResultField;
            }
            set {
                this.closeResultField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PackageShipResultDeliveryDateTime DeliveryDateTime{
            get {
                return this.deliveryDateTimeField;
            }
            set {
                this.deliveryDateTimeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> OversizeCode {
            get {
                return this.oversizeCodeField;
            }
            set {
                this.oversizeCodeField = value;
            }
        }
        
        /// <remarks/>
        public decimal PackageHandlingCharge{
            get {
                return this.packageHandlingChargeField;
            }
            set {
                this.packageHandlingChargeField = value;
            }
        }
        
        /// <remarks/>
        public decimal PackageSpecialServiceNegRate{
            get {
                return this.packageSpecialServiceNegRateField;
            }
            set {
                this.packageSpecialServiceNegRateField = value;
            }
        }
        
        /// <remarks/>
        public decimal PackageSpecialServicePubRate{
            get {
                return this.packageSpecialServicePubRateField;
            }
            set {
                this.packageSpecialServicePubRateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PackageShipResultShipDateTime ShipDateTime{
            get {
                return this.shipDateTimeField;
            }
            set {
                this.shipDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public decimal ShipNegRate{
            get {
                return this.shipNegRateField;
            }
            set {
                this.shipNegRateField = value;
            }
        }
        
        /// <remarks/>
        public decimal ShipPubRate{
            get {
                return this.shipPubRateField;
            }
            set {
                this.shipPubRateField = value;
            }
        }
        
        /// <remarks/>
        public decimal ShipWeight{
            get {
                return this.shipWeightField;
            }
            set {
                this.shipWeightField = value;
            }
        }

        /// <remarks/>
        public decimal DimWeight{
            get {
                return this.dimWeightField;
            }
            set {
                this.dimWeightField = value;
            }
        }

        /// <remarks/>
        public int DimWeightFactor{
            get {
                return this.dimWeightFactorField;
            }
            set {
                this.dimWeightFactorField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReturnTrackingNumber{
            get {
                return this.returnTrackingNumberField;
            }
            set {
                this.returnTrackingNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TrackingNumber{
            get {
                return this.trackingNumberField;
            }
            set {
                this.trackingNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public PackageShipResultVoidResult VoidResult{
            get {
                return this.voidResultField;
            }
            set {
                this.voidResultField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class PackageShipResultCloseResult {
        
        private System.DateTime closeDateTimeField;
        
        private int closeNumberField;
        
        /// <remarks/>
        public System.DateTime CloseDateTime {
            get {
                return this.closeDateTimeField;
            }
            set {
                this.closeDateTimeField = value;
            }
        }
        
        /// <remarks/>
        public int CloseNumber {
            get {
                return this.closeNumberField;
            }
            set {
                this.closeNumberField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class PackageShipResultDeliveryDateTime {
        
        private System.DateTime dateField;
        
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class PackageShipResultShipDateTime {
        
        private System.DateTime dateField;
        
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class PackageShipResultVoidResult {
        
        private int voidNumberField;
        
        public int VoidNumber {
            get {
                return this.voidNumberField;
            }
            set {
                this.voidNumberField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class ShipmentFreightDetail {
        
        private string bOLNumberField;
        
        private string freightTermsField;
        
        private string deliveryInstructionsField;
        
        private string hazmatContactField;
        
        private string hazmatPhoneField;
        
        private System.Nullable<int> totalHandlingUnitsField;
        
        private string totalHandlingUnitsUOMField;
        
        private decimal additionalWeightField;
        
        private string loadIdField;
        
        private string quoteIdField;
        
        private string shipperReferenceField;
        
        private string consigneeReferenceField;
        
        private FreightUnit[] freightUnitsField;
        
        private FreightItem[] freightItemsField;

        public ShipmentFreightDetail() {
            this.additionalWeightField = ((decimal)(0));
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string BOLNumber{
            get {
                return this.bOLNumberField;
            }
            set {
                this.bOLNumberField = value;
            }
        }
        
        /// <remarks/>
        public string FreightTerms{
            get {
                return this.freightTermsField;
            }
            set {
                this.freightTermsField = value;
            }
        }
        
        /// <remarks/>
        public string DeliveryInstructions{
            get {
                return this.deliveryInstructionsField;
            }
            set {
                this.deliveryInstructionsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string HazmatContact{
            get {
                return this.hazmatContactField;
            }
            set {
                this.hazmatContactField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string HazmatPhone{
            get {
                return this.hazmatPhoneField;
            }
            set {
                this.hazmatPhoneField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<int> TotalHandlingUnits {
            get {
                return this.totalHandlingUnitsField;
            }
            set {
                this.totalHandlingUnitsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TotalHandlingUnitsUOM{
            get {
                return this.totalHandlingUnitsUOMField;
            }
            set {
                this.totalHandlingUnitsUOMField = value;
            }
        }
        
        /// <remarks/>
        public decimal AdditionalWeight{
            get {
                return this.additionalWeightField;
            }
            set {
                this.additionalWeightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LoadId{
            get {
                return this.loadIdField;
            }
            set {
                this.loadIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string QuoteId{
            get {
                return this.quoteIdField;
            }
            set {
                this.quoteIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipperReference{
            get {
                return this.shipperReferenceField;
            }
            set {
                this.shipperReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ConsigneeReference{
            get {
                return this.consigneeReferenceField;
            }
            set {
                this.consigneeReferenceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FreightUnits")]
        public FreightUnit[] FreightUnits {
            get {
                return this.freightUnitsField;
            }
            set {
                this.freightUnitsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FreightItems")]
        public FreightItem[] FreightItems {
            get {
                return this.freightItemsField;
            }
            set {
                this.freightItemsField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("freightUnit", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class FreightUnit {
        
        private string unitIdField;
        
        private string unitUOMField;
        
        private decimal dimLengthField;
        
        private decimal dimWidthField;
        
        private decimal dimHeightField;
        
        private string dimUOMField;
        
        private decimal weightField;
        
        private string weightUOMField;
        
        private string ref1Field;
        
        private string ref2Field;
        
        private int internalIdField;

        public FreightUnit() {
            this.internalIdField = 0;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UnitId{
            get {
                return this.unitIdField;
            }
            set {
                this.unitIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UnitUOM{
            get {
                return this.unitUOMField;
            }
            set {
                this.unitUOMField = value;
            }
        }
        
        /// <remarks/>
        public decimal DimLength{
            get {
                return this.dimLengthField;
            }
            set {
                this.dimLengthField = value;
            }
        }
        
        /// <remarks/>
        public decimal DimWidth{
            get {
                return this.dimWidthField;
            }
            set {
                this.dimWidthField = value;
            }
        }
        
        /// <remarks/>
        public decimal DimHeight{
            get {
                return this.dimHeightField;
            }
            set {
                this.dimHeightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DimUOM{
            get {
                return this.dimUOMField;
            }
            set {
                this.dimUOMField = value;
            }
        }
        
        /// <remarks/>
        public decimal Weight{
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string WeightUOM{
            get {
                return this.weightUOMField;
            }
            set {
                this.weightUOMField = value;
            }
        }
        
        /// <remarks/>
        public string Ref1{
            get {
                return this.ref1Field;
            }
            set {
                this.ref1Field = value;
            }
        }
        
        /// <remarks/>
        public string Ref2{
            get {
                return this.ref2Field;
            }
            set {
                this.ref2Field = value;
            }
        }
        
        /// <remarks/>
        public int InternalId{
            get {
                return this.internalIdField;
            }
            set {
                this.internalIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("freightItem", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class FreightItem {
        
        private string itemIdField;
        
        private string nmfcItemField;
        
        private string freightClassField;
        
        private decimal weightField;
        
        private string descriptionOfGoodsField;
        
        private int handlingUnitsField;
        
        private string handlingUnitsUOMField;
        
        private int subUnitsField;
        
        private string subUnitsUOMField;
        
        private string itemReferenceField;
        
        private bool hazmatFlagField;
        
        private string unitIdField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ItemId{
            get {
                return this.itemIdField;
            }
            set {
                this.itemIdField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string NmfcItem{
            get {
                return this.nmfcItemField;
            }
            set {
                this.nmfcItemField = value;
            }
        }
        
        /// <remarks/>
        public string FreightClass{
            get {
                return this.freightClassField;
            }
            set {
                this.freightClassField = value;
            }
        }
        
        /// <remarks/>
        public decimal Weight{
            get {
                return this.weightField;
            }
            set {
                this.weightField = value;
            }
        }
        
        /// <remarks/>
        public string DescriptionOfGoods{
            get {
                return this.descriptionOfGoodsField;
            }
            set {
                this.descriptionOfGoodsField = value;
            }
        }
        
        /// <remarks/>
        public int HandlingUnits{
            get {
                return this.handlingUnitsField;
            }
            set {
                this.handlingUnitsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string HandlingUnitsUOM{
            get {
                return this.handlingUnitsUOMField;
            }
            set {
                this.handlingUnitsUOMField = value;
            }
        }
        
        /// <remarks/>
        public int SubUnits{
            get {
                return this.subUnitsField;
            }
            set {
                this.subUnitsField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SubUnitsUOM{
            get {
                return this.subUnitsUOMField;
            }
            set {
                this.subUnitsUOMField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ItemReference{
            get {
                return this.itemReferenceField;
            }
            set {
                this.itemReferenceField = value;
            }
        }
        
        /// <remarks/>
        public bool HazmatFlag{
            get {
                return this.hazmatFlagField;
            }
            set {
                this.hazmatFlagField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string UnitId {
            get {
                return this.unitIdField;
            }
            set {
                this.unitIdField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Shipping.xsd")]
    public partial class ShipmentReference {
        
        private string internalShipmentNumberField;
        
        private bool nonOrderShipmentField;
        
        private string productCodeField;
        
        private string referenceS1Field;
        
        private string referenceS2Field;
        
        private string referenceS3Field;
        
        private string referenceS4Field;
        
        private string shippedByUserNameField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InternalShipmentNumber{
            get {
                return this.internalShipmentNumberField;
            }
            set {
                this.internalShipmentNumberField = value;
            }
        }
        
        /// <remarks/>
        public bool NonOrderShipment{
            get {
                return this.nonOrderShipmentField;
            }
            set {
                this.nonOrderShipmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProductCode{
            get {
                return this.productCodeField;
            }
            set {
                this.productCodeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceS1{
            get {
                return this.referenceS1Field;
            }
            set {
                this.referenceS1Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceS2{
            get {
                return this.referenceS2Field;
            }
            set {
                this.referenceS2Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceS3{
            get {
                return this.referenceS3Field;
            }
            set {
                this.referenceS3Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceS4{
            get {
                return this.referenceS4Field;
            }
            set {
                this.referenceS4Field = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShippedByUserName{
            get {
                return this.shippedByUserNameField;
            }
            set {
                this.shippedByUserNameField = value;
            }
        }
    }
}
