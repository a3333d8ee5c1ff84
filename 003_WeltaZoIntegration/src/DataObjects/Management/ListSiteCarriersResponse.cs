namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listSiteCarriersResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListSiteCarriersResponse {
        
        private SiteCarriers[] siteCarriersField;

        private ManagementResponse managementResponseField;

        [System.Xml.Serialization.XmlElementAttribute("SiteCarriers")]
        public SiteCarriers[] SiteCarriers {
            get {
                return this.siteCarriersField;
            }
            set {
                this.siteCarriersField = value;
            }
        }

        public ManagementResponse ManagementResponse {
            get {
                return this.managementResponseField;
            }
            set {
                this.managementResponseField = value;
            }
        }
    }
}
