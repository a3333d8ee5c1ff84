#pragma warning disable
namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate {
    [System.Xml.Serialization.XmlType(Namespace="http://fedex.com/ws/rate/v31")]
    [System.Serializable()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    public enum SurchargeType {
        
        ACCOUNT_NUMBER_PROCESSING_FEE,
        
        ADDITIONAL_HANDLING,
        
        ADDRESS_CORRECTION,
        
        ANCILLARY_FEE,
        
        APPOINTMENT_DELIVERY,
        
        BROKER_SELECT_OPTION,
        
        CANADIAN_DESTINATION,
        
        COD,
        
        CUT_FLOWERS,
        
        DANGEROUS_GOODS,
        
        DELIVERY_AREA,
        
        DELIVERY_CONFIRMATION,
        
        DOCUMENTATION_FEE,
        
        DRY_ICE,
        
        EMAIL_LABEL,
        
        EUROPE_FIRST,
        
        EXCESS_VALUE,
        
        EXHIBITION,
        
        EXPORT,
        
        EXTRA_SURFACE_HANDLING_CHARGE,
        
        EXTREME_LENGTH,
        
        FEDEX_INTRACOUNTRY_FEES,
        
        FEDEX_TAG,
        
        FICE,
        
        FLATBED,
        
        FREIGHT_GUARANTEE,
        
        FREIGHT_ON_VALUE,
        
        FREIGHT_TO_COLLECT,
        
        FUEL,
        
        HIGH_COST_SERVICE_AREA_DESTINATION,
        
        HIGH_COST_SERVICE_AREA_ORIGIN,
        
        HOLD_AT_LOCATION,
        
        HOME_DELIVERY_APPOINTMENT,
        
        HOME_DELIVERY_DATE_CERTAIN,
        
        HOME_DELIVERY_EVENING,
        
        INSIDE_DELIVERY,
        
        INSIDE_PICKUP,
        
        INSURED_VALUE,
        
        INTERHAWAII,
        
        LIFTGATE_DELIVERY,
        
        LIFTGATE_PICKUP,
        
        LIMITED_ACCESS_DELIVERY,
        
        LIMITED_ACCESS_PICKUP,
        
        METRO_DELIVERY,
        
        METRO_PICKUP,
        
        NON_MACHINABLE,
        
        OFFSHORE,
        
        ON_CALL_PICKUP,
        
        ON_DEMAND_CARE,
        
        OTHER,
        
        OUT_OF_DELIVERY_AREA,
        
        OUT_OF_PICKUP_AREA,
        
        OVERSIZE,
        
        OVER_DIMENSION,
        
        OVER_LENGTH,
        
        PEAK,
        
        PEAK_ADDITIONAL_HANDLING,
        
        PEAK_OVERSIZE,
        
        PEAK_RESIDENTIAL_DELIVERY,
        
        PIECE_COUNT_VERIFICATION,
        
        PRE_DELIVERY_NOTIFICATION,
        
        PRIORITY_ALERT,
        
        PROTECTION_FROM_FREEZING,
        
        REGIONAL_MALL_DELIVERY,
        
        REGIONAL_MALL_PICKUP,
        
        REROUTE,
        
        RESCHEDULE,
        
        RESIDENTIAL_DELIVERY,
        
        RESIDENTIAL_PICKUP,
        
        RETURN_LABEL,
        
        SATURDAY_DELIVERY,
        
        SATURDAY_PICKUP,
        
        SIGNATURE_OPTION,
        
        TARP,
        
        THIRD_PARTY_CONSIGNEE,
        
        TRANSMART_SERVICE_FEE,
    }
}
