namespace WeltaZo.Carriers.Stp.Proxy {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ServiceModel.MessageContractAttribute(WrapperName="CreateIndiciumResponse", WrapperNamespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped=true)]
    public class CreateIndiciumResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=0)]
        public string Authenticator;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=1)]
        public string IntegratorTxID;
        
        [System.ComponentModel.DefaultValueAttribute("")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=2)]
        public string TrackingNumber;
        
        [System.ComponentModel.DefaultValueAttribute("")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=3)]
        public string EncodedTrackingNumber;
        
        [System.ComponentModel.DefaultValueAttribute("")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=4)]
        public string BannerText;
        
        [System.ComponentModel.DefaultValueAttribute("")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=5)]
        public string TrailingSuperScript;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=6)]
        public string ReturnTrackingNumber;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=7)]
        public RateV42 Rate;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=8)]
        public System.Guid StampsTxID;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=9)]
        public string URL;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=10)]
        public PostageBalance PostageBalance;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=11)]
        public string Mac;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=12)]
        public string PostageHash;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=13)]
        public byte[][] ImageData;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=14)]
        public HoldForPickUpFacility HoldForPickUpFacility;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=15)]
        public string FormURL;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=16)]
        public string Reference1;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=17)]
        public string Reference2;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=18)]
        public string Reference3;
        
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=19)]
        public string Reference4;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=20)]
        public string labelCategory;

        [System.Xml.Serialization.XmlElementAttribute(DataType="base64Binary")]
        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=21)]
        public byte[] IndiciumData;

        [System.ServiceModel.MessageBodyMemberAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order=22)]
        public string LabelID;
        
        public CreateIndiciumResponse() {
        }
        
        public CreateIndiciumResponse(string Authenticator, string IntegratorTxID, string TrackingNumber, string EncodedTrackingNumber, string BannerText, string TrailingSuperScript, string ReturnTrackingNumber, RateV42 Rate, System.Guid StampsTxID, string URL, PostageBalance PostageBalance, string Mac, string PostageHash, byte[][] ImageData, HoldForPickUpFacility HoldForPickUpFacility, string FormURL, string Reference1, string Reference2, string Reference3, string Reference4, string labelCategory, byte[] IndiciumData, string LabelID) {
            this.Authenticator = Authenticator;
            this.IntegratorTxID = IntegratorTxID;
            this.TrackingNumber = TrackingNumber;
            this.EncodedTrackingNumber = EncodedTrackingNumber;
            this.BannerText = BannerText;
            this.TrailingSuperScript = TrailingSuperScript;
            this.ReturnTrackingNumber = ReturnTrackingNumber;
            this.Rate = Rate;
            this.StampsTxID = StampsTxID;
            this.URL = URL;
            this.PostageBalance = PostageBalance;
            this.Mac = Mac;
            this.PostageHash = PostageHash;
            this.ImageData = ImageData;
            this.HoldForPickUpFacility = HoldForPickUpFacility;
            this.FormURL = FormURL;
            this.Reference1 = Reference1;
            this.Reference2 = Reference2;
            this.Reference3 = Reference3;
            this.Reference4 = Reference4;
            this.labelCategory = labelCategory;
            this.IndiciumData = IndiciumData;
            this.LabelID = LabelID;
        }
    }
}
