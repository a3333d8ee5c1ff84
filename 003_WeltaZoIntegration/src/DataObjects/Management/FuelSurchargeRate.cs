#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System;
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("fuelSurchargeRate", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class FuelSurchargeRate {
        
        private string carrierAbbreviationField;
        
        private FuelSurchargeType fuelSurchargeTypeField;
        
        private decimal fuelSurchargePercentField;
        
        private FuelSurchargeRateEffectiveDate effectiveDateField;
        
        private FuelSurchargeRateExpirationDate expirationDateField;
        
        public FuelSurchargeRate() {
            this.fuelSurchargeTypeField = FuelSurchargeType.Ground;
        }
        
        /// <remarks/>
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public FuelSurchargeType FuelSurchargeType {
            get {
                return this.fuelSurchargeTypeField;
            }
            set {
                this.fuelSurchargeTypeField = value;
            }
        }
        
        /// <remarks/>
        public decimal FuelSurchargePercent {
            get {
                return this.fuelSurchargePercentField;
            }
            set {
                this.fuelSurchargePercentField = value;
            }
        }
        
        /// <remarks/>
        public FuelSurchargeRateEffectiveDate EffectiveDate {
            get {
                return this.effectiveDateField;
            }
            set {
                this.effectiveDateField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public FuelSurchargeRateExpirationDate ExpirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Management.xsd")]
    public class FuelSurchargeRateEffectiveDate {
        
        private System.DateTime dateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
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
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="http://WeltaZo.com/Management.xsd")]
    public class FuelSurchargeRateExpirationDate {
        
        private System.DateTime dateField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date")]
        public System.DateTime Date {
            get {
                return this.dateField;
            }
            set {
                this.dateField = value;
            }
        }
    }
}

#pragma warning restore 1591
