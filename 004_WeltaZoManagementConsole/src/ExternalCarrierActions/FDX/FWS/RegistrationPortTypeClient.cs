namespace WeltaZo.ManagementConsole.ExternalCarrierActions.FDX.FWS {
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class RegistrationPortTypeClient : System.ServiceModel.ClientBase<IRegistrationPortType>, IRegistrationPortType {
        
        public RegistrationPortTypeClient() {
        }
        
        public RegistrationPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RegistrationPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RegistrationPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RegistrationPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        provideUploadLocationResponse IRegistrationPortType.provideUploadLocation(provideUploadLocationRequest1 request) {
            return base.Channel.provideUploadLocation(request);
        }
        
        public ProvideUploadLocationReply provideUploadLocation(ProvideUploadLocationRequest ProvideUploadLocationRequest) {
            provideUploadLocationRequest1 inValue = new provideUploadLocationRequest1();
            inValue.ProvideUploadLocationRequest = ProvideUploadLocationRequest;
            provideUploadLocationResponse retVal = ((IRegistrationPortType)(this)).provideUploadLocation(inValue);
            return retVal.ProvideUploadLocationReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        packageIdSegmentDeactivationResponse IRegistrationPortType.packageIdSegmentDeactivation(packageIdSegmentDeactivationRequest1 request) {
            return base.Channel.packageIdSegmentDeactivation(request);
        }
        
        public PackageIdSegmentDeactivationReply packageIdSegmentDeactivation(PackageIdSegmentDeactivationRequest PackageIdSegmentDeactivationRequest) {
            packageIdSegmentDeactivationRequest1 inValue = new packageIdSegmentDeactivationRequest1();
            inValue.PackageIdSegmentDeactivationRequest = PackageIdSegmentDeactivationRequest;
            packageIdSegmentDeactivationResponse retVal = ((IRegistrationPortType)(this)).packageIdSegmentDeactivation(inValue);
            return retVal.PackageIdSegmentDeactivationReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        validateAccountMeterResponse IRegistrationPortType.validateAccountMeter(validateAccountMeterRequest request) {
            return base.Channel.validateAccountMeter(request);
        }
        
        public ValidateMeterReply validateAccountMeter(ValidateMeterRequest ValidateMeterRequest) {
            validateAccountMeterRequest inValue = new validateAccountMeterRequest();
            inValue.ValidateMeterRequest = ValidateMeterRequest;
            validateAccountMeterResponse retVal = ((IRegistrationPortType)(this)).validateAccountMeter(inValue);
            return retVal.ValidateMeterReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        registerWebUserResponse IRegistrationPortType.registerWebUser(registerWebUserRequest1 request) {
            return base.Channel.registerWebUser(request);
        }
        
        public RegisterWebUserReply registerWebUser(RegisterWebUserRequest RegisterWebUserRequest) {
            registerWebUserRequest1 inValue = new registerWebUserRequest1();
            inValue.RegisterWebUserRequest = RegisterWebUserRequest;
            registerWebUserResponse retVal = ((IRegistrationPortType)(this)).registerWebUser(inValue);
            return retVal.RegisterWebUserReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        packageIdSegmentUsageUpdateResponse IRegistrationPortType.packageIdSegmentUsageUpdate(packageIdSegmentUsageUpdateRequest1 request) {
            return base.Channel.packageIdSegmentUsageUpdate(request);
        }
        
        public PackageIdSegmentUsageUpdateReply packageIdSegmentUsageUpdate(PackageIdSegmentUsageUpdateRequest PackageIdSegmentUsageUpdateRequest) {
            packageIdSegmentUsageUpdateRequest1 inValue = new packageIdSegmentUsageUpdateRequest1();
            inValue.PackageIdSegmentUsageUpdateRequest = PackageIdSegmentUsageUpdateRequest;
            packageIdSegmentUsageUpdateResponse retVal = ((IRegistrationPortType)(this)).packageIdSegmentUsageUpdate(inValue);
            return retVal.PackageIdSegmentUsageUpdateReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        meterAutoConfigurationStatusResponse IRegistrationPortType.meterAutoConfigurationStatus(meterAutoConfigurationStatusRequest1 request) {
            return base.Channel.meterAutoConfigurationStatus(request);
        }
        
        public MeterAutoConfigurationStatusReply meterAutoConfigurationStatus(MeterAutoConfigurationStatusRequest MeterAutoConfigurationStatusRequest) {
            meterAutoConfigurationStatusRequest1 inValue = new meterAutoConfigurationStatusRequest1();
            inValue.MeterAutoConfigurationStatusRequest = MeterAutoConfigurationStatusRequest;
            meterAutoConfigurationStatusResponse retVal = ((IRegistrationPortType)(this)).meterAutoConfigurationStatus(inValue);
            return retVal.MeterAutoConfigurationStatusReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        updateParentAndChildMetersResponse IRegistrationPortType.updateParentAndChildMeters(updateParentAndChildMetersRequest request) {
            return base.Channel.updateParentAndChildMeters(request);
        }
        
        public ParentAndChildMetersUpdateReply updateParentAndChildMeters(ParentAndChildMetersUpdateRequest ParentAndChildMetersUpdateRequest) {
            updateParentAndChildMetersRequest inValue = new updateParentAndChildMetersRequest();
            inValue.ParentAndChildMetersUpdateRequest = ParentAndChildMetersUpdateRequest;
            updateParentAndChildMetersResponse retVal = ((IRegistrationPortType)(this)).updateParentAndChildMeters(inValue);
            return retVal.ParentAndChildMetersUpdateReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        meterAutoConfigurationResponse IRegistrationPortType.meterAutoConfiguration(meterAutoConfigurationRequest1 request) {
            return base.Channel.meterAutoConfiguration(request);
        }
        
        public MeterAutoConfigurationReply meterAutoConfiguration(MeterAutoConfigurationRequest MeterAutoConfigurationRequest) {
            meterAutoConfigurationRequest1 inValue = new meterAutoConfigurationRequest1();
            inValue.MeterAutoConfigurationRequest = MeterAutoConfigurationRequest;
            meterAutoConfigurationResponse retVal = ((IRegistrationPortType)(this)).meterAutoConfiguration(inValue);
            return retVal.MeterAutoConfigurationReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        versionCaptureResponse IRegistrationPortType.versionCapture(versionCaptureRequest1 request) {
            return base.Channel.versionCapture(request);
        }
        
        public VersionCaptureReply versionCapture(VersionCaptureRequest VersionCaptureRequest) {
            versionCaptureRequest1 inValue = new versionCaptureRequest1();
            inValue.VersionCaptureRequest = VersionCaptureRequest;
            versionCaptureResponse retVal = ((IRegistrationPortType)(this)).versionCapture(inValue);
            return retVal.VersionCaptureReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        packageIdSegmentResponse IRegistrationPortType.packageIdSegment(packageIdSegmentRequest1 request) {
            return base.Channel.packageIdSegment(request);
        }
        
        public PackageIdSegmentReply packageIdSegment(PackageIdSegmentRequest PackageIdSegmentRequest) {
            packageIdSegmentRequest1 inValue = new packageIdSegmentRequest1();
            inValue.PackageIdSegmentRequest = PackageIdSegmentRequest;
            packageIdSegmentResponse retVal = ((IRegistrationPortType)(this)).packageIdSegment(inValue);
            return retVal.PackageIdSegmentReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        registerInternalUserResponse IRegistrationPortType.registerInternalUser(registerInternalUserRequest1 request) {
            return base.Channel.registerInternalUser(request);
        }
        
        public RegisterInternalUserReply registerInternalUser(RegisterInternalUserRequest RegisterInternalUserRequest) {
            registerInternalUserRequest1 inValue = new registerInternalUserRequest1();
            inValue.RegisterInternalUserRequest = RegisterInternalUserRequest;
            registerInternalUserResponse retVal = ((IRegistrationPortType)(this)).registerInternalUser(inValue);
            return retVal.RegisterInternalUserReply;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        subscriptionResponse IRegistrationPortType.subscription(subscriptionRequest1 request) {
            return base.Channel.subscription(request);
        }
        
        public SubscriptionReply subscription(SubscriptionRequest SubscriptionRequest) {
            subscriptionRequest1 inValue = new subscriptionRequest1();
            inValue.SubscriptionRequest = SubscriptionRequest;
            subscriptionResponse retVal = ((IRegistrationPortType)(this)).subscription(inValue);
            return retVal.SubscriptionReply;
        }
    }
}
