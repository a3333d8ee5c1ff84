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
    public class VersionId
    {
        public string ServiceId;

        public int Major;

        public int Intermediate;

        public int Minor;

        public VersionId()
        {
            ServiceId = "cdus";
            Major = 11;
            Intermediate = 0;
            Minor = 0;
        }
    }
}
