using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    [Serializable]
    public class ShippingDocumentPrintDetail
    {
        private string printerIdField;
        [XmlElement(Order = 0)]
        public string PrinterId
        {
            get => printerIdField;
            set => printerIdField = value;
        }
    }
}
