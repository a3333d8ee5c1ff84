namespace WeltaZo.Carriers.End.Proxy {
    #pragma warning disable 1591
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="CustomsInfo", Namespace="LabelNumberService.Core")]
    public class CustomsInfo1 : DataValidator1 {
        
        private string contentsTypeField;
        
        private string contentsExplanationField;
        
        private string restrictionTypeField;
        
        private string restrictionCommmentsField;
        
        private string sendersCustomsReferenceField;
        
        private string importersCustomsReferenceField;
        
        private string licenseNumberField;
        
        private string certificateNumberField;
        
        private string invoiceNumberField;
        
        private string nonDeliveryOptionField;
        
        private string redirectAddressField;
        
        private string insuredNumberField;
        
        private decimal sDRValueField;
        
        private string itnEeiNumberField;
        
        private CustomsItem1[] customsItemsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string ContentsType {
            get {
                return this.contentsTypeField;
            }
            set {
                this.contentsTypeField = value;
                this.RaisePropertyChanged("ContentsType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string ContentsExplanation {
            get {
                return this.contentsExplanationField;
            }
            set {
                this.contentsExplanationField = value;
                this.RaisePropertyChanged("ContentsExplanation");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string RestrictionType {
            get {
                return this.restrictionTypeField;
            }
            set {
                this.restrictionTypeField = value;
                this.RaisePropertyChanged("RestrictionType");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string RestrictionCommments {
            get {
                return this.restrictionCommmentsField;
            }
            set {
                this.restrictionCommmentsField = value;
                this.RaisePropertyChanged("RestrictionCommments");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string SendersCustomsReference {
            get {
                return this.sendersCustomsReferenceField;
            }
            set {
                this.sendersCustomsReferenceField = value;
                this.RaisePropertyChanged("SendersCustomsReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string ImportersCustomsReference {
            get {
                return this.importersCustomsReferenceField;
            }
            set {
                this.importersCustomsReferenceField = value;
                this.RaisePropertyChanged("ImportersCustomsReference");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string LicenseNumber {
            get {
                return this.licenseNumberField;
            }
            set {
                this.licenseNumberField = value;
                this.RaisePropertyChanged("LicenseNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public string CertificateNumber {
            get {
                return this.certificateNumberField;
            }
            set {
                this.certificateNumberField = value;
                this.RaisePropertyChanged("CertificateNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public string InvoiceNumber {
            get {
                return this.invoiceNumberField;
            }
            set {
                this.invoiceNumberField = value;
                this.RaisePropertyChanged("InvoiceNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public string NonDeliveryOption {
            get {
                return this.nonDeliveryOptionField;
            }
            set {
                this.nonDeliveryOptionField = value;
                this.RaisePropertyChanged("NonDeliveryOption");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string RedirectAddress {
            get {
                return this.redirectAddressField;
            }
            set {
                this.redirectAddressField = value;
                this.RaisePropertyChanged("RedirectAddress");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public string InsuredNumber {
            get {
                return this.insuredNumberField;
            }
            set {
                this.insuredNumberField = value;
                this.RaisePropertyChanged("InsuredNumber");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public decimal SDRValue {
            get {
                return this.sDRValueField;
            }
            set {
                this.sDRValueField = value;
                this.RaisePropertyChanged("SDRValue");
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public string ItnEeiNumber {
            get {
                return this.itnEeiNumberField;
            }
            set {
                this.itnEeiNumberField = value;
                this.RaisePropertyChanged("ItnEeiNumber");
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Order=14)]
        public CustomsItem1[] CustomsItems {
            get {
                return this.customsItemsField;
            }
            set {
                this.customsItemsField = value;
                this.RaisePropertyChanged("CustomsItems");
            }
        }
    }
}
#pragma warning restore 1591
