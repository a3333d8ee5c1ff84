namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("packageSpecialServiceRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class PackageSpecialServiceRequest {
        
        private PackageIdentifier packageIdentifierField;
        
        private SpecialService specialServiceField;
        
        /// <remarks/>
        public PackageIdentifier PackageIdentifier {
            get {
                return this.packageIdentifierField;
            }
            set {
                this.packageIdentifierField = value;
            }
        }
        
        /// <remarks/>
        public SpecialService SpecialService {
            get {
                return this.specialServiceField;
            }
            set {
                this.specialServiceField = value;
            }
        }
    }
}
