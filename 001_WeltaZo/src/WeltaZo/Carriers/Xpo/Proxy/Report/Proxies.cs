/*
 * Data contracts for the bill-document response parsed by RestClient.GetBillOfLadingDocument. A
 * non-null error makes RestClient throw ServiceErrorException with its message. Otherwise,
 * ShippingTransaction base64-decodes bolpdf.contentType into the document bytes.
 */
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Xpo.Proxy.Report
{
    [DataContract]
    public class ReportResponse
    {
        [DataMember]
        public string code;

        [DataMember]
        public long transactionTimestamp;

        [DataMember]
        public ReportData data;

        [DataMember]
        public ReportError error;
    }

    public class ReportError
    {
        [DataMember]
        public string errorCode;

        [DataMember]
        public string message;
    }

    [DataContract]
    public class ReportData
    {
        [DataMember]
        public BolPdf bolpdf;
    }

    [DataContract]
    public class BolPdf
    {
        [DataMember]
        public string fileName;

        [DataMember]
        public string contentType;
    }
}
