namespace WeltaZo.Integration.DataObjects.Rating
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("serviceInfoFilter", Namespace="http://WeltaZo.com/Rating.xsd", IsNullable=false)]
    public class ServiceInfoFilter {
        
        private ServiceInfoFilterParameter[] serviceInfoFilterParameterField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ServiceInfoFilterParameter")]
        public ServiceInfoFilterParameter[] ServiceInfoFilterParameter {
            get {
                return this.serviceInfoFilterParameterField;
            }
            set {
                this.serviceInfoFilterParameterField = value;
            }
        }
    }
}
