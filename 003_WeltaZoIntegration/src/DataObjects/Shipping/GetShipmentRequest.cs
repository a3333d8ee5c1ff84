namespace WeltaZo.Integration.DataObjects.Shipping {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getShipmentRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class GetShipmentRequest {
        
        private ShipmentIdentifier shipmentIdentifierField;
        
        /// <remarks/>
        public ShipmentIdentifier ShipmentIdentifier {
            get {
                return this.shipmentIdentifierField;
            }
            set {
                this.shipmentIdentifierField = value;
            }
        }
    }
}
