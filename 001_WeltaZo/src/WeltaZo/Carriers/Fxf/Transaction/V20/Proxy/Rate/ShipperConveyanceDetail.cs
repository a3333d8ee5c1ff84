namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://fedex.com/ws/rate/v28")]
    public class ShipperConveyanceDetail
    {
        public string Id;
    }
}
