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
    public class CustomDeliveryWindowDetail
    {
        private CustomDeliveryWindowType typeField;

        private bool typeFieldSpecified;

        private System.DateTime requestTimeField;

        private bool requestTimeFieldSpecified;

        private DateRange requestRangeField;

        private System.DateTime requestDateField;

        private bool requestDateFieldSpecified;

        [XmlElement(Order = 0)]
        public CustomDeliveryWindowType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlIgnore]
        public bool TypeSpecified
        {
            get
            {
                return this.typeFieldSpecified;
            }
            set
            {
                this.typeFieldSpecified = value;
            }
        }

        [XmlElement(DataType = "time", Order = 1)]
        public System.DateTime RequestTime
        {
            get
            {
                return this.requestTimeField;
            }
            set
            {
                this.requestTimeField = value;
            }
        }

        [XmlIgnore]
        public bool RequestTimeSpecified
        {
            get
            {
                return this.requestTimeFieldSpecified;
            }
            set
            {
                this.requestTimeFieldSpecified = value;
            }
        }

        [XmlElement(Order = 2)]
        public DateRange RequestRange
        {
            get
            {
                return this.requestRangeField;
            }
            set
            {
                this.requestRangeField = value;
            }
        }

        [XmlElement(DataType = "date", Order = 3)]
        public System.DateTime RequestDate
        {
            get
            {
                return this.requestDateField;
            }
            set
            {
                this.requestDateField = value;
            }
        }

        [XmlIgnore]
        public bool RequestDateSpecified
        {
            get
            {
                return this.requestDateFieldSpecified;
            }
            set
            {
                this.requestDateFieldSpecified = value;
            }
        }
    }
}
