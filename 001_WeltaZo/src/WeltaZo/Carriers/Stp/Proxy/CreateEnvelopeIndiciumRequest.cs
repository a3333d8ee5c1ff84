namespace WeltaZo.Carriers.Stp.Proxy {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateEnvelopeIndicium", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class CreateEnvelopeIndiciumRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        public object Item;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public string IntegratorTxID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public RateV42 Rate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        public Address ReturnTo;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PrintFromAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PrintToAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
        public string CustomerID;
        
        [System.ComponentModel.DefaultValueAttribute(CreateIndiciumModeV1.Normal)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=7)]
        public CreateIndiciumModeV1 Mode;
        
        [System.ComponentModel.DefaultValueAttribute(ImageType.Auto)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=8)]
        public ImageType ImageType;
        
        [System.ComponentModel.DefaultValueAttribute(((int)(0)))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=9)]
        public int CostCodeId;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=10)]
        public bool HideFIM;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=11)]
        public string RateToken;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=12)]
        public string OrderId;
        
        [System.ComponentModel.DefaultValueAttribute("")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=13)]
        public string memo;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=14)]
        public bool BypassCleanseAddress;
        
        [System.ComponentModel.DefaultValueAttribute(((int)(0)))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=15)]
        public int ImageId;
        
        [System.ComponentModel.DefaultValueAttribute(((int)(0)))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=16)]
        public int ImageId2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=17)]
        public string Reference1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=18)]
        public string Reference2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=19)]
        public string Reference3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=20)]
        public string Reference4;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=21)]
        public bool ReturnIndiciumData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=22)]
        public ExtendedPostageInfoV1 ExtendedPostageInfo;
        
        public CreateEnvelopeIndiciumRequest() {
        }
        
        public CreateEnvelopeIndiciumRequest(object Item, string IntegratorTxID, RateV42 Rate, Address ReturnTo, System.Nullable<bool> PrintFromAddress, System.Nullable<bool> PrintToAddress, string CustomerID, CreateIndiciumModeV1 Mode, ImageType ImageType, int CostCodeId, bool HideFIM, string RateToken, string OrderId, string memo, bool BypassCleanseAddress, int ImageId, int ImageId2, string Reference1, string Reference2, string Reference3, string Reference4, bool ReturnIndiciumData, ExtendedPostageInfoV1 ExtendedPostageInfo) {
            this.Item = Item;
            this.IntegratorTxID = IntegratorTxID;
            this.Rate = Rate;
            this.ReturnTo = ReturnTo;
            this.PrintFromAddress = PrintFromAddress;
            this.PrintToAddress = PrintToAddress;
            this.CustomerID = CustomerID;
            this.Mode = Mode;
            this.ImageType = ImageType;
            this.CostCodeId = CostCodeId;
            this.HideFIM = HideFIM;
            this.RateToken = RateToken;
            this.OrderId = OrderId;
            this.memo = memo;
            this.BypassCleanseAddress = BypassCleanseAddress;
            this.ImageId = ImageId;
            this.ImageId2 = ImageId2;
            this.Reference1 = Reference1;
            this.Reference2 = Reference2;
            this.Reference3 = Reference3;
            this.Reference4 = Reference4;
            this.ReturnIndiciumData = ReturnIndiciumData;
            this.ExtendedPostageInfo = ExtendedPostageInfo;
        }
    }
}
