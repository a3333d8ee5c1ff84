using System;
using System.CodeDom.Compiler;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V20.Proxy.Rate
{
    public enum ServiceType
    {
        EUROPE_FIRST_INTERNATIONAL_PRIORITY,
        FEDEX_1_DAY_FREIGHT,
        FEDEX_2_DAY,
        FEDEX_2_DAY_AM,
        FEDEX_2_DAY_FREIGHT,
        FEDEX_3_DAY_FREIGHT,
        FEDEX_DISTANCE_DEFERRED,
        FEDEX_EXPRESS_SAVER,
        FEDEX_FIRST_FREIGHT,
        FEDEX_FREIGHT_ECONOMY,
        FEDEX_FREIGHT_PRIORITY,
        FEDEX_GROUND,
        FEDEX_NEXT_DAY_AFTERNOON,
        FEDEX_NEXT_DAY_EARLY_MORNING,
        FEDEX_NEXT_DAY_END_OF_DAY,
        FEDEX_NEXT_DAY_FREIGHT,
        FEDEX_NEXT_DAY_MID_MORNING,
        FIRST_OVERNIGHT,
        GROUND_HOME_DELIVERY,
        INTERNATIONAL_ECONOMY,
        INTERNATIONAL_ECONOMY_FREIGHT,
        INTERNATIONAL_FIRST,
        INTERNATIONAL_PRIORITY,
        INTERNATIONAL_PRIORITY_EXPRESS,
        INTERNATIONAL_PRIORITY_FREIGHT,
        PRIORITY_OVERNIGHT,
        SAME_DAY,
        SAME_DAY_CITY,
        SMART_POST,
        STANDARD_OVERNIGHT,
        FEDEX_FIRST_OVERNIGHT_EXTRA_HOURS,
        FEDEX_PRIORITY_OVERNIGHT_EXTRA_HOURS,
        FEDEX_STANDARD_OVERNIGHT_EXTRA_HOURS,
        FEDEX_INTERNATIONAL_CONNECT_PLUS,
        FEDEX_INTERNATIONAL_PRIORITY_EXPRESS,
    }

    public enum PackagingType
    {
        FEDEX_10KG_BOX,
        FEDEX_25KG_BOX,
        FEDEX_BOX,
        FEDEX_ENVELOPE,
        FEDEX_EXTRA_LARGE_BOX,
        FEDEX_LARGE_BOX,
        FEDEX_MEDIUM_BOX,
        FEDEX_PAK,
        FEDEX_SMALL_BOX,
        FEDEX_TUBE,
        YOUR_PACKAGING,
    }

    public enum PackageSpecialServiceType
    {
        ALCOHOL,

        APPOINTMENT_DELIVERY,

        BATTERY,

        COD,

        DANGEROUS_GOODS,

        DRY_ICE,

        NON_STANDARD_CONTAINER,

        PRIORITY_ALERT,

        SIGNATURE_OPTION
    }

    public enum ShipmentSpecialServiceType
    {
        BROKER_SELECT_OPTION,
        CALL_BEFORE_DELIVERY,
        COD,
        CUSTOM_DELIVERY_WINDOW,
        CUT_FLOWERS,
        DANGEROUS_GOODS,
        DELIVERY_ON_INVOICE_ACCEPTANCE,
        DO_NOT_BREAK_DOWN_PALLETS,
        DO_NOT_STACK_PALLETS,
        DRY_ICE,
        EAST_COAST_SPECIAL,
        ELECTRONIC_TRADE_DOCUMENTS,
        EVENT_NOTIFICATION,
        EXCLUDE_FROM_CONSOLIDATION,
        EXTREME_LENGTH,
        FEDEX_ONE_RATE,
        FOOD,
        FREIGHT_GUARANTEE,
        FREIGHT_TO_COLLECT,
        FUTURE_DAY_SHIPMENT,
        HOLD_AT_LOCATION,
        HOME_DELIVERY_PREMIUM,
        INSIDE_DELIVERY,
        INSIDE_PICKUP,
        INTERNATIONAL_CONTROLLED_EXPORT_SERVICE,
        INTERNATIONAL_TRAFFIC_IN_ARMS_REGULATIONS,
        LIFTGATE_DELIVERY,

        LIFTGATE_PICKUP,

        LIMITED_ACCESS_DELIVERY,

        LIMITED_ACCESS_PICKUP,

        OVER_LENGTH,

        PENDING_SHIPMENT,

        PHARMACY_DELIVERY,

        POISON,

        PROTECTION_FROM_FREEZING,

        RETURNS_CLEARANCE,

        RETURN_SHIPMENT,

        SATURDAY_DELIVERY,

        SATURDAY_PICKUP,

        THIRD_PARTY_CONSIGNEE,

        TOP_LOAD,
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum ShipmentOnlyFieldsType
    {
        DIMENSIONS,

        INSURED_VALUE,

        WEIGHT
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum ReturnEMailAllowedSpecialServiceType
    {
        SATURDAY_DELIVERY,

        SATURDAY_PICKUP
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum NotificationEventType
    {
        ON_DELIVERY,

        ON_ESTIMATED_DELIVERY,

        ON_EXCEPTION,

        ON_PICKUP_DRIVER_ARRIVED,

        ON_PICKUP_DRIVER_ASSIGNED,

        ON_PICKUP_DRIVER_DEPARTED,

        ON_PICKUP_DRIVER_EN_ROUTE,

        ON_SHIPMENT,

        ON_TENDER,
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum NotificationFormatType
    {
        HTML,
        TEXT
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum NotificationType
    {
        EMAIL
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum NotificationSeverityType
    {
        ERROR,

        FAILURE,

        NOTE,

        SUCCESS,

        WARNING
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum PendingShipmentType
    {
        EMAIL,
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum NaftaImporterSpecificationType
    {
        IMPORTER_OF_RECORD,
        RECIPIENT,
        UNKNOWN,
        VARIOUS,
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum NaftaProducerSpecificationType
    {
        AVAILABLE_UPON_REQUEST,

        MULTIPLE_SPECIFIED,

        SAME,

        SINGLE_SPECIFIED,

        UNKNOWN
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum NaftaProducerDeterminationCode
    {
        NO_1,
        NO_2,
        NO_3,
        YES
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum NaftaPreferenceCriterionCode
    {
        A,
        B,
        C,
        D,
        E,
        F
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum NaftaNetCostMethodCode
    {
        NC,
        NO
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum NetExplosiveClassificationType
    {
        NET_EXPLOSIVE_CONTENT,
        NET_EXPLOSIVE_MASS,
        NET_EXPLOSIVE_QUANTITY,
        NET_EXPLOSIVE_WEIGHT
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum OversizeClassType
    {
        OVERSIZE_1,

        OVERSIZE_2,

        OVERSIZE_3
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum PendingShipmentProcessingOptionType
    {
        ALLOW_MODIFICATIONS
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum PhysicalFormType
    {
        GAS,
        LIQUID,
        SOLID,
        SPECIAL
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum PhysicalPackagingType
    {
        BAG,
        BARREL,
        BASKET,
        BOX,
        BUCKET,
        BUNDLE,
        CARTON,
        CASE,
        CONTAINER,
        CRATE,
        CYLINDER,
        DRUM,
        ENVELOPE,
        HAMPER,
        OTHER,
        PAIL,
        PALLET,
        PIECE,
        REEL,
        ROLL,
        SKID,
        TANK,
        TUBE
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum PricingCodeType
    {
        ACTUAL,

        ALTERNATE,

        BASE,

        HUNDREDWEIGHT,

        HUNDREDWEIGHT_ALTERNATE,

        INTERNATIONAL_DISTRIBUTION,

        INTERNATIONAL_ECONOMY_SERVICE,

        LTL_FREIGHT,

        PACKAGE,

        SHIPMENT,

        SHIPMENT_FIVE_POUND_OPTIONAL,

        SHIPMENT_OPTIONAL,

        SPECIAL
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum PriorityAlertEnhancementType
    {
        PRIORITY_ALERT_PLUS
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum PaymentType
    {
        SENDER,
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum PickupRequestSourceType
    {
        AUTOMATION,
        CUSTOMER_SERVICE
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum PickupRequestType
    {
        FUTURE_DAY,
        SAME_DAY
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum PageQuadrantType
    {
        BOTTOM_LEFT,

        BOTTOM_RIGHT,

        TOP_LEFT,

        TOP_RIGHT
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum PurposeOfShipmentType
    {
        GIFT,
        NOT_SOLD,
        PERSONAL_EFFECTS,
        REPAIR_AND_RETURN,
        SAMPLE,
        SOLD
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RecommendedDocumentType
    {
        ANTIQUE_STATEMENT_EUROPEAN_UNION,

        ANTIQUE_STATEMENT_UNITED_STATES,

        ASSEMBLER_DECLARATION,
        BEARING_WORKSHEET,

        CERTIFICATE_OF_SHIPMENTS_TO_SYRIA,
        COMMERCIAL_INVOICE_FOR_THE_CARIBBEAN_COMMON_MARKET,

        CONIFEROUS_SOLID_WOOD_PACKAGING_MATERIAL_TO_THE_PEOPLES_REPUBLIC_OF_CHINA,

        DECLARATION_FOR_FREE_ENTRY_OF_RETURNED_AMERICAN_PRODUCTS,

        DECLARATION_OF_BIOLOGICAL_STANDARDS,

        DECLARATION_OF_IMPORTED_ELECTRONIC_PRODUCTS_SUBJECT_TO_RADIATION_CONTROL_STANDARD,
        ELECTRONIC_INTEGRATED_CIRCUIT_WORKSHEET,
        FILM_AND_VIDEO_CERTIFICATE,
        INTERIM_FOOTWEAR_INVOICE,

        NAFTA_CERTIFICATE_OF_ORIGIN_CANADA_ENGLISH,

        NAFTA_CERTIFICATE_OF_ORIGIN_CANADA_FRENCH,

        NAFTA_CERTIFICATE_OF_ORIGIN_SPANISH,

        NAFTA_CERTIFICATE_OF_ORIGIN_UNITED_STATES,
        PACKING_LIST,
        PRINTED_CIRCUIT_BOARD_WORKSHEET,
        REPAIRED_WATCH_BREAKOUT_WORKSHEET,

        STATEMENT_REGARDING_THE_IMPORT_OF_RADIO_FREQUENCY_DEVICES,

        TOXIC_SUBSTANCES_CONTROL_ACT,

        UNITED_STATES_CARIBBEAN_BASIN_TRADE_PARTNERSHIP_ACT_CERTIFICATE_OF_ORIGIN_NON_TEXTILES,

        UNITED_STATES_CARIBBEAN_BASIN_TRADE_PARTNERSHIP_ACT_CERTIFICATE_OF_ORIGIN_TEXTILES,
        UNITED_STATES_NEW_WATCH_WORKSHEET,

        UNITED_STATES_WATCH_REPAIR_DECLARATION
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RecipientCustomsIdType
    {
        COMPANY,
        INDIVIDUAL,
        PASSPORT
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum RadioactiveContainerClassType
    {
        EXCEPTED_PACKAGE,

        INDUSTRIAL_IP1,

        INDUSTRIAL_IP2,

        INDUSTRIAL_IP3,

        TYPE_A,

        TYPE_B_M,

        TYPE_B_U,

        TYPE_C
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum RadioactivityUnitOfMeasure
    {
        BQ,

        GBQ,

        KBQ,

        MBQ,

        PBQ,

        TBQ
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum LabelStockType
    {
        PAPER_4X6,

        [XmlEnum("PAPER_4X6.75")]
        PAPER_4X675,

        PAPER_4X8,

        PAPER_4X9,

        [XmlEnum("PAPER_7X4.75")]
        PAPER_7X475,

        [XmlEnum("PAPER_8.5X11_BOTTOM_HALF_LABEL")]
        PAPER_85X11_BOTTOM_HALF_LABEL,

        [XmlEnum("PAPER_8.5X11_TOP_HALF_LABEL")]
        PAPER_85X11_TOP_HALF_LABEL,

        STOCK_4X6,

        [XmlEnum("STOCK_4X6.75")]
        STOCK_4X675,

        [XmlEnum("STOCK_4X6.75_LEADING_DOC_TAB")]
        STOCK_4X675_LEADING_DOC_TAB,

        [XmlEnum("STOCK_4X6.75_TRAILING_DOC_TAB")]
        STOCK_4X675_TRAILING_DOC_TAB,

        STOCK_4X8,

        STOCK_4X9,

        STOCK_4X9_LEADING_DOC_TAB,

        STOCK_4X9_TRAILING_DOC_TAB
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum SecondaryBarcodeType
    {
        COMMON_2D,

        NONE,

        SSCC_18,

        USPS
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum MinimumChargeType
    {
        CUSTOMER,

        CUSTOMER_FREIGHT_WEIGHT,

        EARNED_DISCOUNT,

        MIXED,

        RATE_SCALE
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum LiabilityCoverageType
    {
        NEW,

        USED_OR_RECONDITIONED
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RateRequestType
    {
        LIST,

        NONE,

        PREFERRED
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RateDimensionalDivisorType
    {
        COUNTRY,
        CUSTOMER,
        OTHER,
        PRODUCT,
        WAIVED
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RateDiscountType
    {
        BONUS,
        COUPON,
        EARNED,
        OTHER,
        VOLUME
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RateElementBasisType
    {
        BASE_CHARGE,

        NET_CHARGE,

        NET_CHARGE_EXCLUDING_TAXES,

        NET_FREIGHT
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RateTypeBasisType
    {
        ACCOUNT,

        LIST
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RatedWeightMethod
    {
        ACTUAL,

        AVERAGE_PACKAGE_WEIGHT_MINIMUM,

        BALLOON,

        DEFAULT_WEIGHT_APPLIED,

        DIM,

        FREIGHT_MINIMUM,

        MIXED,

        OVERSIZE,

        OVERSIZE_1,

        OVERSIZE_2,

        OVERSIZE_3,

        PACKAGING_MINIMUM,

        WEIGHT_BREAK
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RebateType
    {
        BONUS,

        EARNED,

        OTHER
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RegulatoryControlType
    {
        FOOD_OR_PERISHABLE,

        NAFTA,

        NOT_APPLICABLE_FOR_LOW_CUSTOMS_VALUE_EXCEPTION,

        NOT_IN_FREE_CIRCULATION
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RegulatoryLabelType
    {
        ALCOHOL_SHIPMENT_LABEL
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RelativeVerticalPositionType
    {
        ABOVE,

        BELOW
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RequestedShippingDocumentType
    {
        CERTIFICATE_OF_ORIGIN,

        COMMERCIAL_INVOICE,

        CUSTOMER_SPECIFIED_LABELS,

        DANGEROUS_GOODS_SHIPPERS_DECLARATION,

        EXPORT_DECLARATION,

        FEDEX_FREIGHT_STRAIGHT_BILL_OF_LADING,

        GENERAL_AGENCY_AGREEMENT,

        LABEL,

        NAFTA_CERTIFICATE_OF_ORIGIN,

        PRO_FORMA_INVOICE,

        RETURN_INSTRUCTIONS,

        VICS_BILL_OF_LADING
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RequiredShippingDocumentType
    {
        CANADIAN_B13A,
        CERTIFICATE_OF_ORIGIN,
        COMMERCIAL_INVOICE,
        INTERNATIONAL_AIRWAY_BILL,
        MAIL_SERVICE_AIRWAY_BILL,
        SHIPPERS_EXPORT_DECLARATION
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum ReturnType
    {
        FEDEX_TAG,

        PENDING,

        PRINT_RETURN_LABEL
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum ReturnedRateType
    {
        NEGOTIATED,

        PAYOR_ACCOUNT_PACKAGE,

        PAYOR_ACCOUNT_SHIPMENT,

        PAYOR_LIST_PACKAGE,

        PAYOR_LIST_SHIPMENT,

        PREFERRED_ACCOUNT_PACKAGE,

        PREFERRED_ACCOUNT_SHIPMENT,

        PREFERRED_LIST_PACKAGE,

        PREFERRED_LIST_SHIPMENT,

        PREFERRED_NEGOTIATED,
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum RotationType
    {
        LEFT,
        NONE,
        RIGHT,
        UPSIDE_DOWN
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum ServiceOptionType
    {
        FEDEX_ONE_RATE,

        FREIGHT_GUARANTEE,

        SATURDAY_DELIVERY,

        SMART_POST_ALLOWED_INDICIA,

        SMART_POST_HUB_ID
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum ShipmentDryIceProcessingOptionType
    {
        SHIPMENT_LEVEL_DRY_ICE_ONLY
    }

    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    public enum ShipmentNotificationAggregationType
    {
        PER_PACKAGE,
        PER_SHIPMENT
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum ShipmentNotificationRoleType
    {
        BROKER,
        OTHER,
        RECIPIENT,
        SHIPPER
    }

    [Serializable]
    [XmlType(Namespace = "http://fedex.com/ws/rate/v28")]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    public enum LinearUnits
    {
        CM,

        IN
    }
}
