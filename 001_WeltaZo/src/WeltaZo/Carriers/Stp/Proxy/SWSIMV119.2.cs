namespace WeltaZo.Carriers.Stp.Proxy
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum PurchaseStatus {
        
        /// <remarks/>
        Pending,
        
        /// <remarks/>
        Processing,
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        Rejected,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2014/3/addressservicev2")]
    public enum RangeType {
        
        /// <remarks/>
        All,
        
        /// <remarks/>
        Even,
        
        /// <remarks/>
        Odd,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum RatesetType {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        Retail,
        
        /// <remarks/>
        CBP,
        
        /// <remarks/>
        CPP,
        
        /// <remarks/>
        NSA,
        
        /// <remarks/>
        STMP,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum RefundTypeV1 {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("E-refund")]
        Erefund,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Mail-in")]
        Mailin,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum RegistrationStatus {
        
        /// <remarks/>
        Success,
        
        /// <remarks/>
        Fail,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum ResidentialDeliveryIndicatorType {
        
        /// <remarks/>
        Yes,
        
        /// <remarks/>
        No,
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        Unsupported,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum ResubmissionStatus {
        
        /// <remarks/>
        NOT_IN_RESUBMISSION,
        
        /// <remarks/>
        PAYMENT_RESUBMISSION,
        
        /// <remarks/>
        NON_CORRECTABLE_PAYMENT_RESUBMISSION,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum SearchFor {
        
        /// <remarks/>
        All,
        
        /// <remarks/>
        Refund,
        
        /// <remarks/>
        Adjustments,
        
        /// <remarks/>
        ClaimEligibleLostOrDamaged,
        
        /// <remarks/>
        ClaimIneligible,
        
        /// <remarks/>
        ClaimReceived,
        
        /// <remarks/>
        ClaimPendingReview,
        
        /// <remarks/>
        ClaimPendingAdditionalInfo,
        
        /// <remarks/>
        ClaimApproved,
        
        /// <remarks/>
        ClaimRejected,
        
        /// <remarks/>
        OutstandingLabels,
        
        /// <remarks/>
        PayOnUse,
        
        /// <remarks/>
        DHLExpress,
        
        /// <remarks/>
        FedEx,
        
        /// <remarks/>
        PayOnUseReturn,
        
        /// <remarks/>
        ClaimPendingRecipientVerification,
        
        /// <remarks/>
        ClaimEligibleDamaged,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum ServiceType {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-FC")]
        USFC,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-PM")]
        USPM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-XM")]
        USXM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-MM")]
        USMM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-BP")]
        USBP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-LM")]
        USLM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-EMI")]
        USEMI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-PMI")]
        USPMI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-FCI")]
        USFCI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-CM")]
        USCM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-PS")]
        USPS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PE")]
        DHLPE,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PG")]
        DHLPG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PPE")]
        DHLPPE,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PPG")]
        DHLPPG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-BPME")]
        DHLBPME,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-BPMG")]
        DHLBPMG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-MPE")]
        DHLMPE,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-MPG")]
        DHLMPG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AS-IPA")]
        ASIPA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AS-ISAL")]
        ASISAL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AS-EPKT")]
        ASEPKT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PIPA")]
        DHLPIPA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PISAL")]
        DHLPISAL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GG-IPA")]
        GGIPA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GG-ISAL")]
        GGISAL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GG-EPKT")]
        GGEPKT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IBC-IPA")]
        IBCIPA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IBC-ISAL")]
        IBCISAL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("IBC-EPKT")]
        IBCEPKT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("RRD-IPA")]
        RRDIPA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("RRD-ISAL")]
        RRDISAL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("RRD-EPKT")]
        RRDEPKT,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("AS-GNRC")]
        ASGNRC,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("GG-GNRC")]
        GGGNRC,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("RRD-GNRC")]
        RRDGNRC,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPE")]
        SCGPE,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPP")]
        SCGPP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPESS")]
        SCGPESS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPPSS")]
        SCGPPSS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-EWW")]
        DHLEWW,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FX-GD")]
        FXGD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FX-HD")]
        FXHD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FX-2D")]
        FX2D,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FX-ES")]
        FXES,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FX-SO")]
        FXSO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FX-PO")]
        FXPO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FX-GDI")]
        FXGDI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FX-EI")]
        FXEI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FX-PI")]
        FXPI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPLSS")]
        SCGPLSS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-RG")]
        USRG,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPL")]
        SCGPL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DALSALOR-NDAE")]
        UPSNDAE,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DALSALOR-NDA")]
        UPSNDA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DALSALOR-NDAS")]
        UPSNDAS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DALSALOR-2DAA")]
        DALSALOR2DAA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DALSALOR-2DA")]
        DALSALOR2DA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DALSALOR-3DS")]
        DALSALOR3DS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DALSALOR-GD")]
        UPSGD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DALSALOR-SD")]
        UPSSD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DALSALOR-WES")]
        UPSWES,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DALSALOR-WESP")]
        UPSWESP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DALSALOR-WED")]
        UPSWED,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DALSALOR-WSR")]
        UPSWSR,

        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPFCI")]
        SCGPFCI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPFCISS")]
        SCGPFCISS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPPMI")]
        SCGPPMI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPPMISS")]
        SCGPPMISS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPEMI")]
        SCGPEMI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPEMISS")]
        SCGPEMISS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPFCSS")]
        SCGPFCSS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SC-GPPSSS")]
        SCGPPSSS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-PM")]
        CPPM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-XP")]
        CPXP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-EP")]
        CPEP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-RP")]
        CPRP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-PMW")]
        CPPMW,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-PMWU")]
        CPPMWU,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-XPI")]
        CPXPI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-XPU")]
        CPXPU,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-EPU")]
        CPEPU,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-TPI")]
        CPTPI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-TPU")]
        CPTPU,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-SPIA")]
        CPSPIA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-SPIS")]
        CPSPIS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-SPUA")]
        CPSPUA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-IPA")]
        CPIPA,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("CP-IPS")]
        CPIPS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FX-2DAM")]
        FX2DAM,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FX-FO")]
        FXFO,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("FX-FI")]
        FXFI,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("US-RETURN")]
        USRETURN,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PIPL")]
        DHLPIPL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PIPR")]
        DHLPIPR,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PIST")]
        DHLPIST,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PIDEP")]
        DHLPIDEP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PIDEU")]
        DHLPIDEU,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PIDPP")]
        DHLPIDPP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PIDPU")]
        DHLPIDPU,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PIP")]
        DHLPIP,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("DHL-PIS")]
        DHLPIS,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum ShipmentStatusV2 {
        
        /// <remarks/>
        Printed,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("In Transit")]
        InTransit,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Received at Opening Unit")]
        ReceivedatOpeningUnit,
        
        /// <remarks/>
        Delivered,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Pending Refund")]
        PendingRefund,
        
        /// <remarks/>
        Refunded,
        
        /// <remarks/>
        Voided,
        
        /// <remarks/>
        Unprinted,
        
        /// <remarks/>
        Expired,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Recipient Action Required")]
        RecipientActionRequired,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("Action Required")]
        ActionRequired,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum SocialMediaType {
        
        /// <remarks/>
        Twitter,
        
        /// <remarks/>
        Instagram,
        
        /// <remarks/>
        Youtube,
        
        /// <remarks/>
        Pinterest,
        
        /// <remarks/>
        Facebook,
        
        /// <remarks/>
        Linkedin,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum SortTypeV1 {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        FiveDigit,
        
        /// <remarks/>
        ThreeDigit,
        
        /// <remarks/>
        NDC,
        
        /// <remarks/>
        SCF,
        
        /// <remarks/>
        MixedNDC,
        
        /// <remarks/>
        Other,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum StoreShippingMethodType {
        
        /// <remarks/>
        Basic,
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        Expedited,
        
        /// <remarks/>
        Rush,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public enum SurchargeTypeV3 {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR-A-ER")]
        SURAER,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR-A-EV")]
        SURAEV,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR-A-FUEL")]
        SURAFUEL,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR-A-OS")]
        SURAOS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR-A-OW")]
        SURAOW,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR-A-RAD")]
        SURARAD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR-A-RD")]
        SURARD,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR-A-AHS")]
        SURAAHS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR-A-NCS")]
        SURANCS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR-A-DAS")]
        SURADAS,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR-A-DAE")]
        SURADAE,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("SUR-A-RAE")]
        SURARAE,
    }
}
