namespace WeltaZo.Integration.DataObjects.Management {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("pbiAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class PbiAccountProperties {
        
        private AccountType transactionModeField;

        private string shipperIDField;

        private string clientIDField;

        private string clientFacilityIDField;

        private string carrierFacilityIDField;

        private string carrierGatewayFacilityIDField;

        private string shipperRatePlanField;

        private string integratorCarrierIDField;

        private string inductionPostalCodeField;

        private string transRef1FieldField;

        private string transRef2FieldField;

        private string transRef3FieldField;

        private string labelRef1FieldField;

        private string labelRef2FieldField;

        private string uSDomesticAddressValField;
        
        public PbiAccountProperties() {
            this.transactionModeField = AccountType.Test;
        }
        
        public AccountType TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipperID {
            get {
                return this.shipperIDField;
            }
            set {
                this.shipperIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ClientID {
            get {
                return this.clientIDField;
            }
            set {
                this.clientIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ClientFacilityID {
            get {
                return this.clientFacilityIDField;
            }
            set {
                this.clientFacilityIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CarrierFacilityID {
            get {
                return this.carrierFacilityIDField;
            }
            set {
                this.carrierFacilityIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CarrierGatewayFacilityID {
            get {
                return this.carrierGatewayFacilityIDField;
            }
            set {
                this.carrierGatewayFacilityIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ShipperRatePlan {
            get {
                return this.shipperRatePlanField;
            }
            set {
                this.shipperRatePlanField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string IntegratorCarrierID {
            get {
                return this.integratorCarrierIDField;
            }
            set {
                this.integratorCarrierIDField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string InductionPostalCode {
            get {
                return this.inductionPostalCodeField;
            }
            set {
                this.inductionPostalCodeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TransRef1Field {
            get {
                return this.transRef1FieldField;
            }
            set {
                this.transRef1FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TransRef2Field {
            get {
                return this.transRef2FieldField;
            }
            set {
                this.transRef2FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string TransRef3Field {
            get {
                return this.transRef3FieldField;
            }
            set {
                this.transRef3FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Field {
            get {
                return this.labelRef1FieldField;
            }
            set {
                this.labelRef1FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Field {
            get {
                return this.labelRef2FieldField;
            }
            set {
                this.labelRef2FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string USDomesticAddressVal {
            get {
                return this.uSDomesticAddressValField;
            }
            set {
                this.uSDomesticAddressValField = value;
            }
        }
    }
}
