namespace WeltaZo.Integration.DataObjects.Shipping {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getCloseDocumentsResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class GetCloseDocumentsResponse {
        
        private CloseCarrierDocument[] documentsField;
        
        private ShippingResponse shippingResponseField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Documents")]
        public CloseCarrierDocument[] Documents {
            get {
                return this.documentsField;
            }
            set {
                this.documentsField = value;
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
