namespace WeltaZo.Integration.DataObjects.Rating
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("serviceInfoFilterParameter", Namespace="http://WeltaZo.com/Rating.xsd", IsNullable=false)]
    public class ServiceInfoFilterParameter {
        
        private ServiceInfoFilterAttribute serviceInfoFilterAttributeField;
        
        private string serviceInfoFilterValueField;

        /// <remarks/>
        public ServiceInfoFilterAttribute ServiceInfoFilterAttribute {
            get {
                return this.serviceInfoFilterAttributeField;
            }
            set {
                this.serviceInfoFilterAttributeField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceInfoFilterValue {
            get {
                return this.serviceInfoFilterValueField;
            }
            set {
                this.serviceInfoFilterValueField = value;
            }
        }
    }
}
