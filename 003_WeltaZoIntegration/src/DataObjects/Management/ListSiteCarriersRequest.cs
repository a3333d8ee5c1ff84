namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listSiteCarriersRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListSiteCarriersRequest {
        
        private string siteNameField;

        private CarrierFilterParameter[] carrierFilterField;

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SiteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CarrierFilterParameters", IsNullable=false)]
        public CarrierFilterParameter[] CarrierFilter {
            get {
                return this.carrierFilterField;
            }
            set {
                this.carrierFilterField = value;
            }
        }
    }
}
