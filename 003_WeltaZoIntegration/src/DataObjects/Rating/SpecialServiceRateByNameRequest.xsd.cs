namespace WeltaZo.Integration.DataObjects.Rating
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("specialServiceRateByNameRequest", Namespace="http://WeltaZo.com/Rating.xsd", IsNullable=false)]
    public class SpecialServiceRateByNameRequest {
        
        private string siteNameField;
        
        private string requestedServiceField;
        
        private string specialServiceNameField;

        /// <remarks/>
        public string SiteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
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
        public string SpecialServiceName {
            get {
                return this.specialServiceNameField;
            }
            set {
                this.specialServiceNameField = value;
            }
        }
    }
}
