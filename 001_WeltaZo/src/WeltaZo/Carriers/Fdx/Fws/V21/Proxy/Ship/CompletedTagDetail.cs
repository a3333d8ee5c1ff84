namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    public partial class CompletedTagDetail
    {
        private string confirmationNumberField;
        
        private string accessTimeField;
        
        private System.DateTime cutoffTimeField;

        private bool cutoffTimeFieldSpecified;
        
        private string locationField;
        
        private System.DateTime deliveryCommitmentField;

        private bool deliveryCommitmentFieldSpecified;
        
        private System.DateTime dispatchDateField;

        private bool dispatchDateFieldSpecified;
        
        [XmlElement(Order = 0)]
        public string ConfirmationNumber
        {
            get
            {
                return this.confirmationNumberField;
            }
            set
            {
                this.confirmationNumberField = value;
            }
        }
        
        [XmlElement(DataType="duration", Order = 1)]
        public string AccessTime
        {
            get
            {
                return this.accessTimeField;
            }
            set
            {
                this.accessTimeField = value;
            }
        }
        
        [XmlElement(DataType="time", Order = 2)]
        public System.DateTime CutoffTime
        {
            get
            {
                return this.cutoffTimeField;
            }
            set
            {
                this.cutoffTimeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool CutoffTimeSpecified
        {
            get
            {
                return this.cutoffTimeFieldSpecified;
            }
            set
            {
                this.cutoffTimeFieldSpecified = value;
            }
        }
        
        [XmlElement(Order = 3)]
        public string Location
        {
            get
            {
                return this.locationField;
            }
            set
            {
                this.locationField = value;
            }
        }
        
        [XmlElement(Order = 4)]
        public System.DateTime DeliveryCommitment
        {
            get
            {
                return this.deliveryCommitmentField;
            }
            set
            {
                this.deliveryCommitmentField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool DeliveryCommitmentSpecified
        {
            get
            {
                return this.deliveryCommitmentFieldSpecified;
            }
            set
            {
                this.deliveryCommitmentFieldSpecified = value;
            }
        }
        
        [XmlElement(DataType="date", Order = 5)]
        public System.DateTime DispatchDate
        {
            get
            {
                return this.dispatchDateField;
            }
            set
            {
                this.dispatchDateField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool DispatchDateSpecified
        {
            get
            {
                return this.dispatchDateFieldSpecified;
            }
            set
            {
                this.dispatchDateFieldSpecified = value;
            }
        }
    }
}
