namespace WeltaZo.Carriers.Ggi.Proxy.Abol {
    
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace="http://abolsoft.com/webservices/")]
    public enum AmountUnit {
        
        /// <remarks/>
        m3,
        
        /// <remarks/>
        cm3,
        
        /// <remarks/>
        in3,
        
        /// <remarks/>
        l,
        
        /// <remarks/>
        pcs,
        
        /// <remarks/>
        doz,
        
        /// <remarks/>
        gr,
        
        /// <remarks/>
        pairs,
        
        /// <remarks/>
        jwl,
        
        /// <remarks/>
        m2,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace="http://abolsoft.com/webservices/")]
    public enum ClassifyBy {
        
        /// <remarks/>
        ItemCode,
        
        /// <remarks/>
        HarmonizedCode,
        
        /// <remarks/>
        HarmonizedCodeAndDesc,
        
        /// <remarks/>
        Desc,
        
        /// <remarks/>
        CodeAndDesc,
        
        /// <remarks/>
        SubCategoryItemId,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace="http://abolsoft.com/webservices/")]
    public enum CloseoutRequestType {
        
        /// <remarks/>
        ACCOUNTSETUP,
        
        /// <remarks/>
        TRACKINGNBR,
        
        /// <remarks/>
        CARRIERID,
        
        /// <remarks/>
        MANIFESTGROUPNBR,
        
        /// <remarks/>
        SERVICEGROUP,
        
        /// <remarks/>
        SERVICEGROUP_ACCOUNTSETUP,
        
        /// <remarks/>
        SERVICECODE,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace="http://abolsoft.com/webservices/")]
    public enum DuplicateOrderType {

        /// <remarks/>
        NONE,

        /// <remarks/>
        UNKNOWN,

        /// <remarks/>
        UPDATE,
        
        /// <remarks/>
        DELETE,
        
        /// <remarks/>
        IGNORE,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace="http://abolsoft.com/webservices/")]
    public enum OrderRequestType {
        
        /// <remarks/>
        Add,
        
        /// <remarks/>
        Edit,
        
        /// <remarks/>
        Delete,
    }
    
    /// <remarks/>
    [System.SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.6.1099.0")]
    [System.Xml.Serialization.XmlType(Namespace="http://abolsoft.com/webservices/")]
    public enum RequestTypeEnum {
        
        /// <remarks/>
        addShipper,
        
        /// <remarks/>
        addSite,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://abolsoft.com/webservices/", ConfigurationName="Globegistics.Abol.abolapiSoap")]
    public interface abolapiSoap {
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolRate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AbolRateResponse AbolRate(AbolRateRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolRate", ReplyAction="*")]
        System.Threading.Tasks.Task<AbolRateResponse> AbolRateAsync(AbolRateRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolShipperSignup", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="AddShipperResponse")]
        AbolShipperSignupResponse AbolShipperSignup(AbolShipperSignupRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolShipperSignup", ReplyAction="*")]
        System.Threading.Tasks.Task<AbolShipperSignupResponse> AbolShipperSignupAsync(AbolShipperSignupRequest request);

        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolValidateAddress", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AddVal_Response AbolValidateAddress(AddVal_Request request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolValidateAddress", ReplyAction="*")]
        System.Threading.Tasks.Task<AddVal_Response> AbolValidateAddressAsync(AddVal_Request request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolOrder", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AbolOrderResponse AbolOrder(AbolOrderRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<AbolOrderResponse> AbolOrderAsync(AbolOrderRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolShipment", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="AbolShipResponse")]
        AbolShipmentResponse AbolShipment(AbolShipmentRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolShipment", ReplyAction="*")]
        System.Threading.Tasks.Task<AbolShipmentResponse> AbolShipmentAsync(AbolShipmentRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolTrackPackage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="AbolTrackResponse")]
        AbolTrackPackageResponse AbolTrackPackage(AbolTrackPackageRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolTrackPackage", ReplyAction="*")]
        System.Threading.Tasks.Task<AbolTrackPackageResponse> AbolTrackPackageAsync(AbolTrackPackageRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolVoidPackage", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="AbolVoidResponse")]
        AbolVoidPackageResponse AbolVoidPackage(AbolVoidPackageRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolVoidPackage", ReplyAction="*")]
        System.Threading.Tasks.Task<AbolVoidPackageResponse> AbolVoidPackageAsync(AbolVoidPackageRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolCloseOut", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="AbolCloseoutResponse")]
        AbolCloseOutResponse AbolCloseOut(AbolCloseOutRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolCloseOut", ReplyAction="*")]
        System.Threading.Tasks.Task<AbolCloseOutResponse> AbolCloseOutAsync(AbolCloseOutRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolClassify", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AbolClassify_Response AbolClassify(AbolClassify_Request request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolClassify", ReplyAction="*")]
        System.Threading.Tasks.Task<AbolClassify_Response> AbolClassifyAsync(AbolClassify_Request request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolDuty", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AbolDuty_Response AbolDuty(AbolDuty_Request request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolDuty", ReplyAction="*")]
        System.Threading.Tasks.Task<AbolDuty_Response> AbolDutyAsync(AbolDuty_Request request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolSimpleShipment", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="AbolSimpleShipmentResponse")]
        AbolSimpleShipmentResponse AbolSimpleShipment(AbolSimpleShipmentRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolSimpleShipment", ReplyAction="*")]
        System.Threading.Tasks.Task<AbolSimpleShipmentResponse> AbolSimpleShipmentAsync(AbolSimpleShipmentRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolSimpleRate", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="AbolSimpleRateResponse")]
        AbolSimpleRateResponse AbolSimpleRate(AbolSimpleRateRequest1 request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolSimpleRate", ReplyAction="*")]
        System.Threading.Tasks.Task<AbolSimpleRateResponse> AbolSimpleRateAsync(AbolSimpleRateRequest1 request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolOrderOM", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        AbolOrderOMResponse AbolOrderOM(AbolOrderOMRequest request);
        
        /// <remarks/>
        [System.ServiceModel.OperationContractAttribute(Action="http://abolsoft.com/webservices/AbolOrderOM", ReplyAction="*")]
        System.Threading.Tasks.Task<AbolOrderOMResponse> AbolOrderOMAsync(AbolOrderOMRequest request);
    }
}
