using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [XmlInclude(typeof(CapabilitiesV45))]
    [XmlInclude(typeof(CapabilitiesV39))]
    [XmlInclude(typeof(CapabilitiesV44))]
    [XmlInclude(typeof(CapabilitiesV43))]
    [XmlInclude(typeof(CapabilitiesV42))]
    [XmlInclude(typeof(CapabilitiesV41))]
    [XmlInclude(typeof(CapabilitiesV46))]
    [XmlInclude(typeof(CapabilitiesV40))]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CapabilitiesV38 : CapabilitiesV37
    {
        bool canUseBrandedTrackingField;

        [XmlElement(Order = 0)]
        public bool CanUseBrandedTracking
        {
            get { return canUseBrandedTrackingField; }
            set { canUseBrandedTrackingField = value; }
        }
    }
}
