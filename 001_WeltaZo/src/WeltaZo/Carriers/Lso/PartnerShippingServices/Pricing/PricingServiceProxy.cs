namespace WeltaZo.Carriers.Lso.PartnerShippingServices.Pricing {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PricingService/v1_6")]
    public enum Country {
        
        /// <remarks/>
        UnitedStates,
        
        /// <remarks/>
        Mexico,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PricingService/v1_6")]
    public enum ServiceType {
        
        /// <remarks/>
        PriorityBasic,
        
        /// <remarks/>
        PriorityEarly,
        
        /// <remarks/>
        PrioritySaturday,
        
        /// <remarks/>
        PriorityNoon,
        
        /// <remarks/>
        LSOPlus,
        
        /// <remarks/>
        Priority2ndDay,
        
        /// <remarks/>
        GroundBasic,
        
        /// <remarks/>
        GroundEarly,
        
        /// <remarks/>
        Mexico,
        
        /// <remarks/>
        SameDay,
        
        /// <remarks/>
        FedEx,
        
        /// <remarks/>
        Other,
        
        /// <remarks/>
        SpecialService,
        
        /// <remarks/>
        ECommerce,
        
        /// <remarks/>
        Unknown,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/PricingService/v1_6")]
    public enum Signature {
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        General,
        
        /// <remarks/>
        Adult,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://services.lso.com/PricingService/v1_6", ConfigurationName="IPricingServiceSoap")]
    public interface IPricingServiceSoap
    {
        [System.ServiceModel.OperationContractAttribute(Action="https://services.lso.com/PricingService/v1_6/EstimatePrice", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceResponse))]
        EstimatePriceResponse EstimatePrice(EstimatePriceRequest request);

        [System.ServiceModel.OperationContractAttribute(Action="https://services.lso.com/PricingService/v1_6/EstimateMultiplePrices", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceResponse))]
        EstimateMultiplePriceResponse EstimateMultiplePrices(EstimateMultiplePriceRequest request);
    }
}
