namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listSiteServicesRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListSiteServicesRequest {
        
        private string siteNameField;

        private SiteServiceFilterParameter[] siteServiceFilterField;

        public string SiteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
            }
        }

        [System.Xml.Serialization.XmlArrayAttribute(IsNullable=true)]
        [System.Xml.Serialization.XmlArrayItemAttribute("SiteServiceFilterParameters", IsNullable=false)]
        public SiteServiceFilterParameter[] SiteServiceFilter {
            get {
                return this.siteServiceFilterField;
            }
            set {
                this.siteServiceFilterField = value;
            }
        }
    }
}
