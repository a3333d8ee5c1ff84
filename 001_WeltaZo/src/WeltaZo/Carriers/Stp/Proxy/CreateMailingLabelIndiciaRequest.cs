namespace WeltaZo.Carriers.Stp.Proxy {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateMailingLabelIndicia", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class CreateMailingLabelIndiciaRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        public object Item;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public string IntegratorTxId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public string Layout;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        public bool PrintToAddress;
        
        [System.ComponentModel.DefaultValueAttribute(((int)(0)))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
        public int StartRow;
        
        [System.ComponentModel.DefaultValueAttribute(((int)(0)))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
        public int StartColumn;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
        public IndiciumInfoV35[] IndiciumInfo;
        
        [System.ComponentModel.DefaultValueAttribute(CreateIndiciumModeV1.Normal)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=7)]
        public CreateIndiciumModeV1 Mode;
        
        [System.ComponentModel.DefaultValueAttribute(ImageType.Auto)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=8)]
        public ImageType ImageType;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=9)]
        public string RateToken;
        
        [System.ComponentModel.DefaultValueAttribute("")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=10)]
        public string memo;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=11)]
        public bool BypassCleanseAddress;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=12)]
        public string Reference1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=13)]
        public string Reference2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=14)]
        public string Reference3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=15)]
        public string Reference4;
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=16)]
        public bool ReturnIndiciumData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=17)]
        public ExtendedPostageInfoV1 ExtendedPostageInfo;
        
        [System.ComponentModel.DefaultValueAttribute(((int)(0)))]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=18)]
        public int ImageId;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=19)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> PrintFromAddress;
        
        public CreateMailingLabelIndiciaRequest() {
        }
        
        public CreateMailingLabelIndiciaRequest(object Item, string IntegratorTxId, string Layout, bool PrintToAddress, int StartRow, int StartColumn, IndiciumInfoV35[] IndiciumInfo, CreateIndiciumModeV1 Mode, ImageType ImageType, string RateToken, string memo, bool BypassCleanseAddress, string Reference1, string Reference2, string Reference3, string Reference4, bool ReturnIndiciumData, ExtendedPostageInfoV1 ExtendedPostageInfo, int ImageId, System.Nullable<bool> PrintFromAddress) {
            this.Item = Item;
            this.IntegratorTxId = IntegratorTxId;
            this.Layout = Layout;
            this.PrintToAddress = PrintToAddress;
            this.StartRow = StartRow;
            this.StartColumn = StartColumn;
            this.IndiciumInfo = IndiciumInfo;
            this.Mode = Mode;
            this.ImageType = ImageType;
            this.RateToken = RateToken;
            this.memo = memo;
            this.BypassCleanseAddress = BypassCleanseAddress;
            this.Reference1 = Reference1;
            this.Reference2 = Reference2;
            this.Reference3 = Reference3;
            this.Reference4 = Reference4;
            this.ReturnIndiciumData = ReturnIndiciumData;
            this.ExtendedPostageInfo = ExtendedPostageInfo;
            this.ImageId = ImageId;
            this.PrintFromAddress = PrintFromAddress;
        }
    }
}
