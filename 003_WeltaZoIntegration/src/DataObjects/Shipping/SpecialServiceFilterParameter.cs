namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("specialServiceFilterParameter", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class SpecialServiceFilterParameter {
        
        private SpecialServiceFilterAttribute specialServiceFilterAttributeField;
        
        private string specialServiceFilterValueField;
        
        /// <remarks/>
        public SpecialServiceFilterAttribute SpecialServiceFilterAttribute {
            get {
                return this.specialServiceFilterAttributeField;
            }
            set {
                this.specialServiceFilterAttributeField = value;
            }
        }
        
        /// <remarks/>
        public string SpecialServiceFilterValue {
            get {
                return this.specialServiceFilterValueField;
            }
            set {
                this.specialServiceFilterValueField = value;
            }
        }
    }
}
