namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/uploaddocument/v19")]
    public class TrackingId
    {

        private TrackingIdType trackingIdTypeField;

        private bool trackingIdTypeFieldSpecified;

        private string formIdField;

        private string uspsApplicationIdField;

        private string trackingNumberField;

        [XmlElementAttribute(Order = 0)]
        public TrackingIdType TrackingIdType
        {
            get
            {
                return this.trackingIdTypeField;
            }
            set
            {
                this.trackingIdTypeField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool TrackingIdTypeSpecified
        {
            get
            {
                return this.trackingIdTypeFieldSpecified;
            }
            set
            {
                this.trackingIdTypeFieldSpecified = value;
            }
        }

        [XmlElementAttribute(Order = 1)]
        public string FormId
        {
            get
            {
                return this.formIdField;
            }
            set
            {
                this.formIdField = value;
            }
        }

        [XmlElementAttribute(Order = 2)]
        public string UspsApplicationId
        {
            get
            {
                return this.uspsApplicationIdField;
            }
            set
            {
                this.uspsApplicationIdField = value;
            }
        }

        [XmlElementAttribute(Order = 3)]
        public string TrackingNumber
        {
            get
            {
                return this.trackingNumberField;
            }
            set
            {
                this.trackingNumberField = value;
            }
        }
    }
}
