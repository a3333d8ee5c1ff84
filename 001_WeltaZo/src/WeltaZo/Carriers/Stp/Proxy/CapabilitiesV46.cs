using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [XmlType(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    public class CapabilitiesV46 : CapabilitiesV45
    {
        bool canPrintDALSALORPayOnUseReturnsField;
        bool canPrintDALSALORReturnsField;
        bool canPrintDALSALORStandalonePayOnUseReturnsField;

        [XmlElement(Order = 0)]
        public bool CanPrintDALSALORPayOnUseReturns
        {
            get { return canPrintDALSALORPayOnUseReturnsField; }
            set { canPrintDALSALORPayOnUseReturnsField = value; }
        }

        [XmlElement(Order = 1)]
        public bool CanPrintDALSALORReturns
        {
            get { return canPrintDALSALORReturnsField; }
            set { canPrintDALSALORReturnsField = value; }
        }

        [XmlElement(Order = 2)]
        public bool CanPrintDALSALORStandalonePayOnUseReturns
        {
            get { return canPrintDALSALORStandalonePayOnUseReturnsField; }
            set { canPrintDALSALORStandalonePayOnUseReturnsField = value; }
        }
    }
}
