using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [XmlInclude(typeof(CapabilitiesV35))]
    [XmlInclude(typeof(CapabilitiesV36))]
    [XmlInclude(typeof(CapabilitiesV37))]
    [XmlInclude(typeof(CapabilitiesV38))]
    [XmlInclude(typeof(CapabilitiesV39))]
    [XmlInclude(typeof(CapabilitiesV33))]
    [XmlInclude(typeof(CapabilitiesV34))]
    [XmlInclude(typeof(CapabilitiesV41))]
    [XmlInclude(typeof(CapabilitiesV40))]
    [Serializable]
    [XmlInclude(typeof(CapabilitiesV42))]
    [XmlInclude(typeof(CapabilitiesV43))]
    [XmlInclude(typeof(CapabilitiesV44))]
    [XmlInclude(typeof(CapabilitiesV45))]
    [XmlInclude(typeof(CapabilitiesV46))]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CapabilitiesV32 : CapabilitiesV31
    {
        bool? displayFXByDefaultField;
        bool? canPrintFXDirectField;
        bool? canPrintFXIntlField;
        bool? displayDXByDefaultField;
        bool displayFXByDefaultFieldSpecified;
        bool canPrintFXDirectFieldSpecified;
        bool canPrintFXIntlFieldSpecified;
        bool displayDXByDefaultFieldSpecified;

        [XmlElement(Order = 0, IsNullable = true)]
        public bool? DisplayFXByDefault
        {
            get { return displayFXByDefaultField; }
            set { displayFXByDefaultField = value; }
        }

        [XmlIgnore]
        public bool DisplayFXByDefaultSpecified
        {
            get { return displayFXByDefaultFieldSpecified; }
            set { displayFXByDefaultFieldSpecified = value; }
        }

        [XmlElement(Order = 1, IsNullable = true)]
        public bool? CanPrintFXDirect
        {
            get { return canPrintFXDirectField; }
            set { canPrintFXDirectField = value; }
        }

        [XmlIgnore]
        public bool CanPrintFXDirectSpecified
        {
            get { return canPrintFXDirectFieldSpecified; }
            set { canPrintFXDirectFieldSpecified = value; }
        }

        [XmlElement(Order = 2, IsNullable = true)]
        public bool? CanPrintFXIntl
        {
            get { return canPrintFXIntlField; }
            set { canPrintFXIntlField = value; }
        }

        [XmlIgnore]
        public bool CanPrintFXIntlSpecified
        {
            get { return canPrintFXIntlFieldSpecified; }
            set { canPrintFXIntlFieldSpecified = value; }
        }

        [XmlElement(Order = 3, IsNullable = true)]
        public bool? DisplayDXByDefault
        {
            get { return displayDXByDefaultField; }
            set { displayDXByDefaultField = value; }
        }

        [XmlIgnore]
        public bool DisplayDXByDefaultSpecified
        {
            get { return displayDXByDefaultFieldSpecified; }
            set { displayDXByDefaultFieldSpecified = value; }
        }
    }
}
