#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("deleteGenericCarrierSpecialServiceRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class DeleteGenericCarrierSpecialServiceRequest {
        
        private string carrierAbbreviationField;
        
        private string carrierSpecialServiceNameField;
        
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
        public string CarrierSpecialServiceName {
            get {
                return this.carrierSpecialServiceNameField;
            }
            set {
                this.carrierSpecialServiceNameField = value;
            }
        }
    }
}

#pragma warning restore 1591
