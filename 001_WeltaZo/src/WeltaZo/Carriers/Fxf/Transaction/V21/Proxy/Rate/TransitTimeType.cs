#pragma warning disable
namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate {
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/rate/v31")]
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum TransitTimeType {
        
        EIGHTEEN_DAYS,
        
        EIGHT_DAYS,
        
        ELEVEN_DAYS,
        
        FIFTEEN_DAYS,
        
        FIVE_DAYS,
        
        FOURTEEN_DAYS,
        
        FOUR_DAYS,
        
        NINETEEN_DAYS,
        
        NINE_DAYS,
        
        ONE_DAY,
        
        SEVENTEEN_DAYS,
        
        SEVEN_DAYS,
        
        SIXTEEN_DAYS,
        
        SIX_DAYS,
        
        TEN_DAYS,
        
        THIRTEEN_DAYS,
        
        THREE_DAYS,
        
        TWELVE_DAYS,
        
        TWENTY_DAYS,
        
        TWO_DAYS,
        
        UNKNOWN,
    }
}
