namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listSpecialServicesRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class ListSpecialServicesRequest {
        
        private SpecialServiceFilterParameter[] specialServiceFilterField;
        
        private bool listRequiredOnlyField;
        
        private bool includeInactiveSpecialServicesField;
        
        private System.Nullable<SpecialServiceType> specialServiceTypeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("specialServiceFilterParameters", IsNullable=false)]
        public SpecialServiceFilterParameter[] SpecialServiceFilter {
            get {
                return this.specialServiceFilterField;
            }
            set {
                this.specialServiceFilterField = value;
            }
        }
        
        /// <remarks/>
        public bool ListRequiredOnly {
            get {
                return this.listRequiredOnlyField;
            }
            set {
                this.listRequiredOnlyField = value;
            }
        }
        
        /// <remarks/>
        public bool IncludeInactiveSpecialServices {
            get {
                return this.includeInactiveSpecialServicesField;
            }
            set {
                this.includeInactiveSpecialServicesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<SpecialServiceType> SpecialServiceType {
            get {
                return this.specialServiceTypeField;
            }
            set {
                this.specialServiceTypeField = value;
            }
        }
    }
}
