using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [XmlInclude(typeof(CapabilitiesV41))]
    [XmlInclude(typeof(CapabilitiesV40))]
    [XmlInclude(typeof(CapabilitiesV39))]
    [XmlInclude(typeof(CapabilitiesV45))]
    [XmlInclude(typeof(CapabilitiesV46))]
    [XmlInclude(typeof(CapabilitiesV38))]
    [XmlInclude(typeof(CapabilitiesV37))]
    [XmlInclude(typeof(CapabilitiesV42))]
    [XmlInclude(typeof(CapabilitiesV43))]
    [XmlInclude(typeof(CapabilitiesV44))]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CapabilitiesV36 : CapabilitiesV35
    {
        bool canPrintInstaLabelField;

        [XmlElement(Order = 0)]
        public bool CanPrintInstaLabel
        {
            get { return canPrintInstaLabelField; }
            set { canPrintInstaLabelField = value; }
        }
    }
}
