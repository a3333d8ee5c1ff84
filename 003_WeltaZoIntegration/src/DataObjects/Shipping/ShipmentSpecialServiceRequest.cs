namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("shipmentSpecialServiceRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class ShipmentSpecialServiceRequest {
        
        private ShipmentIdentifier shipmentIdentifierField;
        
        private SpecialService specialServiceField;
        
        /// <remarks/>
        public ShipmentIdentifier ShipmentIdentifier {
            get {
                return this.shipmentIdentifierField;
            }
            set {
                this.shipmentIdentifierField = value;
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
