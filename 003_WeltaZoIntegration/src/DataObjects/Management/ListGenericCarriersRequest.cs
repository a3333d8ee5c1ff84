#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listGenericCarriersRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class ListGenericCarriersRequest {
        
        private CarrierFilterParameter[] genericCarrierFilterField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CarrierFilterParameters", IsNullable=false)]
        public CarrierFilterParameter[] GenericCarrierFilter {
            get {
                return this.genericCarrierFilterField;
            }
            set {
                this.genericCarrierFilterField = value;
            }
        }
    }
}

#pragma warning restore 1591
