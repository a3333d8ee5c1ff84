namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class CompletedSmartPostDetail
    {
        
        private CarrierCodeType pickUpCarrierField;

        private bool pickUpCarrierFieldSpecified;
        
        private bool machinableField;

        private bool machinableFieldSpecified;
        
        [XmlElement(Order = 0)]
        public CarrierCodeType PickUpCarrier
        {
            get
            {
                return this.pickUpCarrierField;
            }
            set
            {
                this.pickUpCarrierField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool PickUpCarrierSpecified
        {
            get
            {
                return this.pickUpCarrierFieldSpecified;
            }
            set
            {
                this.pickUpCarrierFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 1)]
        public bool Machinable
        {
            get
            {
                return this.machinableField;
            }
            set
            {
                this.machinableField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool MachinableSpecified
        {
            get
            {
                return this.machinableFieldSpecified;
            }
            set
            {
                this.machinableFieldSpecified = value;
            }
        }
    }
}
