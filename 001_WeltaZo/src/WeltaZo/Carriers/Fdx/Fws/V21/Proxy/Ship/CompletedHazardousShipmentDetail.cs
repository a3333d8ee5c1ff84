namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class CompletedHazardousShipmentDetail
    {
        
        private CompletedHazardousSummaryDetail hazardousSummaryDetailField;
        
        private ShipmentDryIceDetail dryIceDetailField;
        
        private AdrLicenseDetail adrLicenseField;
        
        [XmlElement(Order = 0)]
        public CompletedHazardousSummaryDetail HazardousSummaryDetail
        {
            get
            {
                return this.hazardousSummaryDetailField;
            }
            set
            {
                this.hazardousSummaryDetailField = value;
            }
        }
        
        [XmlElement(Order = 1)]
        public ShipmentDryIceDetail DryIceDetail
        {
            get
            {
                return this.dryIceDetailField;
            }
            set
            {
                this.dryIceDetailField = value;
            }
        }
        
        [XmlElement(Order = 2)]
        public AdrLicenseDetail AdrLicense
        {
            get
            {
                return this.adrLicenseField;
            }
            set
            {
                this.adrLicenseField = value;
            }
        }
    }
}
