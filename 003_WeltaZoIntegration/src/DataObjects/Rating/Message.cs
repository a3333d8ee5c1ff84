namespace WeltaZo.Integration.DataObjects.Rating {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    public class Message {
        
        private int numberField;
        
        private string descriptionField;
        
        private MessageType typeField;
        
        /// <remarks/>
        public int Number {
            get {
                return this.numberField;
            }
            set {
                this.numberField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public MessageType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    public class SpecialServiceRate {
        
        private string specialServiceNameField;
        
        private string shipmentPackageFlagField;
        
        private decimal minimumAmountField;
        
        private decimal maximumAmountField;
        
        private string chargeTypeField;
        
        private decimal chargeFeeField;
        
        private string chargeUnitField;
        
        private decimal minimumChargeField;
        
        private decimal maximumChargeField;
        
        private string calculationFieldField;
        
        /// <remarks/>
        public string SpecialServiceName {
            get {
                return this.specialServiceNameField;
            }
            set {
                this.specialServiceNameField = value;
            }
        }
        
        /// <remarks/>
        public string ShipmentPackageFlag {
            get {
                return this.shipmentPackageFlagField;
            }
            set {
                this.shipmentPackageFlagField = value;
            }
        }
        
        /// <remarks/>
        public decimal MinimumAmount {
            get {
                return this.minimumAmountField;
            }
            set {
                this.minimumAmountField = value;
            }
        }
        
        /// <remarks/>
        public decimal MaximumAmount {
            get {
                return this.maximumAmountField;
            }
            set {
                this.maximumAmountField = value;
            }
        }
        
        /// <remarks/>
        public string ChargeType {
            get {
                return this.chargeTypeField;
            }
            set {
                this.chargeTypeField = value;
            }
        }
        
        /// <remarks/>
        public decimal ChargeFee {
            get {
                return this.chargeFeeField;
            }
            set {
                this.chargeFeeField = value;
            }
        }
        
        /// <remarks/>
        public string ChargeUnit {
            get {
                return this.chargeUnitField;
            }
            set {
                this.chargeUnitField = value;
            }
        }
        
        /// <remarks/>
        public decimal MinimumCharge {
            get {
                return this.minimumChargeField;
            }
            set {
                this.minimumChargeField = value;
            }
        }
        
        /// <remarks/>
        public decimal MaximumCharge {
            get {
                return this.maximumChargeField;
            }
            set {
                this.maximumChargeField = value;
            }
        }
        
        /// <remarks/>
        public string CalculationField {
            get {
                return this.calculationFieldField;
            }
            set {
                this.calculationFieldField = value;
            }
        }
    }
}
