#pragma warning disable
namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum CustomsOptionType {
        
        COURTESY_RETURN_LABEL,
        
        EXHIBITION_TRADE_SHOW,
        
        FAULTY_ITEM,
        
        FOLLOWING_REPAIR,
        
        FOR_REPAIR,
        
        ITEM_FOR_LOAN,
        
        OTHER,
        
        REJECTED,
        
        REPLACEMENT,
        
        TRIAL,
    }
}
