#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Rating {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    public enum CountryIsoType {
        
        /// <remarks/>
        US,
        
        /// <remarks/>
        CURRENT,
        
        /// <remarks/>
        USA,
        
        /// <remarks/>
        Alpha2,
        
        /// <remarks/>
        Name,
        
        /// <remarks/>
        Usa,
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        Iso3166_1Alpha2,
        
        /// <remarks/>
        IsoAlpha2,
        
        /// <remarks/>
        Straight,
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        IsoName2,
        
        /// <remarks/>
        IsoName3,
        
        /// <remarks/>
        IsoNumeric3,
        
        /// <remarks/>
        Default,
        
        /// <remarks/>
        Code,
        
        /// <remarks/>
        Domestic,
        
        /// <remarks/>
        NotSpecified,
        
        /// <remarks/>
        ThreeCharacter,
        
        /// <remarks/>
        Undefind,
        
        /// <remarks/>
        ThreeLetter,
        
        /// <remarks/>
        UnitedStates,
        
        /// <remarks/>
        twoChar,
        
        /// <remarks/>
        IsoCountryName,
        
        /// <remarks/>
        Alpha3,
        
        /// <remarks/>
        CountryName,
        
        /// <remarks/>
        Iso2,
        
        /// <remarks/>
        Iso3,
        
        /// <remarks/>
        NumericIso,
        
        /// <remarks/>
        ALPHA2,
        
        /// <remarks/>
        CountryNumberCode,
        
        /// <remarks/>
        CountryShortNameEnglish,
        
        /// <remarks/>
        CountryCode2Of2AlphaCharacter,
        
        /// <remarks/>
        ISO_3166_2_Alpha_2,
        
        /// <remarks/>
        ISO3166,
        
        /// <remarks/>
        ISO3166_1_alpha2,
        
        /// <remarks/>
        TwoAlpha,
        
        /// <remarks/>
        alpha2,
        
        /// <remarks/>
        Alpha_2,
        
        /// <remarks/>
        Alpha2Code,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    public enum MessageType {
        
        /// <remarks/>
        Error,
        
        /// <remarks/>
        Exception,
        
        /// <remarks/>
        Instruction,
        
        /// <remarks/>
        Fault,
        
        /// <remarks/>
        Rule,
        
        /// <remarks/>
        Label,
        
        /// <remarks/>
        Transaction,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    public enum RateShopType {
        
        /// <remarks/>
        LowestNet,
        
        /// <remarks/>
        Standard,
        
        /// <remarks/>
        Default,
        
        /// <remarks/>
        Negotiated,
        
        /// <remarks/>
        RateShopRateAll,
        
        /// <remarks/>
        RateShopGroup,
        
        /// <remarks/>
        RateShop,
        
        /// <remarks/>
        SingleService,
        
        /// <remarks/>
        Cost,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Rating.xsd")]
    public enum ServiceInfoFilterAttribute {
        
        /// <remarks/>
        Active,
        
        /// <remarks/>
        IsGenericCarrier,
        
        /// <remarks/>
        SiteName,
        
        /// <remarks/>
        CarrierAbbreviation,
        
        /// <remarks/>
        ServiceCode,
        
        /// <remarks/>
        ServiceName,
        
        /// <remarks/>
        ServiceType,
        
        /// <remarks/>
        ServiceTypeCode,
        
        /// <remarks/>
        ServiceLevel,
        
        /// <remarks/>
        SiteServiceCode,
        
        /// <remarks/>
        SiteServiceDescription,
        
        /// <remarks/>
        AccountName,
        
        /// <remarks/>
        AccountNumber,
    }
    
}

#pragma warning restore 1591
