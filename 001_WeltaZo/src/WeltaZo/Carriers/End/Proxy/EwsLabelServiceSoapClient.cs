namespace WeltaZo.Carriers.End.Proxy
    {
    using System.ServiceModel;
    using System.Threading.Tasks;


    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    internal class EwsLabelServiceSoapClient : System.ServiceModel.ClientBase<EwsLabelServiceSoap>, EwsLabelServiceSoap
    {

        public EwsLabelServiceSoapClient()
        {
        }
        
        public EwsLabelServiceSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName)
        {
        }
        
        public EwsLabelServiceSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public EwsLabelServiceSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress)
        {
        }
        
        public EwsLabelServiceSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress)
        {
        }
        
        public PackagePickupCancelResponse GetPackagePickupCancel(PackagePickupCancelRequest PackagePickupCancelRequest)
        {
            return base.Channel.GetPackagePickupCancel(PackagePickupCancelRequest);
        }
        
        public System.Threading.Tasks.Task<PackagePickupCancelResponse> GetPackagePickupCancelAsync(PackagePickupCancelRequest PackagePickupCancelRequest)
        {
            return base.Channel.GetPackagePickupCancelAsync(PackagePickupCancelRequest);
        }
        
        public PackagePickupCancelResponse GetPackagePickupCancelXML(string PackagePickupCancelRequestXML)
        {
            return base.Channel.GetPackagePickupCancelXML(PackagePickupCancelRequestXML);
        }
        
        public System.Threading.Tasks.Task<PackagePickupCancelResponse> GetPackagePickupCancelXMLAsync(string PackagePickupCancelRequestXML)
        {
            return base.Channel.GetPackagePickupCancelXMLAsync(PackagePickupCancelRequestXML);
        }
        
        public PostageRateTableResponse GetPostageRateTable(PostageRateRequest PostageRateRequest)
        {
            return base.Channel.GetPostageRateTable(PostageRateRequest);
        }
        
        public System.Threading.Tasks.Task<PostageRateTableResponse> GetPostageRateTableAsync(PostageRateRequest PostageRateRequest)
        {
            return base.Channel.GetPostageRateTableAsync(PostageRateRequest);
        }
        
        public PostageRateTableResponse GetPostageRateTableXML(string PostageRateRequestXML)
        {
            return base.Channel.GetPostageRateTableXML(PostageRateRequestXML);
        }
        
        public System.Threading.Tasks.Task<PostageRateTableResponse> GetPostageRateTableXMLAsync(string PostageRateRequestXML)
        {
            return base.Channel.GetPostageRateTableXMLAsync(PostageRateRequestXML);
        }
        
        public SCANResponse GetSCAN(SCANRequest GetSCANRequest)
        {
            return base.Channel.GetSCAN(GetSCANRequest);
        }
        
        public System.Threading.Tasks.Task<SCANResponse> GetSCANAsync(SCANRequest GetSCANRequest)
        {
            return base.Channel.GetSCANAsync(GetSCANRequest);
        }

        public SCANResponse GetSCANXML(string GetSCANRequestXML)
        {
            return base.Channel.GetSCANXML(GetSCANRequestXML);
        }

        public System.Threading.Tasks.Task<SCANResponse> GetSCANXMLAsync(string GetSCANRequestXML)
        {
            return base.Channel.GetSCANXMLAsync(GetSCANRequestXML);
        }

        public RefundResponse GetRefund(RefundRequest RefundRequest)
        {
            return base.Channel.GetRefund(RefundRequest);
        }
        
        public System.Threading.Tasks.Task<RefundResponse> GetRefundAsync(RefundRequest RefundRequest)
        {
            return base.Channel.GetRefundAsync(RefundRequest);
        }
        
        public RefundResponse GetRefundXML(string RefundRequestXML)
        {
            return base.Channel.GetRefundXML(RefundRequestXML);
        }
        
        public System.Threading.Tasks.Task<RefundResponse> GetRefundXMLAsync(string RefundRequestXML)
        {
            return base.Channel.GetRefundXMLAsync(RefundRequestXML);
        }
        
        public ResetSuspendedAccountRequestResponse ResetSuspendedAccount(ResetSuspendedAccountRequest ResetSuspendedAccountRequest)
        {
            return base.Channel.ResetSuspendedAccount(ResetSuspendedAccountRequest);
        }
        
        public System.Threading.Tasks.Task<ResetSuspendedAccountRequestResponse> ResetSuspendedAccountAsync(ResetSuspendedAccountRequest ResetSuspendedAccountRequest)
        {
            return base.Channel.ResetSuspendedAccountAsync(ResetSuspendedAccountRequest);
        }

        public ResetSuspendedAccountRequestResponse ResetSuspendedAccountXML(string ResetSuspendedAccountRequestXML)
        {
            return base.Channel.ResetSuspendedAccountXML(ResetSuspendedAccountRequestXML);
        }
        
        public System.Threading.Tasks.Task<ResetSuspendedAccountRequestResponse> ResetSuspendedAccountXMLAsync(string ResetSuspendedAccountRequestXML)
        {
            return base.Channel.ResetSuspendedAccountXMLAsync(ResetSuspendedAccountRequestXML);
        }
        
        public ChallengeQuestionResponse GetChallengeQuestion(ChallengeQuestionRequest ChallengeQuestionRequest)
        {
            return base.Channel.GetChallengeQuestion(ChallengeQuestionRequest);
        }
        
        public System.Threading.Tasks.Task<ChallengeQuestionResponse> GetChallengeQuestionAsync(ChallengeQuestionRequest ChallengeQuestionRequest)
        {
            return base.Channel.GetChallengeQuestionAsync(ChallengeQuestionRequest);
        }
        
        public ChallengeQuestionResponse GetChallengeQuestionXML(string ChallengeQuestionRequestXML)
        {
            return base.Channel.GetChallengeQuestionXML(ChallengeQuestionRequestXML);
        }
        
        public System.Threading.Tasks.Task<ChallengeQuestionResponse> GetChallengeQuestionXMLAsync(string ChallengeQuestionRequestXML)
        {
            return base.Channel.GetChallengeQuestionXMLAsync(ChallengeQuestionRequestXML);
        }
        
        public AccountStatusResponse GetAccountStatus(AccountStatusRequest AccountStatusRequest)
        {
            return base.Channel.GetAccountStatus(AccountStatusRequest);
        }
        
        public System.Threading.Tasks.Task<AccountStatusResponse> GetAccountStatusAsync(AccountStatusRequest AccountStatusRequest)
        {
            return base.Channel.GetAccountStatusAsync(AccountStatusRequest);
        }
        
        public AccountStatusResponse GetAccountStatusXML(string AccountStatusRequestXML)
        {
            return base.Channel.GetAccountStatusXML(AccountStatusRequestXML);
        }
        
        public System.Threading.Tasks.Task<AccountStatusResponse> GetAccountStatusXMLAsync(string AccountStatusRequestXML)
        {
            return base.Channel.GetAccountStatusXMLAsync(AccountStatusRequestXML);
        }
        
        public LabelRequestResponse GetPostageLabel(LabelRequest LabelRequest)
        {
            return base.Channel.GetPostageLabel(LabelRequest);
        }
        
        public System.Threading.Tasks.Task<LabelRequestResponse> GetPostageLabelAsync(LabelRequest LabelRequest)
        {
            return base.Channel.GetPostageLabelAsync(LabelRequest);
        }
        
        public LabelRequestResponse GetPostageLabelXML(string LabelRequestXML)
        {
            return base.Channel.GetPostageLabelXML(LabelRequestXML);
        }
        
        public System.Threading.Tasks.Task<LabelRequestResponse> GetPostageLabelXMLAsync(string LabelRequestXML)
        {
            return base.Channel.GetPostageLabelXMLAsync(LabelRequestXML);
        }
        
        public GetVersionResults GetVersion()
        {
            return base.Channel.GetVersion();
        }
        
        public System.Threading.Tasks.Task<GetVersionResults> GetVersionAsync()
        {
            return base.Channel.GetVersionAsync();
        }
        
        public GetVersionResults GetVersionXML()
        {
            return base.Channel.GetVersionXML();
        }
        
        public System.Threading.Tasks.Task<GetVersionResults> GetVersionXMLAsync()
        {
            return base.Channel.GetVersionXMLAsync();
        }
        
        public UserSignUpResponse GetUserSignUp(UserSignUpRequest UserSignUpRequest)
        {
            return base.Channel.GetUserSignUp(UserSignUpRequest);
        }
        
        public System.Threading.Tasks.Task<UserSignUpResponse> GetUserSignUpAsync(UserSignUpRequest UserSignUpRequest)
        {
            return base.Channel.GetUserSignUpAsync(UserSignUpRequest);
        }
        
        public UserSignUpResponse GetUserSignUpXML(string UserSignUpRequestXML)
        {
            return base.Channel.GetUserSignUpXML(UserSignUpRequestXML);
        }
        
        public System.Threading.Tasks.Task<UserSignUpResponse> GetUserSignUpXMLAsync(string UserSignUpRequestXML)
        {
            return base.Channel.GetUserSignUpXMLAsync(UserSignUpRequestXML);
        }
        
        public ValidateAddressInfoResponse ValidateAddress(ValidateAddressInfoRequest ValidateAddressRequest)
        {
            return base.Channel.ValidateAddress(ValidateAddressRequest);
        }
        
        public System.Threading.Tasks.Task<ValidateAddressInfoResponse> ValidateAddressAsync(ValidateAddressInfoRequest ValidateAddressRequest)
        {
            return base.Channel.ValidateAddressAsync(ValidateAddressRequest);
        }
        
        public ValidateAddressInfoResponse ValidateAddressXML(string ValidateAddressRequestXML)
        {
            return base.Channel.ValidateAddressXML(ValidateAddressRequestXML);
        }
        
        public System.Threading.Tasks.Task<ValidateAddressInfoResponse> ValidateAddressXMLAsync(string ValidateAddressRequestXML)
        {
            return base.Channel.ValidateAddressXMLAsync(ValidateAddressRequestXML);
        }
        
        public VoidLabelResponse VoideVSLabel(VoidLabelRequest VoidLabelRequest)
        {
            return base.Channel.VoideVSLabel(VoidLabelRequest);
        }
        
        public System.Threading.Tasks.Task<VoidLabelResponse> VoideVSLabelAsync(VoidLabelRequest VoidLabelRequest)
        {
            return base.Channel.VoideVSLabelAsync(VoidLabelRequest);
        }
        
        public VoidLabelResponse VoideVSLabelXML(string VoidLabelRequestXML)
        {
            return base.Channel.VoideVSLabelXML(VoidLabelRequestXML);
        }
        
        public System.Threading.Tasks.Task<VoidLabelResponse> VoideVSLabelXMLAsync(string VoidLabelRequestXML)
        {
            return base.Channel.VoideVSLabelXMLAsync(VoidLabelRequestXML);
        }
        
        public AddCarrierResponse AddCarrier(AddCarrierRequest AddCarrierRequest)
        {
            return base.Channel.AddCarrier(AddCarrierRequest);
        }
        
        public System.Threading.Tasks.Task<AddCarrierResponse> AddCarrierAsync(AddCarrierRequest AddCarrierRequest)
        {
            return base.Channel.AddCarrierAsync(AddCarrierRequest);
        }
        
        public RecreditRequestResponse BuyPostage(RecreditRequest RecreditRequest)
        {
            return base.Channel.BuyPostage(RecreditRequest);
        }
        
        public System.Threading.Tasks.Task<RecreditRequestResponse> BuyPostageAsync(RecreditRequest RecreditRequest)
        {
            return base.Channel.BuyPostageAsync(RecreditRequest);
        }
        
        public RecreditRequestResponse BuyPostageXML(string RecreditRequestXML)
        {
            return base.Channel.BuyPostageXML(RecreditRequestXML);
        }
        
        public System.Threading.Tasks.Task<RecreditRequestResponse> BuyPostageXMLAsync(string RecreditRequestXML)
        {
            return base.Channel.BuyPostageXMLAsync(RecreditRequestXML);
        }
        
        public DdpRateResponse CalculateDdpRate(DdpRateRequest DdpRateRequest)
        {
            return base.Channel.CalculateDdpRate(DdpRateRequest);
        }
        
        public System.Threading.Tasks.Task<DdpRateResponse> CalculateDdpRateAsync(DdpRateRequest DdpRateRequest)
        {
            return base.Channel.CalculateDdpRateAsync(DdpRateRequest);
        }
        
        public DdpRateResponse CalculateDdpRateXML(string DdpRateRequestXML)
        {
            return base.Channel.CalculateDdpRateXML(DdpRateRequestXML);
        }
        
        public System.Threading.Tasks.Task<DdpRateResponse> CalculateDdpRateXMLAsync(string DdpRateRequestXML)
        {
            return base.Channel.CalculateDdpRateXMLAsync(DdpRateRequestXML);
        }
        
        public PostageRateResponse CalculatePostageRate(PostageRateRequest PostageRateRequest)
        {
            return base.Channel.CalculatePostageRate(PostageRateRequest);
        }
        
        public System.Threading.Tasks.Task<PostageRateResponse> CalculatePostageRateAsync(PostageRateRequest PostageRateRequest)
        {
            return base.Channel.CalculatePostageRateAsync(PostageRateRequest);
        }
        
        public PostageRateResponse CalculatePostageRateXML(string PostageRateRequestXML)
        {
            return base.Channel.CalculatePostageRateXML(PostageRateRequestXML);
        }
        
        public System.Threading.Tasks.Task<PostageRateResponse> CalculatePostageRateXMLAsync(string PostageRateRequestXML)
        {
            return base.Channel.CalculatePostageRateXMLAsync(PostageRateRequestXML);
        }
        
        public CreateNotificationSettingResult CreateNotificationSetting(CreateNotificationSettingRequest CreateNotificationSettingRequest)
        {
            return base.Channel.CreateNotificationSetting(CreateNotificationSettingRequest);
        }
        
        public System.Threading.Tasks.Task<CreateNotificationSettingResult> CreateNotificationSettingAsync(CreateNotificationSettingRequest CreateNotificationSettingRequest)
        {
            return base.Channel.CreateNotificationSettingAsync(CreateNotificationSettingRequest);
        }
        
        public CreateNotificationSettingResult CreateNotificationSettingRequestXML(string CreateNotificationSettingRequestXML1)
        {
            return base.Channel.CreateNotificationSettingRequestXML(CreateNotificationSettingRequestXML1);
        }
        
        public System.Threading.Tasks.Task<CreateNotificationSettingResult> CreateNotificationSettingRequestXMLAsync(string CreateNotificationSettingRequestXML)
        {
            return base.Channel.CreateNotificationSettingRequestXMLAsync(CreateNotificationSettingRequestXML);
        }
        
        public CreateShipmentNotificationResult CreateShipmentNotification(CreateShipmentNotificationRequest CreateShipmentNotificationRequest)
        {
            return base.Channel.CreateShipmentNotification(CreateShipmentNotificationRequest);
        }
        
        public System.Threading.Tasks.Task<CreateShipmentNotificationResult> CreateShipmentNotificationAsync(CreateShipmentNotificationRequest CreateShipmentNotificationRequest)
        {
            return base.Channel.CreateShipmentNotificationAsync(CreateShipmentNotificationRequest);
        }
        
        public CreateShipmentNotificationResult CreateShipmentNotificationRequestXML(string CreateShipmentNotificationRequestXML1)
        {
            return base.Channel.CreateShipmentNotificationRequestXML(CreateShipmentNotificationRequestXML1);
        }
        
        public System.Threading.Tasks.Task<CreateShipmentNotificationResult> CreateShipmentNotificationRequestXMLAsync(string CreateShipmentNotificationRequestXML)
        {
            return base.Channel.CreateShipmentNotificationRequestXMLAsync(CreateShipmentNotificationRequestXML);
        }
        
        public DeleteNotificationSettingResult DeleteNotificationSetting(DeleteNotificationSettingRequest DeleteNotificationSettingRequest)
        {
            return base.Channel.DeleteNotificationSetting(DeleteNotificationSettingRequest);
        }
        
        public System.Threading.Tasks.Task<DeleteNotificationSettingResult> DeleteNotificationSettingAsync(DeleteNotificationSettingRequest DeleteNotificationSettingRequest)
        {
            return base.Channel.DeleteNotificationSettingAsync(DeleteNotificationSettingRequest);
        }
        
        public DeleteNotificationSettingResult DeleteNotificationSettingXML(string DeleteNotificationSettingRequestXML)
        {
            return base.Channel.DeleteNotificationSettingXML(DeleteNotificationSettingRequestXML);
        }
        
        public System.Threading.Tasks.Task<DeleteNotificationSettingResult> DeleteNotificationSettingXMLAsync(string DeleteNotificationSettingRequestXML)
        {
            return base.Channel.DeleteNotificationSettingXMLAsync(DeleteNotificationSettingRequestXML);
        }
        
        public DeleteBrandingResult DeleteBranding(DeleteBrandingRequest DeleteBrandingRequest)
        {
            return base.Channel.DeleteBranding(DeleteBrandingRequest);
        }
        
        public System.Threading.Tasks.Task<DeleteBrandingResult> DeleteBrandingAsync(DeleteBrandingRequest DeleteBrandingRequest)
        {
            return base.Channel.DeleteBrandingAsync(DeleteBrandingRequest);
        }
        
        public DeleteBrandingResult DeleteBrandingXML(string DeleteBrandingRequestXML)
        {
            return base.Channel.DeleteBrandingXML(DeleteBrandingRequestXML);
        }
        
        public System.Threading.Tasks.Task<DeleteBrandingResult> DeleteBrandingXMLAsync(string DeleteBrandingRequestXML)
        {
            return base.Channel.DeleteBrandingXMLAsync(DeleteBrandingRequestXML);
        }
        
        public GetUrlResult GetUrl(GetUrlRequest GetUrlRequest)
        {
            return base.Channel.GetUrl(GetUrlRequest);
        }
        
        public System.Threading.Tasks.Task<GetUrlResult> GetUrlAsync(GetUrlRequest GetUrlRequest)
        {
            return base.Channel.GetUrlAsync(GetUrlRequest);
        }
        
        public GetUrlResult GetUrlXML(string GetUrlRequestXML)
        {
            return base.Channel.GetUrlXML(GetUrlRequestXML);
        }
        
        public System.Threading.Tasks.Task<GetUrlResult> GetUrlXMLAsync(string GetUrlRequestXML)
        {
            return base.Channel.GetUrlXMLAsync(GetUrlRequestXML);
        }
        
        public GetNotificationSettingResult GetNotificationSetting(GetNotificationSettingRequest GetNotificationSettingRequest)
        {
            return base.Channel.GetNotificationSetting(GetNotificationSettingRequest);
        }
        
        public System.Threading.Tasks.Task<GetNotificationSettingResult> GetNotificationSettingAsync(GetNotificationSettingRequest GetNotificationSettingRequest)
        {
            return base.Channel.GetNotificationSettingAsync(GetNotificationSettingRequest);
        }
        
        public GetNotificationSettingResult GetNotificationSettingXML(string GetNotificationSettingRequestXML)
        {
            return base.Channel.GetNotificationSettingXML(GetNotificationSettingRequestXML);
        }
        
        public System.Threading.Tasks.Task<GetNotificationSettingResult> GetNotificationSettingXMLAsync(string GetNotificationSettingRequestXML)
        {
            return base.Channel.GetNotificationSettingXMLAsync(GetNotificationSettingRequestXML);
        }
        
        public UpdateNotificationSettingResult UpdateNotificationSetting(UpdateNotificationSettingRequest UpdateNotificationSettingRequest)
        {
            return base.Channel.UpdateNotificationSetting(UpdateNotificationSettingRequest);
        }
        
        public System.Threading.Tasks.Task<UpdateNotificationSettingResult> UpdateNotificationSettingAsync(UpdateNotificationSettingRequest UpdateNotificationSettingRequest)
        {
            return base.Channel.UpdateNotificationSettingAsync(UpdateNotificationSettingRequest);
        }
        
        public UpdateNotificationSettingResult UpdateNotificationSettingXML(string UpdateNotificationSettingRequestXML)
        {
            return base.Channel.UpdateNotificationSettingXML(UpdateNotificationSettingRequestXML);
        }
        
        public System.Threading.Tasks.Task<UpdateNotificationSettingResult> UpdateNotificationSettingXMLAsync(string UpdateNotificationSettingRequestXML)
        {
            return base.Channel.UpdateNotificationSettingXMLAsync(UpdateNotificationSettingRequestXML);
        }
        
        public UpdateBrandingResult UpdateBranding(UpdateBrandingRequest UpdateBrandingRequest)
        {
            return base.Channel.UpdateBranding(UpdateBrandingRequest);
        }
        
        public System.Threading.Tasks.Task<UpdateBrandingResult> UpdateBrandingAsync(UpdateBrandingRequest UpdateBrandingRequest)
        {
            return base.Channel.UpdateBrandingAsync(UpdateBrandingRequest);
        }
        
        public UpdateBrandingResult UpdateBrandingXML(string UpdateBrandingRequestXML)
        {
            return base.Channel.UpdateBrandingXML(UpdateBrandingRequestXML);
        }
        
        public System.Threading.Tasks.Task<UpdateBrandingResult> UpdateBrandingXMLAsync(string UpdateBrandingRequestXML)
        {
            return base.Channel.UpdateBrandingXMLAsync(UpdateBrandingRequestXML);
        }
        
        public GetBrandingResult GetBranding(GetBrandingRequest GetBrandingRequest)
        {
            return base.Channel.GetBranding(GetBrandingRequest);
        }
        
        public System.Threading.Tasks.Task<GetBrandingResult> GetBrandingAsync(GetBrandingRequest GetBrandingRequest)
        {
            return base.Channel.GetBrandingAsync(GetBrandingRequest);
        }
        
        public GetBrandingResult GetBrandingXML(string GetBrandingRequestXML)
        {
            return base.Channel.GetBrandingXML(GetBrandingRequestXML);
        }
        
        public System.Threading.Tasks.Task<GetBrandingResult> GetBrandingXMLAsync(string GetBrandingRequestXML)
        {
            return base.Channel.GetBrandingXMLAsync(GetBrandingRequestXML);
        }
        
        public DeleteCarrierResponse DeleteCarrier(DeleteCarrierRequest DeleteCarrierRequest)
        {
            return base.Channel.DeleteCarrier(DeleteCarrierRequest);
        }
        
        public System.Threading.Tasks.Task<DeleteCarrierResponse> DeleteCarrierAsync(DeleteCarrierRequest DeleteCarrierRequest)
        {
            return base.Channel.DeleteCarrierAsync(DeleteCarrierRequest);
        }
        
        public GetExtraServiceRateResponse GetExtraServiceRates(GetExtraServiceRatesRequest GetExtraServiceRatesRequest)
        {
            return base.Channel.GetExtraServiceRates(GetExtraServiceRatesRequest);
        }
        
        public System.Threading.Tasks.Task<GetExtraServiceRateResponse> GetExtraServiceRatesAsync(GetExtraServiceRatesRequest GetExtraServiceRatesRequest)
        {
            return base.Channel.GetExtraServiceRatesAsync(GetExtraServiceRatesRequest);
        }
        
        public GetExtraServiceRateResponse GetExtraServiceRatesXML(string GetExtraServiceRatesRequestXML)
        {
            return base.Channel.GetExtraServiceRatesXML(GetExtraServiceRatesRequestXML);
        }
        
        public System.Threading.Tasks.Task<GetExtraServiceRateResponse> GetExtraServiceRatesXMLAsync(string GetExtraServiceRatesRequestXML)
        {
            return base.Channel.GetExtraServiceRatesXMLAsync(GetExtraServiceRatesRequestXML);
        }

        public LabelNumberResponse GetPicNumber(PicNumberRequest PicNumberRequest)
        {
            return base.Channel.GetPicNumber(PicNumberRequest);
        }

        public System.Threading.Tasks.Task<LabelNumberResponse> GetPicNumberAsync(PicNumberRequest PicNumberRequest)
        {
            return base.Channel.GetPicNumberAsync(PicNumberRequest);
        }

        public LabelNumberResponse GetPicNumberXml(string PicNumberRequestXml)
        {
            return base.Channel.GetPicNumberXml(PicNumberRequestXml);
        }

        public System.Threading.Tasks.Task<LabelNumberResponse> GetPicNumberXmlAsync(string PicNumberRequestXml)
        {
            return base.Channel.GetPicNumberXmlAsync(PicNumberRequestXml);
        }

        public CreateBrandingResult CreateBranding(CreateBrandingRequest CreateBrandingRequest)
        {
            return base.Channel.CreateBranding(CreateBrandingRequest);
        }

        public System.Threading.Tasks.Task<CreateBrandingResult> CreateBrandingAsync(CreateBrandingRequest CreateBrandingRequest)
        {
            return base.Channel.CreateBrandingAsync(CreateBrandingRequest);
        }

        public CreateBrandingResult CreateBrandingXML(string CreateBrandingRequestXML)
        {
            return base.Channel.CreateBrandingXML(CreateBrandingRequestXML);
        }

        public System.Threading.Tasks.Task<CreateBrandingResult> CreateBrandingXMLAsync(string CreateBrandingRequestXML)
        {
            return base.Channel.CreateBrandingXMLAsync(CreateBrandingRequestXML);
        }

        public PackagePickupListResponse GetPackagePickupList(PackagePickupListRequest PackagePickupListRequest)
        {
            return base.Channel.GetPackagePickupList(PackagePickupListRequest);
        }

        public System.Threading.Tasks.Task<PackagePickupListResponse> GetPackagePickupListAsync(PackagePickupListRequest PackagePickupListRequest)
        {
            return base.Channel.GetPackagePickupListAsync(PackagePickupListRequest);
        }

        public PackagePickupListResponse GetPackagePickupListXML(string PackagePickupListRequestXML)
        {
            return base.Channel.GetPackagePickupListXML(PackagePickupListRequestXML);
        }

        public System.Threading.Tasks.Task<PackagePickupListResponse> GetPackagePickupListXMLAsync(string PackagePickupListRequestXML)
        {
            return base.Channel.GetPackagePickupListXMLAsync(PackagePickupListRequestXML);
        }

        public SetAccountFeatureOptInResult SetAccountFeatureOptIn(SetAccountFeatureOptInRequest SetAccountFeatureOptInRequest)
        {
            return base.Channel.SetAccountFeatureOptIn(SetAccountFeatureOptInRequest);
        }
        
        public System.Threading.Tasks.Task<SetAccountFeatureOptInResult> SetAccountFeatureOptInAsync(SetAccountFeatureOptInRequest SetAccountFeatureOptInRequest)
        {
            return base.Channel.SetAccountFeatureOptInAsync(SetAccountFeatureOptInRequest);
        }
        
        public SetAccountFeatureOptInResult SetAccountFeatureOptInXML(string SetAccountFeatureOptInRequestXML)
        {
            return base.Channel.SetAccountFeatureOptInXML(SetAccountFeatureOptInRequestXML);
        }
        
        public System.Threading.Tasks.Task<SetAccountFeatureOptInResult> SetAccountFeatureOptInXMLAsync(string SetAccountFeatureOptInRequestXML)
        {
            return base.Channel.SetAccountFeatureOptInXMLAsync(SetAccountFeatureOptInRequestXML);
        }
        
        public UpdatePaymentInfoResponse UpdatePaymentInformation(UpdatePaymentInfoRequest UpdatePaymentInfoRequest)
        {
            return base.Channel.UpdatePaymentInformation(UpdatePaymentInfoRequest);
        }
        
        public System.Threading.Tasks.Task<UpdatePaymentInfoResponse> UpdatePaymentInformationAsync(UpdatePaymentInfoRequest UpdatePaymentInfoRequest)
        {
            return base.Channel.UpdatePaymentInformationAsync(UpdatePaymentInfoRequest);
        }
        
        public UpdatePaymentInfoResponse UpdatePaymentInformationXML(string UpdatePaymentInfoRequestXML)
        {
            return base.Channel.UpdatePaymentInformationXML(UpdatePaymentInfoRequestXML);
        }
        
        public System.Threading.Tasks.Task<UpdatePaymentInfoResponse> UpdatePaymentInformationXMLAsync(string UpdatePaymentInfoRequestXML)
        {
            return base.Channel.UpdatePaymentInformationXMLAsync(UpdatePaymentInfoRequestXML);
        }
        
        public ChangePassPhraseRequestResponse ChangePassPhrase(ChangePassPhraseRequest ChangePassPhraseRequest)
        {
            return base.Channel.ChangePassPhrase(ChangePassPhraseRequest);
        }
        
        public System.Threading.Tasks.Task<ChangePassPhraseRequestResponse> ChangePassPhraseAsync(ChangePassPhraseRequest ChangePassPhraseRequest)
        {
            return base.Channel.ChangePassPhraseAsync(ChangePassPhraseRequest);
        }
        
        public ChangePassPhraseRequestResponse ChangePassPhraseXML(string ChangePassPhraseRequestXML)
        {
            return base.Channel.ChangePassPhraseXML(ChangePassPhraseRequestXML);
        }
        
        public System.Threading.Tasks.Task<ChangePassPhraseRequestResponse> ChangePassPhraseXMLAsync(string ChangePassPhraseRequestXML)
        {
            return base.Channel.ChangePassPhraseXMLAsync(ChangePassPhraseRequestXML);
        }
        
        public PostageRatesResponse CalculatePostageRates(PostageRatesRequest PostageRatesRequest)
        {
            return base.Channel.CalculatePostageRates(PostageRatesRequest);
        }
        
        public System.Threading.Tasks.Task<PostageRatesResponse> CalculatePostageRatesAsync(PostageRatesRequest PostageRatesRequest)
        {
            return base.Channel.CalculatePostageRatesAsync(PostageRatesRequest);
        }
        
        public PostageRatesResponse CalculatePostageRatesXML(string PostageRatesRequestXML)
        {
            return base.Channel.CalculatePostageRatesXML(PostageRatesRequestXML);
        }
        
        public System.Threading.Tasks.Task<PostageRatesResponse> CalculatePostageRatesXMLAsync(string PostageRatesRequestXML)
        {
            return base.Channel.CalculatePostageRatesXMLAsync(PostageRatesRequestXML);
        }
        
        public SetPendingCloseAccountResponse CloseAccount(CloseAccountRequest CloseAccountRequest)
        {
            return base.Channel.CloseAccount(CloseAccountRequest);
        }
        
        public System.Threading.Tasks.Task<SetPendingCloseAccountResponse> CloseAccountAsync(CloseAccountRequest CloseAccountRequest)
        {
            return base.Channel.CloseAccountAsync(CloseAccountRequest);
        }
        
        public SetPendingCloseAccountResponse CloseAccountXML(string CloseAccountRequestXML)
        {
            return base.Channel.CloseAccountXML(CloseAccountRequestXML);
        }
        
        public System.Threading.Tasks.Task<SetPendingCloseAccountResponse> CloseAccountXMLAsync(string CloseAccountRequestXML)
        {
            return base.Channel.CloseAccountXMLAsync(CloseAccountRequestXML);
        }
        
        public DhlgmManifestResponse CreateDhlgmManifest(CreateDhlgmManifestRequest CreateDhlgmManifestRequest)
        {
            return base.Channel.CreateDhlgmManifest(CreateDhlgmManifestRequest);
        }
        
        public System.Threading.Tasks.Task<DhlgmManifestResponse> CreateDhlgmManifestAsync(CreateDhlgmManifestRequest CreateDhlgmManifestRequest)
        {
            return base.Channel.CreateDhlgmManifestAsync(CreateDhlgmManifestRequest);
        }
        
        public DhlgmManifestResponse CreateDhlgmManifestXML(string CreateDhlgmManifestRequestXML)
        {
            return base.Channel.CreateDhlgmManifestXML(CreateDhlgmManifestRequestXML);
        }
        
        public System.Threading.Tasks.Task<DhlgmManifestResponse> CreateDhlgmManifestXMLAsync(string CreateDhlgmManifestRequestXML)
        {
            return base.Channel.CreateDhlgmManifestXMLAsync(CreateDhlgmManifestRequestXML);
        }
        
        public PackageStatusResponse StatusRequest(PackageStatusRequest PackageStatusRequest)
        {
            return base.Channel.StatusRequest(PackageStatusRequest);
        }
        
        public System.Threading.Tasks.Task<PackageStatusResponse> StatusRequestAsync(PackageStatusRequest PackageStatusRequest)
        {
            return base.Channel.StatusRequestAsync(PackageStatusRequest);
        }
        
        public PackageStatusResponse StatusRequestXML(string PackageStatusRequestXML)
        {
            return base.Channel.StatusRequestXML(PackageStatusRequestXML);
        }
        
        public System.Threading.Tasks.Task<PackageStatusResponse> StatusRequestXMLAsync(string PackageStatusRequestXML)
        {
            return base.Channel.StatusRequestXMLAsync(PackageStatusRequestXML);
        }
        
        public RetailAccountsResponse GetRetailAccounts(RetailAccountsRequest RetailAccountsRequest)
        {
            return base.Channel.GetRetailAccounts(RetailAccountsRequest);
        }
        
        public System.Threading.Tasks.Task<RetailAccountsResponse> GetRetailAccountsAsync(RetailAccountsRequest RetailAccountsRequest)
        {
            return base.Channel.GetRetailAccountsAsync(RetailAccountsRequest);
        }
        
        public RetailAccountsResponse GetRetailAccountsXML(string RetailAccountsRequestXML)
        {
            return base.Channel.GetRetailAccountsXML(RetailAccountsRequestXML);
        }
        
        public System.Threading.Tasks.Task<RetailAccountsResponse> GetRetailAccountsXMLAsync(string RetailAccountsRequestXML)
        {
            return base.Channel.GetRetailAccountsXMLAsync(RetailAccountsRequestXML);
        }
        
        public TransactionsListingResponse GetTransactionsListing(GetTransactionsListingRequest GetTransactionsListingRequest)
        {
            return base.Channel.GetTransactionsListing(GetTransactionsListingRequest);
        }
        
        public System.Threading.Tasks.Task<TransactionsListingResponse> GetTransactionsListingAsync(GetTransactionsListingRequest GetTransactionsListingRequest)
        {
            return base.Channel.GetTransactionsListingAsync(GetTransactionsListingRequest);
        }
        
        public TransactionsListingResponse GetTransactionsListingXML(string GetTransactionsListingRequestXML)
        {
            return base.Channel.GetTransactionsListingXML(GetTransactionsListingRequestXML);
        }
        
        public System.Threading.Tasks.Task<TransactionsListingResponse> GetTransactionsListingXMLAsync(string GetTransactionsListingRequestXML)
        {
            return base.Channel.GetTransactionsListingXMLAsync(GetTransactionsListingRequestXML);
        }

        public PackagePickupChangeResponse GetPackagePickupChange(PackagePickupChangeRequest PackagePickupChangeRequest)
        {
            return base.Channel.GetPackagePickupChange(PackagePickupChangeRequest);
        }
        
        public System.Threading.Tasks.Task<PackagePickupChangeResponse> GetPackagePickupChangeAsync(PackagePickupChangeRequest PackagePickupChangeRequest)
        {
            return base.Channel.GetPackagePickupChangeAsync(PackagePickupChangeRequest);
        }
        
        public PackagePickupChangeResponse GetPackagePickupChangeXML(string PackagePickupChangeRequestXML)
        {
            return base.Channel.GetPackagePickupChangeXML(PackagePickupChangeRequestXML);
        }
        
        public System.Threading.Tasks.Task<PackagePickupChangeResponse> GetPackagePickupChangeXMLAsync(string PackagePickupChangeRequestXML)
        {
            return base.Channel.GetPackagePickupChangeXMLAsync(PackagePickupChangeRequestXML);
        }
        
        public PackagePickupAvailabilityResponse GetPackagePickupAvailability(PackagePickupAvailabilityRequest PackagePickupAvailabilityRequest)
        {
            return base.Channel.GetPackagePickupAvailability(PackagePickupAvailabilityRequest);
        }
        
        public System.Threading.Tasks.Task<PackagePickupAvailabilityResponse> GetPackagePickupAvailabilityAsync(PackagePickupAvailabilityRequest PackagePickupAvailabilityRequest)
        {
            return base.Channel.GetPackagePickupAvailabilityAsync(PackagePickupAvailabilityRequest);
        }
        
        public PackagePickupAvailabilityResponse GetPackagePickupAvailabilityXML(string PackagePickupAvailabilityRequestXML)
        {
            return base.Channel.GetPackagePickupAvailabilityXML(PackagePickupAvailabilityRequestXML);
        }
        
        public System.Threading.Tasks.Task<PackagePickupAvailabilityResponse> GetPackagePickupAvailabilityXMLAsync(string PackagePickupAvailabilityRequestXML)
        {
            return base.Channel.GetPackagePickupAvailabilityXMLAsync(PackagePickupAvailabilityRequestXML);
        }
        
        public PackagePickupResponse GetPackagePickup(PackagePickupRequest PackagePickupRequest)
        {
            return base.Channel.GetPackagePickup(PackagePickupRequest);
        }
        
        public System.Threading.Tasks.Task<PackagePickupResponse> GetPackagePickupAsync(PackagePickupRequest PackagePickupRequest)
        {
            return base.Channel.GetPackagePickupAsync(PackagePickupRequest);
        }
        
        public PackagePickupResponse GetPackagePickupXML(string PackagePickupRequestXML)
        {
            return base.Channel.GetPackagePickupXML(PackagePickupRequestXML);
        }
        
        public System.Threading.Tasks.Task<PackagePickupResponse> GetPackagePickupXMLAsync(string PackagePickupRequestXML)
        {
            return base.Channel.GetPackagePickupXMLAsync(PackagePickupRequestXML);
        }
    }
}
