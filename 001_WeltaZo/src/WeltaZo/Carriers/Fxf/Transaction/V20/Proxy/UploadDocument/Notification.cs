using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.UploadDocument
{
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/uploaddocument/v11")]
    public class Notification
    {
        public NotificationSeverityType Severity;

        [XmlIgnore]
        public bool SeveritySpecified;

        public string Source;

        public string Code;

        public string Message;

        public string LocalizedMessage;

        [XmlElement("MessageParameters")]
        public NotificationParameter[] MessageParameters;
    }
}
