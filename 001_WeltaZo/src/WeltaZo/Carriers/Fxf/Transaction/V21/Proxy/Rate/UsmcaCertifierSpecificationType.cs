#pragma warning disable
namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate {
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/rate/v31")]
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum UsmcaCertifierSpecificationType {
        
        EXPORTER,
        
        IMPORTER,
        
        PRODUCER,
    }
}
