namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("packageHazmatRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class PackageHazmatRequest {
        
        private PackageIdentifier packageIdentifierField;
        
        private PackageHazmat packageHazmatField;
        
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
        public PackageHazmat PackageHazmat {
            get {
                return this.packageHazmatField;
            }
            set {
                this.packageHazmatField = value;
            }
        }
    }
}
