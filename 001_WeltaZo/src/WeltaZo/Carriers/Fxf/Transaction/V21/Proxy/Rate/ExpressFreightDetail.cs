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
    public class ExpressFreightDetail
    {
        private bool packingListEnclosedField;

        private bool packingListEnclosedFieldSpecified;

        private string shippersLoadAndCountField;

        private string bookingConfirmationNumberField;

        private bool referenceLabelRequestedField;

        private bool referenceLabelRequestedFieldSpecified;

        private ExpressFreightDetailContact beforeDeliveryContactField;

        private ExpressFreightDetailContact undeliverableContactField;

        [XmlElement(Order = 0)]
        public bool PackingListEnclosed
        {
            get
            {
                return this.packingListEnclosedField;
            }
            set
            {
                this.packingListEnclosedField = value;
            }
        }

        [XmlIgnore]
        public bool PackingListEnclosedSpecified
        {
            get
            {
                return this.packingListEnclosedFieldSpecified;
            }
            set
            {
                this.packingListEnclosedFieldSpecified = value;
            }
        }

        [XmlElement(DataType = "positiveInteger", Order = 1)]
        public string ShippersLoadAndCount
        {
            get
            {
                return this.shippersLoadAndCountField;
            }
            set
            {
                this.shippersLoadAndCountField = value;
            }
        }

        [XmlElement(Order = 2)]
        public string BookingConfirmationNumber
        {
            get
            {
                return this.bookingConfirmationNumberField;
            }
            set
            {
                this.bookingConfirmationNumberField = value;
            }
        }

        [XmlElement(Order = 3)]
        public bool ReferenceLabelRequested
        {
            get
            {
                return this.referenceLabelRequestedField;
            }
            set
            {
                this.referenceLabelRequestedField = value;
            }
        }

        [XmlIgnore]
        public bool ReferenceLabelRequestedSpecified
        {
            get
            {
                return this.referenceLabelRequestedFieldSpecified;
            }
            set
            {
                this.referenceLabelRequestedFieldSpecified = value;
            }
        }

        [XmlElement(Order = 4)]
        public ExpressFreightDetailContact BeforeDeliveryContact
        {
            get
            {
                return this.beforeDeliveryContactField;
            }
            set
            {
                this.beforeDeliveryContactField = value;
            }
        }

        [XmlElement(Order = 5)]
        public ExpressFreightDetailContact UndeliverableContact
        {
            get
            {
                return this.undeliverableContactField;
            }
            set
            {
                this.undeliverableContactField = value;
            }
        }
    }
}
