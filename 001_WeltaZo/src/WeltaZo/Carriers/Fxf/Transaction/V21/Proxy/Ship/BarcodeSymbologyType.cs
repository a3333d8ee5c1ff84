#pragma warning disable
namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum BarcodeSymbologyType {
        
        CODABAR,
        
        CODE128,
        
        CODE128B,
        
        CODE128C,
        
        CODE128_WIDEBAR,
        
        CODE39,
        
        CODE93,
        
        I2OF5,
        
        PDF417,
        
        POSTNET,
        
        QR_CODE,
        
        UCC128,
    }
}
