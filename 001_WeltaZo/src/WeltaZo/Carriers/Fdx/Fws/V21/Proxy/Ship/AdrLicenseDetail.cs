namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class AdrLicenseDetail
    {
        
        private LicenseOrPermitDetail licenseOrPermitDetailField;
        
        [XmlElement(Order = 0)]
        public LicenseOrPermitDetail LicenseOrPermitDetail
        {
            get
            {
                return this.licenseOrPermitDetailField;
            }
            set
            {
                this.licenseOrPermitDetailField = value;
            }
        }
    }
}
