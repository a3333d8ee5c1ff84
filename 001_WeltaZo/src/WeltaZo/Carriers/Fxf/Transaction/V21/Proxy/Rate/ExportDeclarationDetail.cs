using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [Serializable]
    [DebuggerStepThrough]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    public class ExportDeclarationDetail
    {
        private ShippingDocumentFormat documentFormatField;
        private CustomerImageUsage[] customerImageUsagesField;
        [XmlElement(Order = 0)]
        public ShippingDocumentFormat DocumentFormat
        {
            get => documentFormatField;
            set => documentFormatField = value;
        }
        [XmlElement("CustomerImageUsages", Order = 1)]
        public CustomerImageUsage[] CustomerImageUsages
        {
            get => customerImageUsagesField;
            set => customerImageUsagesField = value;
        }
    }
}
