using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [XmlInclude(typeof(CapabilitiesV42))]
    [XmlInclude(typeof(CapabilitiesV46))]
    [XmlInclude(typeof(CapabilitiesV45))]
    [XmlInclude(typeof(CapabilitiesV44))]
    [XmlInclude(typeof(CapabilitiesV43))]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CapabilitiesV41 : CapabilitiesV40
    {
        bool canPrintUSPSReturnServiceField;

        [XmlElement(Order = 0)]
        public bool CanPrintUSPSReturnService
        {
            get { return canPrintUSPSReturnServiceField; }
            set { canPrintUSPSReturnServiceField = value; }
        }
    }
}
