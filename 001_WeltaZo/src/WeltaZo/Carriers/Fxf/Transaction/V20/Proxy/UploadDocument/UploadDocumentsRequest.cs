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
    public class UploadDocumentsRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;

        public ClientDetail ClientDetail;

        public TransactionDetail TransactionDetail;

        public VersionId Version;

        public UploadDocumentsProcessingOptionsRequested ProcessingOptions;

        public string OriginCountryCode;

        public string DestinationCountryCode;

        public DocumentUsageType Usage;

        [XmlIgnore]
        public bool UsageSpecified;

        [XmlElement("Documents")]
        public UploadDocumentDetail[] Documents;
    }
}
