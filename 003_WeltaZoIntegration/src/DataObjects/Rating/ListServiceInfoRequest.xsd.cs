namespace WeltaZo.Integration.DataObjects.Rating
{
    using System.Xml.Serialization;


    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listServiceInfoRequest", Namespace="http://WeltaZo.com/Rating.xsd", IsNullable=false)]
    public class ListServiceInfoRequest {
        
        private ServiceInfoFilterParameter[] serviceInfoFilterField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public ServiceInfoFilterParameter[] ServiceInfoFilter {
            get {
                return this.serviceInfoFilterField;
            }
            set {
                this.serviceInfoFilterField = value;
            }
        }
    }
}
