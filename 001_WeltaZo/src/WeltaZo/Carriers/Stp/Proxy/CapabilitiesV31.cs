using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [XmlInclude(typeof(CapabilitiesV32))]
    [XmlInclude(typeof(CapabilitiesV37))]
    [XmlInclude(typeof(CapabilitiesV36))]
    [XmlInclude(typeof(CapabilitiesV35))]
    [XmlInclude(typeof(CapabilitiesV34))]
    [XmlInclude(typeof(CapabilitiesV33))]
    [XmlInclude(typeof(CapabilitiesV39))]
    [XmlInclude(typeof(CapabilitiesV38))]
    [Serializable]
    [XmlInclude(typeof(CapabilitiesV42))]
    [XmlInclude(typeof(CapabilitiesV41))]
    [XmlInclude(typeof(CapabilitiesV46))]
    [XmlInclude(typeof(CapabilitiesV45))]
    [XmlInclude(typeof(CapabilitiesV44))]
    [XmlInclude(typeof(CapabilitiesV43))]
    [XmlInclude(typeof(CapabilitiesV40))]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CapabilitiesV31 : CapabilitiesV30
    {
        bool? canRateShopField;
        bool? displayDALSALORByDefaultField;
        bool? canPrintDALSALORDirectField;
        bool? canPrintDALSALORIntlField;
        bool canRateShopFieldSpecified;
        bool displayDALSALORByDefaultFieldSpecified;
        bool canPrintDALSALORDirectFieldSpecified;
        bool canPrintDALSALORIntlFieldSpecified;

        [XmlElement(Order = 0, IsNullable = true)]
        public bool? CanRateShop
        {
            get { return canRateShopField; }
            set { canRateShopField = value; }
        }

        [XmlIgnore]
        public bool CanRateShopSpecified
        {
            get { return canRateShopFieldSpecified; }
            set { canRateShopFieldSpecified = value; }
        }

        [XmlElement(Order = 1, IsNullable = true)]
        public bool? DisplayDALSALORByDefault
        {
            get { return displayDALSALORByDefaultField; }
            set { displayDALSALORByDefaultField = value; }
        }

        [XmlIgnore]
        public bool DisplayDALSALORByDefaultSpecified
        {
            get { return displayDALSALORByDefaultFieldSpecified; }
            set { displayDALSALORByDefaultFieldSpecified = value; }
        }

        [XmlElement(Order = 2, IsNullable = true)]
        public bool? CanPrintDALSALORDirect
        {
            get { return canPrintDALSALORDirectField; }
            set { canPrintDALSALORDirectField = value; }
        }

        [XmlIgnore]
        public bool CanPrintDALSALORDirectSpecified
        {
            get { return canPrintDALSALORDirectFieldSpecified; }
            set { canPrintDALSALORDirectFieldSpecified = value; }
        }

        [XmlElement(Order = 3, IsNullable = true)]
        public bool? CanPrintDALSALORIntl
        {
            get { return canPrintDALSALORIntlField; }
            set { canPrintDALSALORIntlField = value; }
        }

        [XmlIgnore]
        public bool CanPrintDALSALORIntlSpecified
        {
            get { return canPrintDALSALORIntlFieldSpecified; }
            set { canPrintDALSALORIntlFieldSpecified = value; }
        }
    }
}
