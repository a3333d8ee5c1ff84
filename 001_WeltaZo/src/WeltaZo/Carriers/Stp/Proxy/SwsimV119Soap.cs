#pragma warning disable 1591

namespace WeltaZo.Carriers.Stp.Proxy {
    using System;
    using System.Xml.Serialization;
    using System.Xml.Schema;
    using System.Web.Services;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using System.CodeDom.Compiler;
    
    
    [System.ServiceModel.ServiceContractAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", ConfigurationName = "SwsimV119Soap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface SwsimV119Soap {
        
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetRates", ReplyAction="*")]
        GetRatesResponse GetRates(GetRatesRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetRates", ReplyAction="*")]
        System.Threading.Tasks.Task<GetRatesResponse> GetRatesAsync(GetRatesRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateIndicium", ReplyAction="*")]
        CreateIndiciumResponse CreateIndicium(CreateIndiciumRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateIndicium", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateIndiciumResponse> CreateIndiciumAsync(CreateIndiciumRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateEnvelopeIndicium", ReplyAction="*")]
        CreateEnvelopeIndiciumResponse CreateEnvelopeIndicium(CreateEnvelopeIndiciumRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateEnvelopeIndicium", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateEnvelopeIndiciumResponse> CreateEnvelopeIndiciumAsync(CreateEnvelopeIndiciumRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateMailingLabelIndicia", ReplyAction="*")]
        CreateMailingLabelIndiciaResponse CreateMailingLabelIndicia(CreateMailingLabelIndiciaRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateMailingLabelIndicia", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateMailingLabelIndiciaResponse> CreateMailingLabelIndiciaAsync(CreateMailingLabelIndiciaRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateNetStampsIndicia", ReplyAction="*")]
        CreateNetStampsIndiciaResponse CreateNetStampsIndicia(CreateNetStampsIndiciaRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateNetStampsIndicia", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateNetStampsIndiciaResponse> CreateNetStampsIndiciaAsync(CreateNetStampsIndiciaRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateNotificationSetting", ReplyAction="*")]
        CreateNotificationSettingResponse CreateNotificationSetting(CreateNotificationSettingRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateNotificationSetting", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateNotificationSettingResponse> CreateNotificationSettingAsync(CreateNotificationSettingRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ModifyNotificationSetting", ReplyAction="*")]
        ModifyNotificationSettingResponse ModifyNotificationSetting(ModifyNotificationSettingRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ModifyNotificationSetting", ReplyAction="*")]
        System.Threading.Tasks.Task<ModifyNotificationSettingResponse> ModifyNotificationSettingAsync(ModifyNotificationSettingRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateBranding", ReplyAction="*")]
        CreateBrandingResponse CreateBranding(CreateBrandingRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateBranding", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateBrandingResponse> CreateBrandingAsync(CreateBrandingRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ModifyBranding", ReplyAction="*")]
        ModifyBrandingResponse ModifyBranding(ModifyBrandingRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ModifyBranding", ReplyAction="*")]
        System.Threading.Tasks.Task<ModifyBrandingResponse> ModifyBrandingAsync(ModifyBrandingRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetURL", ReplyAction="*")]
        GetURLResponse GetURL(GetURLRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetURL", ReplyAction="*")]
        System.Threading.Tasks.Task<GetURLResponse> GetURLAsync(GetURLRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/AddCarrier", ReplyAction="*")]
        AddCarrierResponse AddCarrier(AddCarrierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/AddCarrier", ReplyAction="*")]
        System.Threading.Tasks.Task<AddCarrierResponse> AddCarrierAsync(AddCarrierRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/DeleteCarrier", ReplyAction="*")]
        DeleteCarrierResponse DeleteCarrier(DeleteCarrierRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/DeleteCarrier", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteCarrierResponse> DeleteCarrierAsync(DeleteCarrierRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/TrackShipment", ReplyAction="*")]
        TrackShipmentResponse TrackShipment(TrackShipmentRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/TrackShipment", ReplyAction="*")]
        System.Threading.Tasks.Task<TrackShipmentResponse> TrackShipmentAsync(TrackShipmentRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ModifyCarrierPickup", ReplyAction="*")]
        ModifyCarrierPickupResponse ModifyCarrierPickup(ModifyCarrierPickupRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ModifyCarrierPickup", ReplyAction="*")]
        System.Threading.Tasks.Task<ModifyCarrierPickupResponse> ModifyCarrierPickupAsync(ModifyCarrierPickupRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ScheduleCarrierPickup", ReplyAction="*")]
        ScheduleCarrierPickupResponse ScheduleCarrierPickup(ScheduleCarrierPickupRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ScheduleCarrierPickup", ReplyAction="*")]
        System.Threading.Tasks.Task<ScheduleCarrierPickupResponse> ScheduleCarrierPickupAsync(ScheduleCarrierPickupRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CheckCarrierPickupAvailability", ReplyAction="*")]
        CheckCarrierPickupAvailabilityResponse CheckCarrierPickupAvailability(CheckCarrierPickupAvailabilityRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CheckCarrierPickupAvailability", ReplyAction="*")]
        System.Threading.Tasks.Task<CheckCarrierPickupAvailabilityResponse> CheckCarrierPickupAvailabilityAsync(CheckCarrierPickupAvailabilityRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CancelCarrierPickup", ReplyAction="*")]
        CancelCarrierPickupResponse CancelCarrierPickup(CancelCarrierPickupRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CancelCarrierPickup", ReplyAction="*")]
        System.Threading.Tasks.Task<CancelCarrierPickupResponse> CancelCarrierPickupAsync(CancelCarrierPickupRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateManifest", ReplyAction="*")]
        CreateManifestResponse CreateManifest(CreateManifestRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateManifest", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateManifestResponse> CreateManifestAsync(CreateManifestRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetNotificationSettings", ReplyAction="*")]
        GetNotificationSettingsResponse GetNotificationSettings(GetNotificationSettingsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetNotificationSettings", ReplyAction="*")]
        System.Threading.Tasks.Task<GetNotificationSettingsResponse> GetNotificationSettingsAsync(GetNotificationSettingsRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/DeleteNotificationSetting", ReplyAction="*")]
        DeleteNotificationSettingResponse DeleteNotificationSetting(DeleteNotificationSettingRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/DeleteNotificationSetting", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteNotificationSettingResponse> DeleteNotificationSettingAsync(DeleteNotificationSettingRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/RegisterAccount", ReplyAction="*")]
        RegisterAccountResponse RegisterAccount(RegisterAccountRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/RegisterAccount", ReplyAction="*")]
        System.Threading.Tasks.Task<RegisterAccountResponse> RegisterAccountAsync(RegisterAccountRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/AddImage", ReplyAction="*")]
        AddImageResponse AddImage(AddImageRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/AddImage", ReplyAction="*")]
        System.Threading.Tasks.Task<AddImageResponse> AddImageAsync(AddImageRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetBranding", ReplyAction="*")]
        GetBrandingResponse GetBranding(GetBrandingRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetBranding", ReplyAction="*")]
        System.Threading.Tasks.Task<GetBrandingResponse> GetBrandingAsync(GetBrandingRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/DeleteBranding", ReplyAction="*")]
        DeleteBrandingResponse DeleteBranding(DeleteBrandingRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/DeleteBranding", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteBrandingResponse> DeleteBrandingAsync(DeleteBrandingRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ReprintIndicium", ReplyAction="*")]
        ReprintIndiciumResponse ReprintIndicium(ReprintIndiciumRequest indiciumRequest);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ReprintIndicium", ReplyAction="*")]
        System.Threading.Tasks.Task<ReprintIndiciumResponse> ReprintIndiciumAsync(ReprintIndiciumRequest indiciumRequest);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateClaim", ReplyAction="*")]
        CreateClaimResponse CreateClaim(CreateClaimRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CreateClaim", ReplyAction="*")]
        System.Threading.Tasks.Task<CreateClaimResponse> CreateClaimAsync(CreateClaimRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetShipmentList", ReplyAction="*")]
        GetShipmentListResponse GetShipmentList(GetShipmentListRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetShipmentList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetShipmentListResponse> GetShipmentListAsync(GetShipmentListRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/StartAccountVerification", ReplyAction="*")]
        StartAccountVerificationResponse StartAccountVerification(StartAccountVerificationRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/StartAccountVerification", ReplyAction="*")]
        System.Threading.Tasks.Task<StartAccountVerificationResponse> StartAccountVerificationAsync(StartAccountVerificationRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/FinishAccountVerification", ReplyAction="*")]
        FinishAccountVerificationResponse FinishAccountVerification(FinishAccountVerificationRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/FinishAccountVerification", ReplyAction="*")]
        System.Threading.Tasks.Task<FinishAccountVerificationResponse> FinishAccountVerificationAsync(FinishAccountVerificationRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/AddUserPaymentMethod", ReplyAction="*")]
        AddUserPaymentMethodResponse AddUserPaymentMethod(AddUserPaymentMethodRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/AddUserPaymentMethod", ReplyAction="*")]
        System.Threading.Tasks.Task<AddUserPaymentMethodResponse> AddUserPaymentMethodAsync(AddUserPaymentMethodRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/DeleteUserPaymentMethod", ReplyAction="*")]
        DeleteUserPaymentMethodResponse DeleteUserPaymentMethod(DeleteUserPaymentMethodRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/DeleteUserPaymentMethod", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteUserPaymentMethodResponse> DeleteUserPaymentMethodAsync(DeleteUserPaymentMethodRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ListPaymentMethods", ReplyAction="*")]
        ListPaymentMethodsResponse ListPaymentMethods(ListPaymentMethodsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ListPaymentMethods", ReplyAction="*")]
        System.Threading.Tasks.Task<ListPaymentMethodsResponse> ListPaymentMethodsAsync(ListPaymentMethodsRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ChangeDefaultPaymentMethod", ReplyAction="*")]
        ChangeDefaultPaymentMethodResponse ChangeDefaultPaymentMethod(ChangeDefaultPaymentMethodRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ChangeDefaultPaymentMethod", ReplyAction="*")]
        System.Threading.Tasks.Task<ChangeDefaultPaymentMethodResponse> ChangeDefaultPaymentMethodAsync(ChangeDefaultPaymentMethodRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/RecoverUsername", ReplyAction="*")]
        void RecoverUsername(string EmailAddress, string Reserved);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/RecoverUsername", ReplyAction="*")]
        System.Threading.Tasks.Task RecoverUsernameAsync(string EmailAddress, string Reserved);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/PurchasePostage", ReplyAction="*")]
        PurchasePostageResponse PurchasePostage(PurchasePostageRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/PurchasePostage", ReplyAction="*")]
        System.Threading.Tasks.Task<PurchasePostageResponse> PurchasePostageAsync(PurchasePostageRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/AuthenticateBridgeAuthenticator", ReplyAction="*")]
        AuthenticateBridgeAuthenticatorResponse AuthenticateBridgeAuthenticator(AuthenticateBridgeAuthenticatorRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/AuthenticateBridgeAuthenticator", ReplyAction="*")]
        System.Threading.Tasks.Task<AuthenticateBridgeAuthenticatorResponse> AuthenticateBridgeAuthenticatorAsync(AuthenticateBridgeAuthenticatorRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetImageList", ReplyAction="*")]
        GetImageListResponse GetImageList(GetImageListRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetImageList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetImageListResponse> GetImageListAsync(GetImageListRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/DeleteImage", ReplyAction="*")]
        DeleteImageResponse DeleteImage(DeleteImageRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/DeleteImage", ReplyAction="*")]
        System.Threading.Tasks.Task<DeleteImageResponse> DeleteImageAsync(DeleteImageRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetCarrierPickupList", ReplyAction="*")]
        GetCarrierPickupListResponse GetCarrierPickupList(GetCarrierPickupListRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetCarrierPickupList", ReplyAction="*")]
        System.Threading.Tasks.Task<GetCarrierPickupListResponse> GetCarrierPickupListAsync(GetCarrierPickupListRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CancelAccount", ReplyAction="*")]
        CancelAccountResponse CancelAccount(CancelAccountRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CancelAccount", ReplyAction="*")]
        System.Threading.Tasks.Task<CancelAccountResponse> CancelAccountAsync(CancelAccountRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CleanseAddress", ReplyAction="*")]
        CleanseAddressResponse CleanseAddress(CleanseAddressRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CleanseAddress", ReplyAction="*")]
        System.Threading.Tasks.Task<CleanseAddressResponse> CleanseAddressAsync(CleanseAddressRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/PriceOrder", ReplyAction="*")]
        PriceOrderResponse PriceOrder(PriceOrderRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/PriceOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<PriceOrderResponse> PriceOrderAsync(PriceOrderRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/PlaceOrder", ReplyAction="*")]
        PlaceOrderResponse PlaceOrder(PlaceOrderRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/PlaceOrder", ReplyAction="*")]
        System.Threading.Tasks.Task<PlaceOrderResponse> PlaceOrderAsync(PlaceOrderRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetShipmentListByToken", ReplyAction="*")]
        GetShipmentListByTokenResponse GetShipmentListByToken(GetShipmentListByTokenRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetShipmentListByToken", ReplyAction="*")]
        System.Threading.Tasks.Task<GetShipmentListByTokenResponse> GetShipmentListByTokenAsync(GetShipmentListByTokenRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ChangePlan", ReplyAction="*")]
        ChangePlanResponse ChangePlan(ChangePlanRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ChangePlan", ReplyAction="*")]
        System.Threading.Tasks.Task<ChangePlanResponse> ChangePlanAsync(ChangePlanRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetBalanceHistory", ReplyAction="*")]
        GetBalanceHistoryResponse GetBalanceHistory(GetBalanceHistoryRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetBalanceHistory", ReplyAction="*")]
        System.Threading.Tasks.Task<GetBalanceHistoryResponse> GetBalanceHistoryAsync(GetBalanceHistoryRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetBalanceHistoryByToken", ReplyAction="*")]
        GetBalanceHistoryByTokenResponse GetBalanceHistoryByToken(GetBalanceHistoryByTokenRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetBalanceHistoryByToken", ReplyAction="*")]
        System.Threading.Tasks.Task<GetBalanceHistoryByTokenResponse> GetBalanceHistoryByTokenAsync(GetBalanceHistoryByTokenRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CancelIndicium", ReplyAction="*")]
        CancelIndiciumResponse CancelIndicium(CancelIndiciumRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/CancelIndicium", ReplyAction="*")]
        System.Threading.Tasks.Task<CancelIndiciumResponse> CancelIndiciumAsync(CancelIndiciumRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/SetCodeWords", ReplyAction="*")]
        SetCodeWordsResponse SetCodeWords(SetCodeWordsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/SetCodeWords", ReplyAction="*")]
        System.Threading.Tasks.Task<SetCodeWordsResponse> SetCodeWordsAsync(SetCodeWordsRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/SetAutoBuy", ReplyAction="*")]
        SetAutoBuyResponse SetAutoBuy(SetAutoBuyRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/SetAutoBuy", ReplyAction="*")]
        System.Threading.Tasks.Task<SetAutoBuyResponse> SetAutoBuyAsync(SetAutoBuyRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="CodeWords")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/EnumCodeWordTypes", ReplyAction="*")]
        EnumCodeWordTypesResponse EnumCodeWordTypes(EnumCodeWordTypesRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/EnumCodeWordTypes", ReplyAction="*")]
        System.Threading.Tasks.Task<EnumCodeWordTypesResponse> EnumCodeWordTypesAsync(EnumCodeWordTypesRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetSupportedCountries", ReplyAction="*")]
        GetSupportedCountriesResponse GetSupportedCountries(GetSupportedCountriesRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetSupportedCountries", ReplyAction="*")]
        System.Threading.Tasks.Task<GetSupportedCountriesResponse> GetSupportedCountriesAsync(GetSupportedCountriesRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ChangePassword", ReplyAction="*")]
        ChangePasswordResponse ChangePassword(ChangePasswordRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ChangePassword", ReplyAction="*")]
        System.Threading.Tasks.Task<ChangePasswordResponse> ChangePasswordAsync(ChangePasswordRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetNetStampsImages", ReplyAction="*")]
        GetNetStampsImagesResponse GetNetStampsImages(GetNetStampsImagesRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetNetStampsImages", ReplyAction="*")]
        System.Threading.Tasks.Task<GetNetStampsImagesResponse> GetNetStampsImagesAsync(GetNetStampsImagesRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetChangePlanStatus", ReplyAction="*")]
        GetChangePlanStatusResponse GetChangePlanStatus(GetChangePlanStatusRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetChangePlanStatus", ReplyAction="*")]
        System.Threading.Tasks.Task<GetChangePlanStatusResponse> GetChangePlanStatusAsync(GetChangePlanStatusRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ResubmitPurchase", ReplyAction="*")]
        ResubmitPurchaseResponse ResubmitPurchase(ResubmitPurchaseRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/ResubmitPurchase", ReplyAction="*")]
        System.Threading.Tasks.Task<ResubmitPurchaseResponse> ResubmitPurchaseAsync(ResubmitPurchaseRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/EnumNetStampsLayouts", ReplyAction="*")]
        EnumNetStampsLayoutsResponse EnumNetStampsLayouts(EnumNetStampsLayoutsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/EnumNetStampsLayouts", ReplyAction="*")]
        System.Threading.Tasks.Task<EnumNetStampsLayoutsResponse> EnumNetStampsLayoutsAsync(EnumNetStampsLayoutsRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/EnumCostCodes", ReplyAction="*")]
        EnumCostCodesResponse EnumCostCodes(EnumCostCodesRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/EnumCostCodes", ReplyAction="*")]
        System.Threading.Tasks.Task<EnumCostCodesResponse> EnumCostCodesAsync(EnumCostCodesRequest request);

        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/AuthenticateWithTransferAuthenticator", ReplyAction="*")]
        string AuthenticateWithTransferAuthenticator(System.Guid integrationID, string transferAuthenticator);
        [return: System.ServiceModel.MessageParameterAttribute(Name="Authenticator")]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/AuthenticateWithTransferAuthenticator", ReplyAction="*")]
        System.Threading.Tasks.Task<string> AuthenticateWithTransferAuthenticatorAsync(System.Guid integrationID, string transferAuthenticator);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/StartPasswordReset", ReplyAction="*")]
        void StartPasswordReset(string Username, string Codeword1, string Codeword2, System.Guid IntegrationId);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/StartPasswordReset", ReplyAction="*")]
        System.Threading.Tasks.Task StartPasswordResetAsync(string Username, string Codeword1, string Codeword2, System.Guid IntegrationId);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/FinishPasswordReset", ReplyAction="*")]
        void FinishPasswordReset(string Username, string TempPassword, string NewPassword, System.Guid IntegrationId);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/FinishPasswordReset", ReplyAction="*")]
        System.Threading.Tasks.Task FinishPasswordResetAsync(string Username, string TempPassword, string NewPassword, System.Guid IntegrationId);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetCodewordQuestions", ReplyAction="*")]
        GetCodewordQuestionsResponse GetCodewordQuestions(GetCodewordQuestionsRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetCodewordQuestions", ReplyAction="*")]
        System.Threading.Tasks.Task<GetCodewordQuestionsResponse> GetCodewordQuestionsAsync(GetCodewordQuestionsRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/AuthenticateUser", ReplyAction="*")]
        AuthenticateUserResponse AuthenticateUser(AuthenticateUserRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/AuthenticateUser", ReplyAction="*")]
        System.Threading.Tasks.Task<AuthenticateUserResponse> AuthenticateUserAsync(AuthenticateUserRequest request);

        [System.ServiceModel.XmlSerializerFormatAttribute()]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(Capabilities))]
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetAccountInfo", ReplyAction="*")]
        GetAccountInfoResponse GetAccountInfo(GetAccountInfoRequest request);
        [System.ServiceModel.OperationContractAttribute(Action="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119/GetAccountInfo", ReplyAction="*")]
        System.Threading.Tasks.Task<GetAccountInfoResponse> GetAccountInfoAsync(GetAccountInfoRequest request);
    }
}

#pragma warning restore 1591
