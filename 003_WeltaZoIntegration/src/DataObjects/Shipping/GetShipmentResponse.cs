namespace WeltaZo.Integration.DataObjects.Shipping {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getShipmentResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class GetShipmentResponse {
        
        private Shipment shipmentField;
        
        private ShippingResponse shippingResponseField;
        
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
