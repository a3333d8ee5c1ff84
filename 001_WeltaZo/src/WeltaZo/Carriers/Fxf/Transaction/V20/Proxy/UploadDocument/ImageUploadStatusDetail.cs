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
    public class ImageUploadStatusDetail
    {
        public ImageId Id;

        [XmlIgnore]
        public bool IdSpecified;

        public UploadImageStatusType Status;

        [XmlIgnore]
        public bool StatusSpecified;

        public UploadImageStatusInfoType StatusInfo;

        [XmlIgnore]
        public bool StatusInfoSpecified;

        public string Message;
    }
}
