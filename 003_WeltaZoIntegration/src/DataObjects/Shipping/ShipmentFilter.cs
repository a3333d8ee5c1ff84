namespace WeltaZo.Integration.DataObjects.Shipping {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("shipmentFilter", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class ShipmentFilter {
        
        private ShipmentFilterParameter[] shipmentFilterParametersField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ShipmentFilterParameters")]
        public ShipmentFilterParameter[] ShipmentFilterParameters {
            get {
                return this.shipmentFilterParametersField;
            }
            set {
                this.shipmentFilterParametersField = value;
            }
        }
    }
}
