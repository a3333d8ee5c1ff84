namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("shipShipmentResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class ShipShipmentResponse {
        
        private ShippingResponse shippingResponseField;
        
        private Shipment shipmentField;
        
        private CarrierLabel[] carrierLabelField;
        
        /// <remarks/>
        public ShippingResponse ShippingResponse {
            get {
                return this.shippingResponseField;
            }
            set {
                this.shippingResponseField = value;
            }
        }
        
        /// <remarks/>
        public Shipment Shipment {
            get {
                return this.shipmentField;
            }
            set {
                this.shipmentField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("CarrierLabel", IsNullable=true)]
        public CarrierLabel[] CarrierLabel {
            get {
                return this.carrierLabelField;
            }
            set {
                this.carrierLabelField = value;
            }
        }
    }
}
