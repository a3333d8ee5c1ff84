namespace WeltaZo.Carriers.Stp.Proxy {
    using System;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateEnvelopeIndiciumResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class CreateEnvelopeIndiciumResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public string IntegratorTxID;
        
        [System.ComponentModel.DefaultValueAttribute("")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public string TrackingNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        public RateV42 Rate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
        public System.Guid StampsTxID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
        public string URL;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
        public PostageBalance PostageBalance;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=7)]
        public string Mac;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=8)]
        public string PostageHash;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=9)]
        public string Reference1;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=10)]
        public string Reference2;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=11)]
        public string Reference3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=12)]
        public string Reference4;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=13)]
        public byte[] IndiciumData;
        
        public CreateEnvelopeIndiciumResponse() {
        }
        
        public CreateEnvelopeIndiciumResponse(string Authenticator, string IntegratorTxID, string TrackingNumber, RateV42 Rate, System.Guid StampsTxID, string URL, PostageBalance PostageBalance, string Mac, string PostageHash, string Reference1, string Reference2, string Reference3, string Reference4, byte[] IndiciumData) {
            this.Authenticator = Authenticator;
            this.IntegratorTxID = IntegratorTxID;
            this.TrackingNumber = TrackingNumber;
            this.Rate = Rate;
            this.StampsTxID = StampsTxID;
            this.URL = URL;
            this.PostageBalance = PostageBalance;
            this.Mac = Mac;
            this.PostageHash = PostageHash;
            this.Reference1 = Reference1;
            this.Reference2 = Reference2;
            this.Reference3 = Reference3;
            this.Reference4 = Reference4;
            this.IndiciumData = IndiciumData;
        }
    }
}
