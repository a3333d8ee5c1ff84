namespace WeltaZo.Carriers.Stp.Proxy {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="ChangePassword", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ChangePasswordRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        public object Item;
        
        [System.ComponentModel.DefaultValueAttribute("")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public string OldPassword;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public string NewPassword;
        
        public ChangePasswordRequest() {
        }
        
        public ChangePasswordRequest(object Item, string OldPassword, string NewPassword) {
            this.Item = Item;
            this.OldPassword = OldPassword;
            this.NewPassword = NewPassword;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="ChangePasswordResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    public class ChangePasswordResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        public ChangePasswordResponse() {
        }
        
        public ChangePasswordResponse(string Authenticator) {
            this.Authenticator = Authenticator;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetNetStampsImages", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class GetNetStampsImagesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        public object Item;
        
        public GetNetStampsImagesRequest() {
        }
        
        public GetNetStampsImagesRequest(object Item) {
            this.Item = Item;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetNetStampsImagesResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class GetNetStampsImagesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public NetStampsImage[] NetStampsImages;
        
        public GetNetStampsImagesResponse() {
        }
        
        public GetNetStampsImagesResponse(string Authenticator, NetStampsImage[] NetStampsImages) {
            this.Authenticator = Authenticator;
            this.NetStampsImages = NetStampsImages;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetChangePlanStatus", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class GetChangePlanStatusRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        public object Item;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public int TransactionID;
        
        public GetChangePlanStatusRequest() {
        }
        
        public GetChangePlanStatusRequest(object Item, int TransactionID) {
            this.Item = Item;
            this.TransactionID = TransactionID;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetChangePlanStatusResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class GetChangePlanStatusResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public PurchaseStatus PurchaseStatus;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public string RejectionReason;
        
        public GetChangePlanStatusResponse() {
        }
        
        public GetChangePlanStatusResponse(string Authenticator, PurchaseStatus PurchaseStatus, string RejectionReason) {
            this.Authenticator = Authenticator;
            this.PurchaseStatus = PurchaseStatus;
            this.RejectionReason = RejectionReason;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="ResubmitPurchase", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class ResubmitPurchaseRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        public object Item;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public string ResubmitCookie;
        
        public ResubmitPurchaseRequest() {
        }
        
        public ResubmitPurchaseRequest(object Item, string ResubmitCookie) {
            this.Item = Item;
            this.ResubmitCookie = ResubmitCookie;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="ResubmitPurchaseResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class ResubmitPurchaseResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public int TransactionID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public decimal ChargedAmount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        public decimal PendingAmount;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
        public int WaitIntervalSeconds;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
        public PurchaseStatus PurchaseStatus;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
        public string RejectionReason;
        
        public ResubmitPurchaseResponse() {
        }
        
        public ResubmitPurchaseResponse(string Authenticator, int TransactionID, decimal ChargedAmount, decimal PendingAmount, int WaitIntervalSeconds, PurchaseStatus PurchaseStatus, string RejectionReason) {
            this.Authenticator = Authenticator;
            this.TransactionID = TransactionID;
            this.ChargedAmount = ChargedAmount;
            this.PendingAmount = PendingAmount;
            this.WaitIntervalSeconds = WaitIntervalSeconds;
            this.PurchaseStatus = PurchaseStatus;
            this.RejectionReason = RejectionReason;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="EnumNetStampsLayouts", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class EnumNetStampsLayoutsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        public object Item;
        
        public EnumNetStampsLayoutsRequest() {
        }
        
        public EnumNetStampsLayoutsRequest(object Item) {
            this.Item = Item;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="EnumNetStampsLayoutsResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class EnumNetStampsLayoutsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public NetStampsLayout[] Layouts;
        
        public EnumNetStampsLayoutsResponse() {
        }
        
        public EnumNetStampsLayoutsResponse(string Authenticator, NetStampsLayout[] Layouts) {
            this.Authenticator = Authenticator;
            this.Layouts = Layouts;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="EnumCostCodes", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class EnumCostCodesRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        public object Item;
        
        public EnumCostCodesRequest() {
        }
        
        public EnumCostCodesRequest(object Item) {
            this.Item = Item;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="EnumCostCodesResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class EnumCostCodesResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        [System.Xml.Serialization.XmlArrayItemAttribute("CostCodes")]
        public cost_code_info_v1[] CostCodes;
        
        public EnumCostCodesResponse() {
        }
        
        public EnumCostCodesResponse(string Authenticator, cost_code_info_v1[] CostCodes) {
            this.Authenticator = Authenticator;
            this.CostCodes = CostCodes;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetCodewordQuestions", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class GetCodewordQuestionsRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Username;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public System.Guid IntegrationId;
        
        public GetCodewordQuestionsRequest() {
        }
        
        public GetCodewordQuestionsRequest(string Username, System.Guid IntegrationId) {
            this.Username = Username;
            this.IntegrationId = IntegrationId;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetCodewordQuestionsResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class GetCodewordQuestionsResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Codeword1Question;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public string Codeword2Question;
        
        public GetCodewordQuestionsResponse() {
        }
        
        public GetCodewordQuestionsResponse(string Codeword1Question, string Codeword2Question) {
            this.Codeword1Question = Codeword1Question;
            this.Codeword2Question = Codeword2Question;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="AuthenticateUser", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class AuthenticateUserRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public Credentials Credentials;
        
        public AuthenticateUserRequest() {
        }
        
        public AuthenticateUserRequest(Credentials Credentials) {
            this.Credentials = Credentials;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="AuthenticateUserResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class AuthenticateUserResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        [System.ComponentModel.DefaultValueAttribute(typeof(System.DateTime), "0001-01-01T00:00:00")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public System.DateTime LastLoginTime;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public bool ClearCredential;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        public string LoginBannerText;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
        public bool PasswordExpired;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
        public bool CodewordsSet;
        
        public AuthenticateUserResponse() {
        }
        
        public AuthenticateUserResponse(string Authenticator, System.DateTime LastLoginTime, bool ClearCredential, string LoginBannerText, bool PasswordExpired, bool CodewordsSet) {
            this.Authenticator = Authenticator;
            this.LastLoginTime = LastLoginTime;
            this.ClearCredential = ClearCredential;
            this.LoginBannerText = LoginBannerText;
            this.PasswordExpired = PasswordExpired;
            this.CodewordsSet = CodewordsSet;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetAccountInfo", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class GetAccountInfoRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        public object Item;
        
        public GetAccountInfoRequest() {
        }
        
        public GetAccountInfoRequest(object Item) {
            this.Item = Item;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=true, WrapperName="GetAccountInfoResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    public class GetAccountInfoResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public AccountInfoV59 AccountInfo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public Address Address;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        public string CustomerEmail;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
        public string AccountStatus;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
        public DateAdvance DateAdvanceConfig;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
        public string VerificationPhoneNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=7)]
        public string VerificationPhoneExtension;
        
        public GetAccountInfoResponse() {
        }
        
        public GetAccountInfoResponse(string Authenticator, AccountInfoV59 AccountInfo, Address Address, string CustomerEmail, string AccountStatus, DateAdvance DateAdvanceConfig, string VerificationPhoneNumber, string VerificationPhoneExtension) {
            this.Authenticator = Authenticator;
            this.AccountInfo = AccountInfo;
            this.Address = Address;
            this.CustomerEmail = CustomerEmail;
            this.AccountStatus = AccountStatus;
            this.DateAdvanceConfig = DateAdvanceConfig;
            this.VerificationPhoneNumber = VerificationPhoneNumber;
            this.VerificationPhoneExtension = VerificationPhoneExtension;
        }
    }
}
