namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("shipShipmentRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class ShipShipmentRequest {
        
        private ShipmentIdentifier shipmentIdentifierField;
        
        private ShipShipmentBehavior shipShipmentBehaviorField;
        
        /// <remarks/>
        public ShipmentIdentifier ShipmentIdentifier {
            get {
                return this.shipmentIdentifierField;
            }
            set {
                this.shipmentIdentifierField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElement(IsNullable=true)]
        public ShipShipmentBehavior ShipShipmentBehavior {
            get {
                return this.shipShipmentBehaviorField;
            }
            set {
                this.shipShipmentBehaviorField = value;
            }
        }
    }
}
