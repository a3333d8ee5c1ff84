namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    using System.Xml.Serialization;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class PackagingDescription
    {
        private string packagingTypeField;
        
        private string codeField;
        
        private ProductName[] namesField;
        
        private string descriptionField;
        
        private string astraDescriptionField;
        
        [XmlElement(Order = 0)]
        public string PackagingType
        {
            get
            {
                return this.packagingTypeField;
            }
            set
            {
                this.packagingTypeField = value;
            }
        }
        
        [XmlElement(Order = 1)]
        public string Code
        {
            get
            {
                return this.codeField;
            }
            set
            {
                this.codeField = value;
            }
        }
        
        [XmlElement("Names", Order = 2)]
        public ProductName[] Names
        {
            get
            {
                return this.namesField;
            }
            set
            {
                this.namesField = value;
            }
        }
        
        [XmlElement(Order = 3)]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }
        
        [XmlElement(Order = 4)]
        public string AstraDescription
        {
            get
            {
                return this.astraDescriptionField;
            }
            set
            {
                this.astraDescriptionField = value;
            }
        }
    }
}
