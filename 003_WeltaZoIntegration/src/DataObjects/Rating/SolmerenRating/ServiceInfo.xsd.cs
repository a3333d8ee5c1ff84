namespace WeltaZo.Integration.DataObjects.Rating.SolmerenRating {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/SolmerenRating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("serviceInfo", Namespace="http://WeltaZo.com/SolmerenRating.xsd", IsNullable=false)]
    public class ServiceInfo {
        
        private string carrierAbbreviationField;
        
        private string requestedServiceField;
        
        private string freightCompanyField;
        
        private ServiceInfoFreightDiscount freightDiscountField;
        
        private ServiceInfoFreightWeight freightWeightField;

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
        public string RequestedService {
            get {
                return this.requestedServiceField;
            }
            set {
                this.requestedServiceField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string FreightCompany {
            get {
                return this.freightCompanyField;
            }
            set {
                this.freightCompanyField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ServiceInfoFreightDiscount FreightDiscount {
            get {
                return this.freightDiscountField;
            }
            set {
                this.freightDiscountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public ServiceInfoFreightWeight FreightWeight {
            get {
                return this.freightWeightField;
            }
            set {
                this.freightWeightField = value;
            }
        }
    }
}
