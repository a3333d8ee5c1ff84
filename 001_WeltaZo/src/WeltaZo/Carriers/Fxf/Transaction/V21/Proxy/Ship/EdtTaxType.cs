#pragma warning disable
namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship {
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://fedex.com/ws/ship/v28")]
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum EdtTaxType {
        
        ADDITIONAL_TAXES,
        
        CONSULAR_INVOICE_FEE,
        
        CUSTOMS_SURCHARGES,
        
        DUTY,
        
        EXCISE_TAX,
        
        FOREIGN_EXCHANGE_TAX,
        
        GENERAL_SALES_TAX,
        
        IMPORT_LICENSE_FEE,
        
        INTERNAL_ADDITIONAL_TAXES,
        
        INTERNAL_SENSITIVE_PRODUCTS_TAX,
        
        OTHER,
        
        SENSITIVE_PRODUCTS_TAX,
        
        STAMP_TAX,
        
        STATISTICAL_TAX,
        
        TRANSPORT_FACILITIES_TAX,
    }
}
