using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class VersionId
    {
        private string serviceIdField;

        private int majorField;

        private int intermediateField;

        private int minorField;

        public VersionId()
        {
            this.serviceIdField = "ship";
            this.majorField = ((int)(28));
            this.intermediateField = ((int)(0));
            this.minorField = ((int)(0));
        }

        [XmlElementAttribute(Order = 0)]
        public string ServiceId
        {
            get { return serviceIdField; }
            set { serviceIdField = value; }
        }

        [XmlElementAttribute(Order = 1)]
        public int Major
        {
            get { return majorField; }
            set { majorField = value; }
        }

        [XmlElementAttribute(Order = 2)]
        public int Intermediate
        {
            get { return intermediateField; }
            set { intermediateField = value; }
        }

        [XmlElementAttribute(Order = 3)]
        public int Minor
        {
            get { return minorField; }
            set { minorField = value; }
        }
    }
}
