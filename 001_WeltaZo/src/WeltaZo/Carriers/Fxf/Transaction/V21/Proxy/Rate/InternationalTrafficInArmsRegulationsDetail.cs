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
    public class InternationalTrafficInArmsRegulationsDetail
    {
        private string licenseOrExemptionNumberField;

        [XmlElement(Order = 0)]
        public string LicenseOrExemptionNumber
        {
            get
            {
                return this.licenseOrExemptionNumberField;
            }
            set
            {
                this.licenseOrExemptionNumberField = value;
            }
        }
    }
}
