namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum CustomsDeclarationStatementType {
        
        USMCA_LOW_VALUE,
    }
}
