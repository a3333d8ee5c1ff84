using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    public class HomeDeliveryPremiumDetail
    {
        private HomeDeliveryPremiumType homeDeliveryPremiumTypeField;

        private bool homeDeliveryPremiumTypeFieldSpecified;

        private System.DateTime dateField;

        private bool dateFieldSpecified;

        private string phoneNumberField;

        [XmlElement(Order = 0)]
        public HomeDeliveryPremiumType HomeDeliveryPremiumType
        {
            get
            {
                return this.homeDeliveryPremiumTypeField;
            }
            set
            {
                this.homeDeliveryPremiumTypeField = value;
            }
        }

        [XmlIgnore]
        public bool HomeDeliveryPremiumTypeSpecified
        {
            get
            {
                return this.homeDeliveryPremiumTypeFieldSpecified;
            }
            set
            {
                this.homeDeliveryPremiumTypeFieldSpecified = value;
            }
        }

        [XmlElement(DataType = "date", Order = 1)]
        public System.DateTime Date
        {
            get
            {
                return this.dateField;
            }
            set
            {
                this.dateField = value;
            }
        }

        [XmlIgnore]
        public bool DateSpecified
        {
            get
            {
                return this.dateFieldSpecified;
            }
            set
            {
                this.dateFieldSpecified = value;
            }
        }

        [XmlElement(Order = 2)]
        public string PhoneNumber
        {
            get
            {
                return this.phoneNumberField;
            }
            set
            {
                this.phoneNumberField = value;
            }
        }
    }
}
