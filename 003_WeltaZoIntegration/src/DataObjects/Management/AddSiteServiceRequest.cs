namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;

    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addSiteServiceRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddSiteServiceRequest {
        
        private SiteService siteServiceField;

        public SiteService SiteService {
            get {
                return this.siteServiceField;
            }
            set {
                this.siteServiceField = value;
            }
        }
    }
}
