namespace WeltaZo.Carriers.End.Proxy
{
    using System;
    using System.CodeDom.Compiler;
    using System.ServiceModel;
    using System.Threading.Tasks;

    [ServiceContractAttribute(ConfigurationName = "WeltaZo.Carriers.End.Proxy.EwsLabelServiceSoap", Namespace = "www.envmgr.com/LabelService")]
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    internal interface EwsLabelServiceSoap
    {
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupCancel", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PackagePickupCancelResponse")]
        PackagePickupCancelResponse GetPackagePickupCancel(PackagePickupCancelRequest PackagePickupCancelRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupCancel", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PackagePickupCancelResponse")]
        Task<PackagePickupCancelResponse> GetPackagePickupCancelAsync(PackagePickupCancelRequest PackagePickupCancelRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupCancelXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PackagePickupCancelResponse")]
        PackagePickupCancelResponse GetPackagePickupCancelXML(string PackagePickupCancelRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupCancelXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PackagePickupCancelResponse")]
        Task<PackagePickupCancelResponse> GetPackagePickupCancelXMLAsync(string PackagePickupCancelRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPostageRateTable", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PostageRateResponse")]
        PostageRateTableResponse GetPostageRateTable(PostageRateRequest PostageRateRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPostageRateTable", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PostageRateResponse")]
        Task<PostageRateTableResponse> GetPostageRateTableAsync(PostageRateRequest PostageRateRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPostageRateTableXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PostageRateResponse")]
        PostageRateTableResponse GetPostageRateTableXML(string PostageRateRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPostageRateTableXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PostageRateResponse")]
        Task<PostageRateTableResponse> GetPostageRateTableXMLAsync(string PostageRateRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetSCAN", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetSCANResponse")]
        SCANResponse GetSCAN(SCANRequest GetSCANRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetSCAN", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetSCANResponse")]
        Task<SCANResponse> GetSCANAsync(SCANRequest GetSCANRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetSCANXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "SCANResponse")]
        SCANResponse GetSCANXML(string GetSCANRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetSCANXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "SCANResponse")]
        Task<SCANResponse> GetSCANXMLAsync(string GetSCANRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetRefund", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "RefundResponse")]
        RefundResponse GetRefund(RefundRequest RefundRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetRefund", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "RefundResponse")]
        Task<RefundResponse> GetRefundAsync(RefundRequest RefundRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetRefundXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "RefundResponse")]
        RefundResponse GetRefundXML(string RefundRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetRefundXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "RefundResponse")]
        Task<RefundResponse> GetRefundXMLAsync(string RefundRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/ResetSuspendedAccount", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "ResetSuspendedAccountRequestResponse")]
        ResetSuspendedAccountRequestResponse ResetSuspendedAccount(ResetSuspendedAccountRequest ResetSuspendedAccountRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/ResetSuspendedAccount", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "ResetSuspendedAccountRequestResponse")]
        Task<ResetSuspendedAccountRequestResponse> ResetSuspendedAccountAsync(ResetSuspendedAccountRequest ResetSuspendedAccountRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/ResetSuspendedAccountXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "ResetSuspendedAccountRequestResponse")]
        ResetSuspendedAccountRequestResponse ResetSuspendedAccountXML(string ResetSuspendedAccountRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/ResetSuspendedAccountXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "ResetSuspendedAccountRequestResponse")]
        Task<ResetSuspendedAccountRequestResponse> ResetSuspendedAccountXMLAsync(string ResetSuspendedAccountRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetChallengeQuestion", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "ChallengeQuestionResponse")]
        ChallengeQuestionResponse GetChallengeQuestion(ChallengeQuestionRequest ChallengeQuestionRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetChallengeQuestion", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "ChallengeQuestionResponse")]
        Task<ChallengeQuestionResponse> GetChallengeQuestionAsync(ChallengeQuestionRequest ChallengeQuestionRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetChallengeQuestionXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "ChallengeQuestionResponse")]
        ChallengeQuestionResponse GetChallengeQuestionXML(string ChallengeQuestionRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetChallengeQuestionXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "ChallengeQuestionResponse")]
        Task<ChallengeQuestionResponse> GetChallengeQuestionXMLAsync(string ChallengeQuestionRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetAccountStatus", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "AccountStatusResponse")]
        AccountStatusResponse GetAccountStatus(AccountStatusRequest AccountStatusRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetAccountStatus", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "AccountStatusResponse")]
        Task<AccountStatusResponse> GetAccountStatusAsync(AccountStatusRequest AccountStatusRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetAccountStatusXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "AccountStatusResponse")]
        AccountStatusResponse GetAccountStatusXML(string AccountStatusRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetAccountStatusXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "AccountStatusResponse")]
        Task<AccountStatusResponse> GetAccountStatusXMLAsync(string AccountStatusRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPostageLabel", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "LabelRequestResponse")]
        LabelRequestResponse GetPostageLabel(LabelRequest LabelRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPostageLabel", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "LabelRequestResponse")]
        Task<LabelRequestResponse> GetPostageLabelAsync(LabelRequest LabelRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPostageLabelXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "LabelRequestResponse")]
        LabelRequestResponse GetPostageLabelXML(string LabelRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPostageLabelXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "LabelRequestResponse")]
        Task<LabelRequestResponse> GetPostageLabelXMLAsync(string LabelRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetVersion", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetVersionResults")]
        GetVersionResults GetVersion();
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetVersion", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetVersionResults")]
        Task<GetVersionResults> GetVersionAsync();
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetVersionXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetVersionResults")]
        GetVersionResults GetVersionXML();
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetVersionXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetVersionResults")]
        Task<GetVersionResults> GetVersionXMLAsync();
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetUserSignUp", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "UserSignUpResponse")]
        UserSignUpResponse GetUserSignUp(UserSignUpRequest UserSignUpRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetUserSignUp", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "UserSignUpResponse")]
        Task<UserSignUpResponse> GetUserSignUpAsync(UserSignUpRequest UserSignUpRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetUserSignUpXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "UserSignUpResponse")]
        UserSignUpResponse GetUserSignUpXML(string UserSignUpRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetUserSignUpXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "UserSignUpResponse")]
        Task<UserSignUpResponse> GetUserSignUpXMLAsync(string UserSignUpRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/ValidateAddress", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "ValidateAddressResponse")]
        ValidateAddressInfoResponse ValidateAddress(ValidateAddressInfoRequest ValidateAddressRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/ValidateAddress", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "ValidateAddressResponse")]
        Task<ValidateAddressInfoResponse> ValidateAddressAsync(ValidateAddressInfoRequest ValidateAddressRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/ValidateAddressXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "ValidateAddressResponse")]
        ValidateAddressInfoResponse ValidateAddressXML(string ValidateAddressRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/ValidateAddressXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "ValidateAddressResponse")]
        Task<ValidateAddressInfoResponse> ValidateAddressXMLAsync(string ValidateAddressRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/VoideVSLabel", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "VoidLabelResponse")]
        VoidLabelResponse VoideVSLabel(VoidLabelRequest VoidLabelRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/VoideVSLabel", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "VoidLabelResponse")]
        Task<VoidLabelResponse> VoideVSLabelAsync(VoidLabelRequest VoidLabelRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/VoideVSLabelXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "VoidLabelResponse")]
        VoidLabelResponse VoideVSLabelXML(string VoidLabelRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/VoideVSLabelXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "VoidLabelResponse")]
        Task<VoidLabelResponse> VoideVSLabelXMLAsync(string VoidLabelRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/AddCarrier", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "AddCarrierResponse")]
        AddCarrierResponse AddCarrier(AddCarrierRequest AddCarrierRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/AddCarrier", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "AddCarrierResponse")]
        Task<AddCarrierResponse> AddCarrierAsync(AddCarrierRequest AddCarrierRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/BuyPostage", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "RecreditRequestResponse")]
        RecreditRequestResponse BuyPostage(RecreditRequest RecreditRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/BuyPostage", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "RecreditRequestResponse")]
        Task<RecreditRequestResponse> BuyPostageAsync(RecreditRequest RecreditRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/BuyPostageXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "RecreditRequestResponse")]
        RecreditRequestResponse BuyPostageXML(string RecreditRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/BuyPostageXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "RecreditRequestResponse")]
        Task<RecreditRequestResponse> BuyPostageXMLAsync(string RecreditRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CalculateDdpRate", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "DdpRateResponse")]
        DdpRateResponse CalculateDdpRate(DdpRateRequest DdpRateRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CalculateDdpRate", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "DdpRateResponse")]
        Task<DdpRateResponse> CalculateDdpRateAsync(DdpRateRequest DdpRateRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CalculateDdpRateXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "DdpRateResponse")]
        DdpRateResponse CalculateDdpRateXML(string DdpRateRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CalculateDdpRateXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "DdpRateResponse")]
        Task<DdpRateResponse> CalculateDdpRateXMLAsync(string DdpRateRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CalculatePostageRate", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PostageRateResponse")]
        PostageRateResponse CalculatePostageRate(PostageRateRequest PostageRateRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CalculatePostageRate", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PostageRateResponse")]
        Task<PostageRateResponse> CalculatePostageRateAsync(PostageRateRequest PostageRateRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CalculatePostageRateXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PostageRateResponse")]
        PostageRateResponse CalculatePostageRateXML(string PostageRateRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CalculatePostageRateXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PostageRateResponse")]
        Task<PostageRateResponse> CalculatePostageRateXMLAsync(string PostageRateRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateNotificationSetting", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetNotificationSettingResponse")]
        CreateNotificationSettingResult CreateNotificationSetting(CreateNotificationSettingRequest CreateNotificationSettingRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateNotificationSetting", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetNotificationSettingResponse")]
        Task<CreateNotificationSettingResult> CreateNotificationSettingAsync(CreateNotificationSettingRequest CreateNotificationSettingRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateNotificationSettingRequestXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetNotificationSettingResponse")]
        CreateNotificationSettingResult CreateNotificationSettingRequestXML([System.ServiceModel.MessageParameterAttribute(Name="CreateNotificationSettingRequestXML")] string CreateNotificationSettingRequestXML1);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateNotificationSettingRequestXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetNotificationSettingResponse")]
        Task<CreateNotificationSettingResult> CreateNotificationSettingRequestXMLAsync(string CreateNotificationSettingRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateShipmentNotification", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetShipmentNotificationResponse")]
        CreateShipmentNotificationResult CreateShipmentNotification(CreateShipmentNotificationRequest CreateShipmentNotificationRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateShipmentNotification", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetShipmentNotificationResponse")]
        Task<CreateShipmentNotificationResult> CreateShipmentNotificationAsync(CreateShipmentNotificationRequest CreateShipmentNotificationRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateShipmentNotificationRequestXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetShipmentNotificationResponse")]
        CreateShipmentNotificationResult CreateShipmentNotificationRequestXML([System.ServiceModel.MessageParameterAttribute(Name="CreateShipmentNotificationRequestXML")] string CreateShipmentNotificationRequestXML1);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateShipmentNotificationRequestXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetShipmentNotificationResponse")]
        Task<CreateShipmentNotificationResult> CreateShipmentNotificationRequestXMLAsync(string CreateShipmentNotificationRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/DeleteNotificationSetting", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "DeleteNotificationSettingResponse")]
        DeleteNotificationSettingResult DeleteNotificationSetting(DeleteNotificationSettingRequest DeleteNotificationSettingRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/DeleteNotificationSetting", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "DeleteNotificationSettingResponse")]
        Task<DeleteNotificationSettingResult> DeleteNotificationSettingAsync(DeleteNotificationSettingRequest DeleteNotificationSettingRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/DeleteNotificationSettingXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "DeleteNotificationSettingResponse")]
        DeleteNotificationSettingResult DeleteNotificationSettingXML(string DeleteNotificationSettingRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/DeleteNotificationSettingXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "DeleteNotificationSettingResponse")]
        Task<DeleteNotificationSettingResult> DeleteNotificationSettingXMLAsync(string DeleteNotificationSettingRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/DeleteBranding", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "DeleteBrandingResponse")]
        DeleteBrandingResult DeleteBranding(DeleteBrandingRequest DeleteBrandingRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/DeleteBranding", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "DeleteBrandingResponse")]
        Task<DeleteBrandingResult> DeleteBrandingAsync(DeleteBrandingRequest DeleteBrandingRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/DeleteBrandingXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "DeleteBrandingResponse")]
        DeleteBrandingResult DeleteBrandingXML(string DeleteBrandingRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/DeleteBrandingXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "DeleteBrandingResponse")]
        Task<DeleteBrandingResult> DeleteBrandingXMLAsync(string DeleteBrandingRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetUrl", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetUrlResponse")]
        GetUrlResult GetUrl(GetUrlRequest GetUrlRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetUrl", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetUrlResponse")]
        Task<GetUrlResult> GetUrlAsync(GetUrlRequest GetUrlRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetUrlXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetUrlResponse")]
        GetUrlResult GetUrlXML(string GetUrlRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetUrlXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetUrlResponse")]
        Task<GetUrlResult> GetUrlXMLAsync(string GetUrlRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetNotificationSetting", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetNotificationSettingListResponse")]
        GetNotificationSettingResult GetNotificationSetting(GetNotificationSettingRequest GetNotificationSettingRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetNotificationSetting", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetNotificationSettingListResponse")]
        Task<GetNotificationSettingResult> GetNotificationSettingAsync(GetNotificationSettingRequest GetNotificationSettingRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetNotificationSettingXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetNotificationSettingListResponse")]
        GetNotificationSettingResult GetNotificationSettingXML(string GetNotificationSettingRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetNotificationSettingXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetNotificationSettingListResponse")]
        Task<GetNotificationSettingResult> GetNotificationSettingXMLAsync(string GetNotificationSettingRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/UpdateNotificationSetting", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "UpdateNotificationSettingResponse")]
        UpdateNotificationSettingResult UpdateNotificationSetting(UpdateNotificationSettingRequest UpdateNotificationSettingRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/UpdateNotificationSetting", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "UpdateNotificationSettingResponse")]
        Task<UpdateNotificationSettingResult> UpdateNotificationSettingAsync(UpdateNotificationSettingRequest UpdateNotificationSettingRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/UpdateNotificationSettingXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "UpdateNotificationSettingResponse")]
        UpdateNotificationSettingResult UpdateNotificationSettingXML(string UpdateNotificationSettingRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/UpdateNotificationSettingXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "UpdateNotificationSettingResponse")]
        Task<UpdateNotificationSettingResult> UpdateNotificationSettingXMLAsync(string UpdateNotificationSettingRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/UpdateBranding", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "UpdateBrandingResponse")]
        UpdateBrandingResult UpdateBranding(UpdateBrandingRequest UpdateBrandingRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/UpdateBranding", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "UpdateBrandingResponse")]
        Task<UpdateBrandingResult> UpdateBrandingAsync(UpdateBrandingRequest UpdateBrandingRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/UpdateBrandingXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "UpdateBrandingResponse")]
        UpdateBrandingResult UpdateBrandingXML(string UpdateBrandingRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/UpdateBrandingXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "UpdateBrandingResponse")]
        Task<UpdateBrandingResult> UpdateBrandingXMLAsync(string UpdateBrandingRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetBranding", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetBrandingListResponse")]
        GetBrandingResult GetBranding(GetBrandingRequest GetBrandingRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetBranding", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetBrandingListResponse")]
        Task<GetBrandingResult> GetBrandingAsync(GetBrandingRequest GetBrandingRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetBrandingXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetBrandingListResponse")]
        GetBrandingResult GetBrandingXML(string GetBrandingRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetBrandingXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetBrandingListResponse")]
        Task<GetBrandingResult> GetBrandingXMLAsync(string GetBrandingRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/DeleteCarrier", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "DeleteCarrierResponse")]
        DeleteCarrierResponse DeleteCarrier(DeleteCarrierRequest DeleteCarrierRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/DeleteCarrier", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "DeleteCarrierResponse")]
        Task<DeleteCarrierResponse> DeleteCarrierAsync(DeleteCarrierRequest DeleteCarrierRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetExtraServiceRates", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetExtraServiceRatesResponse")]
        GetExtraServiceRateResponse GetExtraServiceRates(GetExtraServiceRatesRequest GetExtraServiceRatesRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetExtraServiceRates", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetExtraServiceRatesResponse")]
        Task<GetExtraServiceRateResponse> GetExtraServiceRatesAsync(GetExtraServiceRatesRequest GetExtraServiceRatesRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetExtraServiceRatesXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetExtraServiceRatesResponse")]
        GetExtraServiceRateResponse GetExtraServiceRatesXML(string GetExtraServiceRatesRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetExtraServiceRatesXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetExtraServiceRatesResponse")]
        Task<GetExtraServiceRateResponse> GetExtraServiceRatesXMLAsync(string GetExtraServiceRatesRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPicNumber", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "LabelNumberResponse")]
        LabelNumberResponse GetPicNumber(PicNumberRequest PicNumberRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPicNumber", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "LabelNumberResponse")]
        Task<LabelNumberResponse> GetPicNumberAsync(PicNumberRequest PicNumberRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPicNumberXml", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "LabelNumberResponse")]
        LabelNumberResponse GetPicNumberXml(string PicNumberRequestXml);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPicNumberXml", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "LabelNumberResponse")]
        Task<LabelNumberResponse> GetPicNumberXmlAsync(string PicNumberRequestXml);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateBranding", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetBrandingResponse")]
        CreateBrandingResult CreateBranding(CreateBrandingRequest CreateBrandingRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateBranding", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetBrandingResponse")]
        Task<CreateBrandingResult> CreateBrandingAsync(CreateBrandingRequest CreateBrandingRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateBrandingXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "GetBrandingResponse")]
        CreateBrandingResult CreateBrandingXML(string CreateBrandingRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateBrandingXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "GetBrandingResponse")]
        Task<CreateBrandingResult> CreateBrandingXMLAsync(string CreateBrandingRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupList", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PackagePickupListResponse")]
        PackagePickupListResponse GetPackagePickupList(PackagePickupListRequest PackagePickupListRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupList", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PackagePickupListResponse")]
        Task<PackagePickupListResponse> GetPackagePickupListAsync(PackagePickupListRequest PackagePickupListRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupListXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PackagePickupListResponse")]
        PackagePickupListResponse GetPackagePickupListXML(string PackagePickupListRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupListXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PackagePickupListResponse")]
        Task<PackagePickupListResponse> GetPackagePickupListXMLAsync(string PackagePickupListRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/SetAccountFeatureOptIn", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "SetAccountFeatureOptInResponse")]
        SetAccountFeatureOptInResult SetAccountFeatureOptIn(SetAccountFeatureOptInRequest SetAccountFeatureOptInRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/SetAccountFeatureOptIn", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "SetAccountFeatureOptInResponse")]
        Task<SetAccountFeatureOptInResult> SetAccountFeatureOptInAsync(SetAccountFeatureOptInRequest SetAccountFeatureOptInRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/SetAccountFeatureOptInXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "SetAccountFeatureOptInResponse")]
        SetAccountFeatureOptInResult SetAccountFeatureOptInXML(string SetAccountFeatureOptInRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/SetAccountFeatureOptInXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "SetAccountFeatureOptInResponse")]
        Task<SetAccountFeatureOptInResult> SetAccountFeatureOptInXMLAsync(string SetAccountFeatureOptInRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/UpdatePaymentInformation", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "UpdatePaymentInfoResponse")]
        UpdatePaymentInfoResponse UpdatePaymentInformation(UpdatePaymentInfoRequest UpdatePaymentInfoRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/UpdatePaymentInformation", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "UpdatePaymentInfoResponse")]
        Task<UpdatePaymentInfoResponse> UpdatePaymentInformationAsync(UpdatePaymentInfoRequest UpdatePaymentInfoRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/UpdatePaymentInformationXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "UpdatePaymentInfoResponse")]
        UpdatePaymentInfoResponse UpdatePaymentInformationXML(string UpdatePaymentInfoRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/UpdatePaymentInformationXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "UpdatePaymentInfoResponse")]
        Task<UpdatePaymentInfoResponse> UpdatePaymentInformationXMLAsync(string UpdatePaymentInfoRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/ChangePassPhrase", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "ChangePassPhraseRequestResponse")]
        ChangePassPhraseRequestResponse ChangePassPhrase(ChangePassPhraseRequest ChangePassPhraseRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/ChangePassPhrase", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "ChangePassPhraseRequestResponse")]
        Task<ChangePassPhraseRequestResponse> ChangePassPhraseAsync(ChangePassPhraseRequest ChangePassPhraseRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/ChangePassPhraseXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "ChangePassPhraseRequestResponse")]
        ChangePassPhraseRequestResponse ChangePassPhraseXML(string ChangePassPhraseRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/ChangePassPhraseXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "ChangePassPhraseRequestResponse")]
        Task<ChangePassPhraseRequestResponse> ChangePassPhraseXMLAsync(string ChangePassPhraseRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CalculatePostageRates", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PostageRatesResponse")]
        PostageRatesResponse CalculatePostageRates(PostageRatesRequest PostageRatesRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CalculatePostageRates", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PostageRatesResponse")]
        Task<PostageRatesResponse> CalculatePostageRatesAsync(PostageRatesRequest PostageRatesRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CalculatePostageRatesXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PostageRatesResponse")]
        PostageRatesResponse CalculatePostageRatesXML(string PostageRatesRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CalculatePostageRatesXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PostageRatesResponse")]
        Task<PostageRatesResponse> CalculatePostageRatesXMLAsync(string PostageRatesRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CloseAccount", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "CloseAccountResponse")]
        SetPendingCloseAccountResponse CloseAccount(CloseAccountRequest CloseAccountRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CloseAccount", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "CloseAccountResponse")]
        Task<SetPendingCloseAccountResponse> CloseAccountAsync(CloseAccountRequest CloseAccountRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CloseAccountXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "CloseAccountResponse")]
        SetPendingCloseAccountResponse CloseAccountXML(string CloseAccountRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CloseAccountXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "CloseAccountResponse")]
        Task<SetPendingCloseAccountResponse> CloseAccountXMLAsync(string CloseAccountRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateDhlgmManifest", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "CreateDhlgmManifestResponse")]
        DhlgmManifestResponse CreateDhlgmManifest(CreateDhlgmManifestRequest CreateDhlgmManifestRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateDhlgmManifest", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "CreateDhlgmManifestResponse")]
        Task<DhlgmManifestResponse> CreateDhlgmManifestAsync(CreateDhlgmManifestRequest CreateDhlgmManifestRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateDhlgmManifestXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "CreateDhlgmManifestResponse")]
        DhlgmManifestResponse CreateDhlgmManifestXML(string CreateDhlgmManifestRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/CreateDhlgmManifestXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "CreateDhlgmManifestResponse")]
        Task<DhlgmManifestResponse> CreateDhlgmManifestXMLAsync(string CreateDhlgmManifestRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/StatusRequest", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PackageStatusResponse")]
        PackageStatusResponse StatusRequest(PackageStatusRequest PackageStatusRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/StatusRequest", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PackageStatusResponse")]
        Task<PackageStatusResponse> StatusRequestAsync(PackageStatusRequest PackageStatusRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/StatusRequestXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PackageStatusResponse")]
        PackageStatusResponse StatusRequestXML(string PackageStatusRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/StatusRequestXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PackageStatusResponse")]
        Task<PackageStatusResponse> StatusRequestXMLAsync(string PackageStatusRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetRetailAccounts", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "RetailAccountsResponse")]
        RetailAccountsResponse GetRetailAccounts(RetailAccountsRequest RetailAccountsRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetRetailAccounts", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "RetailAccountsResponse")]
        Task<RetailAccountsResponse> GetRetailAccountsAsync(RetailAccountsRequest RetailAccountsRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetRetailAccountsXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "RetailAccountsResponse")]
        RetailAccountsResponse GetRetailAccountsXML(string RetailAccountsRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetRetailAccountsXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "RetailAccountsResponse")]
        Task<RetailAccountsResponse> GetRetailAccountsXMLAsync(string RetailAccountsRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetTransactionsListing", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "TransactionsListingResponse")]
        TransactionsListingResponse GetTransactionsListing(GetTransactionsListingRequest GetTransactionsListingRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetTransactionsListing", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "TransactionsListingResponse")]
        Task<TransactionsListingResponse> GetTransactionsListingAsync(GetTransactionsListingRequest GetTransactionsListingRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetTransactionsListingXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "TransactionsListingResponse")]
        TransactionsListingResponse GetTransactionsListingXML(string GetTransactionsListingRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetTransactionsListingXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "TransactionsListingResponse")]
        Task<TransactionsListingResponse> GetTransactionsListingXMLAsync(string GetTransactionsListingRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupChange", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PackagePickupChangeResponse")]
        PackagePickupChangeResponse GetPackagePickupChange(PackagePickupChangeRequest PackagePickupChangeRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupChange", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PackagePickupChangeResponse")]
        Task<PackagePickupChangeResponse> GetPackagePickupChangeAsync(PackagePickupChangeRequest PackagePickupChangeRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupChangeXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PackagePickupChangeResponse")]
        PackagePickupChangeResponse GetPackagePickupChangeXML(string PackagePickupChangeRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupChangeXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PackagePickupChangeResponse")]
        Task<PackagePickupChangeResponse> GetPackagePickupChangeXMLAsync(string PackagePickupChangeRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupAvailability", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PackagePickupAvailabilityResponse")]
        PackagePickupAvailabilityResponse GetPackagePickupAvailability(PackagePickupAvailabilityRequest PackagePickupAvailabilityRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupAvailability", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PackagePickupAvailabilityResponse")]
        Task<PackagePickupAvailabilityResponse> GetPackagePickupAvailabilityAsync(PackagePickupAvailabilityRequest PackagePickupAvailabilityRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupAvailabilityXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PackagePickupAvailabilityResponse")]
        PackagePickupAvailabilityResponse GetPackagePickupAvailabilityXML(string PackagePickupAvailabilityRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupAvailabilityXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PackagePickupAvailabilityResponse")]
        Task<PackagePickupAvailabilityResponse> GetPackagePickupAvailabilityXMLAsync(string PackagePickupAvailabilityRequestXML);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickup", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PackagePickupResponse")]
        PackagePickupResponse GetPackagePickup(PackagePickupRequest PackagePickupRequest);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickup", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PackagePickupResponse")]
        Task<PackagePickupResponse> GetPackagePickupAsync(PackagePickupRequest PackagePickupRequest);
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupXML", ReplyAction = "*")]
        [ServiceKnownTypeAttribute(typeof(DataValidator1))]
        [ServiceKnownTypeAttribute(typeof(DataValidator))]
        [XmlSerializerFormatAttribute(SupportFaults = true)]
        [return: MessageParameterAttribute(Name = "PackagePickupResponse")]
        PackagePickupResponse GetPackagePickupXML(string PackagePickupRequestXML);
        
        [OperationContractAttribute(Action = "www.envmgr.com/LabelService/GetPackagePickupXML", ReplyAction = "*")]
        [return: MessageParameterAttribute(Name = "PackagePickupResponse")]
        Task<PackagePickupResponse> GetPackagePickupXMLAsync(string PackagePickupRequestXML);
    }
}
