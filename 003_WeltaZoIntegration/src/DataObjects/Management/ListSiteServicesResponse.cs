namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listSiteServiceServicesResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListSiteServicesResponse {
        
        private SiteService[] siteServicesField;

        private ManagementResponse managementResponseField;

        [System.Xml.Serialization.XmlElementAttribute("SiteServices")]
        public SiteService[] SiteServices {
            get {
                return this.siteServicesField;
            }
            set {
                this.siteServicesField = value;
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
