#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Rating.SolmerenRating {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/SolmerenRating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("solmerenRateAvailableRequest", Namespace="http://WeltaZo.com/SolmerenRating.xsd", IsNullable=false)]
    public partial class SolmerenRateAvailableRequest {
        
        /// <remarks/>
        public AddressInfo ShipFrom { get; set; }
        
        /// <remarks/>
        public AddressInfo ShipTo { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PackageInfo")]
        public PackageInfo[] PackageInfo { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public RatingDates Dates { get; set; }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/SolmerenRating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("solmerenRateResponse", Namespace="http://WeltaZo.com/SolmerenRating.xsd", IsNullable=false)]
    public partial class SolmerenRateResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Rate")]
        public SolmerenRate[] Rates { get; set; }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("UnavailableRate")]
        public UnavailableRate[] UnavailableRates { get; set; }
        
        private RatingResponse ratingResponseField;
        
        /// <remarks/>
        public RatingResponse RatingResponse {
            get {
                return this.ratingResponseField;
            }
            set {
                this.ratingResponseField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/SolmerenRating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listServiceInfoRequest", Namespace="http://WeltaZo.com/SolmerenRating.xsd", IsNullable=false)]
    public partial class ListServiceInfoRequest {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/SolmerenRating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listServiceInfoResponse", Namespace="http://WeltaZo.com/SolmerenRating.xsd", IsNullable=false)]
    public partial class ListServiceInfoResponse {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ServiceInfo")]
        public ServiceInfo[] ServiceInfo { get; set; }
        
        private RatingResponse ratingResponseField;
        
        /// <remarks/>
        public RatingResponse RatingResponse {
            get {
                return this.ratingResponseField;
            }
            set {
                this.ratingResponseField = value;
            }
        }
        
    }
    
}

#pragma warning restore 1591
