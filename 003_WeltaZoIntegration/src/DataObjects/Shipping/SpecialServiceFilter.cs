namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("specialServiceFilter", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class SpecialServiceFilter {
        
        private SpecialServiceFilterParameter[] specialServiceFilterParametersField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("specialServiceFilterParameters")]
        public SpecialServiceFilterParameter[] specialServiceFilterParameters {
            get {
                return this.specialServiceFilterParametersField;
            }
            set {
                this.specialServiceFilterParametersField = value;
            }
        }
    }
}
