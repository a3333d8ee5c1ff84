namespace WeltaZo.Integration.DataObjects.Rating
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listServiceInfoResponse", Namespace="http://WeltaZo.com/Rating.xsd", IsNullable=false)]
    public class ListServiceInfoResponse {
        
        private ServiceInfo[] serviceInfoField;
        
        private RatingResponse ratingResponseField;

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
