#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listGenericCarriersResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class ListGenericCarriersResponse {
        
        private Carrier[] genericCarriersField;
        
        private ManagementResponse managementResponseField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("GenericCarriers")]
        public Carrier[] GenericCarriers {
            get {
                return this.genericCarriersField;
            }
            set {
                this.genericCarriersField = value;
            }
        }

        /// <remarks/>
        public ManagementResponse ManagementResponse {
            get {
                return this.managementResponseField;
            }
            set {
                this.managementResponseField = value;
            }
        }
    }
}

#pragma warning restore 1591
