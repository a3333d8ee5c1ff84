using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [Serializable]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class GeneralAgencyAgreementDetail
    {
        private ShippingDocumentFormat formatField;
        [XmlElement(Order = 0)]
        public ShippingDocumentFormat Format
        {
            get => formatField;
            set => formatField = value;
        }
    }
}
