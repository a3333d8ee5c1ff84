namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listSpecialServicesResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class ListSpecialServicesResponse {
        
        private SpecialService[] specialServicesField;
        
        private ShippingResponse shippingResponseField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SpecialServices")]
        public SpecialService[] SpecialServices {
            get {
                return this.specialServicesField;
            }
            set {
                this.specialServicesField = value;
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
