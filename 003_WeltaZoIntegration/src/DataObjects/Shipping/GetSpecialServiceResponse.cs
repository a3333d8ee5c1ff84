namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getSpecialServiceResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class GetSpecialServiceResponse {
        
        private SpecialService specialServiceField;
        
        private ShippingResponse shippingResponseField;
        
        /// <remarks/>
        public SpecialService SpecialService {
            get {
                return this.specialServiceField;
            }
            set {
                this.specialServiceField = value;
            }
        }
        
        /// <remarks/>
        public ShippingResponse ShippingResponse {
            get {
                return this.shippingResponseField;
            }
            set {
                this.shippingResponseField = value;
            }
        }
    }
}
