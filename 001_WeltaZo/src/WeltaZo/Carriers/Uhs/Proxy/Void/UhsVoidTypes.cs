// Generated web-service proxy types of the UHS (DALSALOR) void service, written with only the members
// that the carrier code uses.
namespace WeltaZo.Carriers.Uhs.Proxy.Void
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Error/v1.1")]
    public partial class ErrorDetail
    {
        public string Severity { get; set; }
        public WeltaZo.Carriers.Uhs.Proxy.CodeType PrimaryErrorCode { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Void/v1.1")]
    public partial class RequestType
    {
        public string[] RequestOption { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Void/v1.1")]
    public partial class ResponseType
    {
        public WeltaZo.Carriers.Uhs.Proxy.CodeType ResponseStatus { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Void/v1.1")]
    public partial class SummaryResultType
    {
        public WeltaZo.Carriers.Uhs.Proxy.CodeType Status { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Void/v1.1")]
    public partial class VoidShipmentRequest
    {
        public RequestType Request { get; set; }
        public VoidShipmentType VoidShipment { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Void/v1.1")]
    public partial class VoidShipmentResponse
    {
        public ResponseType Response { get; set; }
        public SummaryResultType SummaryResult { get; set; }
    }

    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Void/v1.1")]
    public partial class VoidShipmentType
    {
        public string ShipmentIdentificationNumber { get; set; }
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class VoidShipmentRequest1
    {
        [System.ServiceModel.MessageHeaderAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/DALSALORSecurity/v1.0")]
        public DALSALORSecurity DALSALORSecurity;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Void/v1.1", Order = 0)]
        public VoidShipmentRequest VoidShipmentRequest;
    }

    [System.ServiceModel.MessageContractAttribute(IsWrapped = false)]
    public partial class VoidShipmentResponse1
    {
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Void/v1.1", Order = 0)]
        public VoidShipmentResponse VoidShipmentResponse;
    }
}
