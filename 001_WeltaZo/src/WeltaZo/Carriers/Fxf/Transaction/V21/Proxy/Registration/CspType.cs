#pragma warning disable
namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Registration {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/registration/v7")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3221.0")]
    public enum CspType {
        
        CERTIFIED_SOLUTION_PROVIDER,
        
        HTML_WEB_SERVICES_TOOL,
        
        TRADITIONAL_API,
    }
}
