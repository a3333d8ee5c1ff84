namespace WeltaZo.Carriers.Stp.Proxy {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateNetStampsIndicia", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class CreateNetStampsIndiciaRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public object Item;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public string IntegratorTxId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public string Layout;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        public NetStampV38[] NetStamps;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
        public Address ReturnTo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool SampleOnly;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
        [System.ComponentModel.DefaultValueAttribute(WeltaZo.Carriers.Stp.Proxy.ImageType.Auto)]
        public ImageType ImageType;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=7)]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int cost_code_id;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=8)]
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int ImageId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=9)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool ReturnIndiciaData;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=10)]
        public string RateToken;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=11)]
        [System.ComponentModel.DefaultValueAttribute("")]
        public string memo;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=12)]
        public string Reference1;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=13)]
        public string Reference2;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=14)]
        public string Reference3;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=15)]
        public string Reference4;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=16)]
        public ExtendedPostageInfoV1 ExtendedPostageInfo;
        
        /// <remarks/>
        public CreateNetStampsIndiciaRequest() {
        }
        
        /// <remarks/>
        public CreateNetStampsIndiciaRequest(object Item, string IntegratorTxId, string Layout, NetStampV38[] NetStamps, Address ReturnTo, bool SampleOnly, ImageType ImageType, int cost_code_id, int ImageId, bool ReturnIndiciaData, string RateToken, string memo, string Reference1, string Reference2, string Reference3, string Reference4, ExtendedPostageInfoV1 ExtendedPostageInfo) {
            this.Item = Item;
            this.IntegratorTxId = IntegratorTxId;
            this.Layout = Layout;
            this.NetStamps = NetStamps;
            this.ReturnTo = ReturnTo;
            this.SampleOnly = SampleOnly;
            this.ImageType = ImageType;
            this.cost_code_id = cost_code_id;
            this.ImageId = ImageId;
            this.ReturnIndiciaData = ReturnIndiciaData;
            this.RateToken = RateToken;
            this.memo = memo;
            this.Reference1 = Reference1;
            this.Reference2 = Reference2;
            this.Reference3 = Reference3;
            this.Reference4 = Reference4;
            this.ExtendedPostageInfo = ExtendedPostageInfo;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateNetStampsIndiciaResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class CreateNetStampsIndiciaResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public string IntegratorTxId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public System.Guid StampsTxId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        public string URL;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
        public PostageBalance PostageBalance;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
        public NetstampsStatus NetstampsStatus;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
        public int NetstampsIssued;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=7)]
        public string ErrorReason;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=8)]
        public string Mac;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=9)]
        public IndiciumData[] IndiciaData;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=10)]
        public string PrintLayout;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=11)]
        public string Reference1;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=12)]
        public string Reference2;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=13)]
        public string Reference3;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=14)]
        public string Reference4;
        
        /// <remarks/>
        public CreateNetStampsIndiciaResponse() {
        }
        
        /// <remarks/>
        public CreateNetStampsIndiciaResponse(string Authenticator, string IntegratorTxId, System.Guid StampsTxId, string URL, PostageBalance PostageBalance, NetstampsStatus NetstampsStatus, int NetstampsIssued, string ErrorReason, string Mac, IndiciumData[] IndiciaData, string PrintLayout, string Reference1, string Reference2, string Reference3, string Reference4) {
            this.Authenticator = Authenticator;
            this.IntegratorTxId = IntegratorTxId;
            this.StampsTxId = StampsTxId;
            this.URL = URL;
            this.PostageBalance = PostageBalance;
            this.NetstampsStatus = NetstampsStatus;
            this.NetstampsIssued = NetstampsIssued;
            this.ErrorReason = ErrorReason;
            this.Mac = Mac;
            this.IndiciaData = IndiciaData;
            this.PrintLayout = PrintLayout;
            this.Reference1 = Reference1;
            this.Reference2 = Reference2;
            this.Reference3 = Reference3;
            this.Reference4 = Reference4;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateNotificationSetting", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class CreateNotificationSettingRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public object Item;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public NotificationSettingProperties NotificationSettingProperties;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public string Reference;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool SetAsDefault;
        
        /// <remarks/>
        public CreateNotificationSettingRequest() {
        }
        
        /// <remarks/>
        public CreateNotificationSettingRequest(object Item, NotificationSettingProperties NotificationSettingProperties, string Reference, bool SetAsDefault) {
            this.Item = Item;
            this.NotificationSettingProperties = NotificationSettingProperties;
            this.Reference = Reference;
            this.SetAsDefault = SetAsDefault;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateNotificationSettingResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class CreateNotificationSettingResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public System.Guid NotificationSettingId;
        
        /// <remarks/>
        public CreateNotificationSettingResponse() {
        }
        
        /// <remarks/>
        public CreateNotificationSettingResponse(string Authenticator, System.Guid NotificationSettingId) {
            this.Authenticator = Authenticator;
            this.NotificationSettingId = NotificationSettingId;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ModifyNotificationSetting", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class ModifyNotificationSettingRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public object Item;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public NotificationSetting NotificationSetting;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool SetAsDefault;
        
        /// <remarks/>
        public ModifyNotificationSettingRequest() {
        }
        
        /// <remarks/>
        public ModifyNotificationSettingRequest(object Item, NotificationSetting NotificationSetting, bool SetAsDefault) {
            this.Item = Item;
            this.NotificationSetting = NotificationSetting;
            this.SetAsDefault = SetAsDefault;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ModifyNotificationSettingResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class ModifyNotificationSettingResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        /// <remarks/>
        public ModifyNotificationSettingResponse() {
        }
        
        /// <remarks/>
        public ModifyNotificationSettingResponse(string Authenticator) {
            this.Authenticator = Authenticator;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateBranding", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class CreateBrandingRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public object Item;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public BrandingProperties BrandingProperties;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public string Reference;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool SetAsDefault;
        
        /// <remarks/>
        public CreateBrandingRequest() {
        }
        
        /// <remarks/>
        public CreateBrandingRequest(object Item, BrandingProperties BrandingProperties, string Reference, bool SetAsDefault) {
            this.Item = Item;
            this.BrandingProperties = BrandingProperties;
            this.Reference = Reference;
            this.SetAsDefault = SetAsDefault;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateBrandingResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class CreateBrandingResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public System.Guid BrandingId;
        
        /// <remarks/>
        public CreateBrandingResponse() {
        }
        
        /// <remarks/>
        public CreateBrandingResponse(string Authenticator, System.Guid BrandingId) {
            this.Authenticator = Authenticator;
            this.BrandingId = BrandingId;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ModifyBranding", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class ModifyBrandingRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public object Item;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public Branding Branding;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool SetAsDefault;
        
        /// <remarks/>
        public ModifyBrandingRequest() {
        }
        
        /// <remarks/>
        public ModifyBrandingRequest(object Item, Branding Branding, bool SetAsDefault) {
            this.Item = Item;
            this.Branding = Branding;
            this.SetAsDefault = SetAsDefault;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="ModifyBrandingResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class ModifyBrandingResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        /// <remarks/>
        public ModifyBrandingResponse() {
        }
        
        /// <remarks/>
        public ModifyBrandingResponse(string Authenticator) {
            this.Authenticator = Authenticator;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetURL", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class GetURLRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public object Item;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public UrlType URLType;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public string ApplicationContext;
        
        /// <remarks/>
        public GetURLRequest() {
        }
        
        /// <remarks/>
        public GetURLRequest(object Item, UrlType URLType, string ApplicationContext) {
            this.Item = Item;
            this.URLType = URLType;
            this.ApplicationContext = ApplicationContext;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="GetURLResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class GetURLResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public string URL;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public string PPLSessionRequestID;
        
        /// <remarks/>
        public GetURLResponse() {
        }
        
        /// <remarks/>
        public GetURLResponse(string Authenticator, string URL, string PPLSessionRequestID) {
            this.Authenticator = Authenticator;
            this.URL = URL;
            this.PPLSessionRequestID = PPLSessionRequestID;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddCarrier", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class AddCarrierRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public object Item;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public bool UserOwnedAccount;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public Carrier Carrier;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        public string AccountNumber;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
        public string AccountZIPCode;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
        [System.ComponentModel.DefaultValueAttribute("US")]
        public string AccountCountry;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
        public Address Address;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=7)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool AgreeToEula;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=8)]
        public Invoice Invoice;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=9)]
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool NegotiatedRates;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=10)]
        public string DeviceIdentity;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=11)]
        public string ClientId;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=12)]
        public string Username;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=13)]
        public string Password;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=14)]
        public string PickupNumber;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=15)]
        public string DistributionCenter;
        
        /// <remarks/>
        public AddCarrierRequest() {
        }
        
        /// <remarks/>
        public AddCarrierRequest(object Item, bool UserOwnedAccount, Carrier Carrier, string AccountNumber, string AccountZIPCode, string AccountCountry, Address Address, bool AgreeToEula, Invoice Invoice, bool NegotiatedRates, string DeviceIdentity, string ClientId, string Username, string Password, string PickupNumber, string DistributionCenter) {
            this.Item = Item;
            this.UserOwnedAccount = UserOwnedAccount;
            this.Carrier = Carrier;
            this.AccountNumber = AccountNumber;
            this.AccountZIPCode = AccountZIPCode;
            this.AccountCountry = AccountCountry;
            this.Address = Address;
            this.AgreeToEula = AgreeToEula;
            this.Invoice = Invoice;
            this.NegotiatedRates = NegotiatedRates;
            this.DeviceIdentity = DeviceIdentity;
            this.ClientId = ClientId;
            this.Username = Username;
            this.Password = Password;
            this.PickupNumber = PickupNumber;
            this.DistributionCenter = DistributionCenter;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="AddCarrierResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class AddCarrierResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        /// <remarks/>
        public AddCarrierResponse() {
        }
        
        /// <remarks/>
        public AddCarrierResponse(string Authenticator) {
            this.Authenticator = Authenticator;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteCarrier", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class DeleteCarrierRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public object Item;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public Carrier Carrier;
        
        /// <remarks/>
        public DeleteCarrierRequest() {
        }
        
        /// <remarks/>
        public DeleteCarrierRequest(object Item, Carrier Carrier) {
            this.Item = Item;
            this.Carrier = Carrier;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(WrapperName="DeleteCarrierResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class DeleteCarrierResponse {
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        /// <remarks/>
        public DeleteCarrierResponse() {
        }
        
        /// <remarks/>
        public DeleteCarrierResponse(string Authenticator) {
            this.Authenticator = Authenticator;
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="TrackShipment", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class TrackShipmentRequest {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public object Item;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("StampsTxID", typeof(System.Guid))]
        [System.Xml.Serialization.XmlElementAttribute("TrackingNumber", typeof(string))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public object Item1;
        
        /// <remarks/>
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        [System.ComponentModel.DefaultValueAttribute(WeltaZo.Carriers.Stp.Proxy.Carrier.All)]
        public Carrier Carrier;
        
        /// <remarks/>
        public TrackShipmentRequest() {
        }
        
        /// <remarks/>
        public TrackShipmentRequest(object Item, object Item1, Carrier Carrier) {
            this.Item = Item;
            this.Item1 = Item1;
            this.Carrier = Carrier;
        }
    }
}
