namespace WeltaZo.Integration.DataObjects.Rating.SolmerenRating {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/SolmerenRating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("solmerenRateRequest", Namespace="http://WeltaZo.com/SolmerenRating.xsd", IsNullable=false)]
    public class SolmerenRateRequest {
        
        private AddressInfo shipFromField;
        
        private AddressInfo shipToField;
        
        private ServiceInfo[] serviceInfoField;
        
        private PackageInfo[] packageInfoField;

        private RatingDates datesField;

        /// <remarks/>
        public AddressInfo ShipFrom {
            get {
                return this.shipFromField;
            }
            set {
                this.shipFromField = value;
            }
        }
        
        /// <remarks/>
        public AddressInfo ShipTo {
            get {
                return this.shipToField;
            }
            set {
                this.shipToField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ServiceInfo")]
        public ServiceInfo[] ServiceInfo {
            get {
                return this.serviceInfoField;
            }
            set {
                this.serviceInfoField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PackageInfo")]
        public PackageInfo[] PackageInfo {
            get {
                return this.packageInfoField;
            }
            set {
                this.packageInfoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RatingDates Dates
        {
            get { return this.datesField; }
            set { this.datesField = value; }
        }
    }
}
