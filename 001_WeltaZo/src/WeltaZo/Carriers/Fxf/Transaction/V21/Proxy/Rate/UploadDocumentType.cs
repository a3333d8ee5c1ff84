#pragma warning disable
namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate {
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/rate/v31")]
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UploadDocumentType {
        
        CERTIFICATE_OF_ORIGIN,
        
        COMMERCIAL_INVOICE,
        
        ETD_LABEL,
        
        NET_RATE_SHEET,
        
        OTHER,
        
        PRO_FORMA_INVOICE,
        
        USMCA_CERTIFICATION_OF_ORIGIN,
        
        USMCA_COMMERCIAL_INVOICE_CERTIFICATION_OF_ORIGIN,
    }
}
