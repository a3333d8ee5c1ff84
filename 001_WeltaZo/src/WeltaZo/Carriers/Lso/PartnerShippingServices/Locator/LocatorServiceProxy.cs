namespace WeltaZo.Carriers.Lso.PartnerShippingServices.Locator {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/LocatorService/v1_6")]
    public enum Country {
        
        /// <remarks/>
        UnitedStates,
        
        /// <remarks/>
        Mexico,
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1067.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="https://services.lso.com/LocatorService/v1_6")]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://services.lso.com/LocatorService/v1_6", ConfigurationName="ILocatorServiceSoap")]
    public interface ILocatorServiceSoap {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="https://services.lso.com/LocatorService/v1_6/RetrieveServiceAreas", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceResponse))]
        RetrieveServiceAreasResponse RetrieveServiceAreas(RetrieveServiceAreasRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="https://services.lso.com/LocatorService/v1_6/RetrieveDropBoxes", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceRequest))]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(ServiceResponse))]
        RetrieveDropBoxesResponse RetrieveDropBoxes(RetrieveDropBoxesRequest request);
    }
}
