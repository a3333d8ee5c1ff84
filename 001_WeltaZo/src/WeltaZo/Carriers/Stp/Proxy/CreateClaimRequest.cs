using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "CreateClaim", WrapperNamespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    public class CreateClaimRequest
    {
        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        public object Item;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 1)]
        public System.Guid StampsTxID;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 2)]
        public PGClaimType ClaimType;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 3)]
        public string ItemDescription;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 4)]
        public string recipientPhoneNumber;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 5)]
        public string RecipientEmail;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 6)]
        public decimal RequestedClaimAmount;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 7)]
        public string[] ProofOfValueURL;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 8)]
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0.0")]
        public decimal OrderValue;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 9)]
        [System.ComponentModel.DefaultValueAttribute(typeof(decimal), "0.0")]
        public decimal EndUserRefund;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 10)]
        public string[] ProofOfDamageURL;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 11)]
        public string claimContactName;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 12)]
        public string claimContactEmail;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 13)]
        public string claimContactPhoneNumber;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 14)]
        public string claimAddress;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 15)]
        public string claimCity;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 16)]
        public string claimState;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 17)]
        public string claimCountry;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 18)]
        public string claimZIP;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 19)]
        [System.ComponentModel.DefaultValueAttribute(Stp.Proxy.PGClaimPaymentType.AccountBalance)]
        public PGClaimPaymentType claimPaymentPreference;
        
        public CreateClaimRequest()
        {
        }
        
        public CreateClaimRequest(
            object Item, 
            System.Guid StampsTxID, 
            PGClaimType ClaimType, 
            string ItemDescription, 
            string recipientPhoneNumber, 
            string RecipientEmail, 
            decimal RequestedClaimAmount, 
            string[] ProofOfValueURL, 
            decimal OrderValue, 
            decimal EndUserRefund, 
            string[] ProofOfDamageURL, 
            string claimContactName, 
            string claimContactEmail, 
            string claimContactPhoneNumber, 
            string claimAddress, 
            string claimCity, 
            string claimState, 
            string claimCountry, 
            string claimZIP, 
            PGClaimPaymentType claimPaymentPreference)
        {
            this.Item = Item;
            this.StampsTxID = StampsTxID;
            this.ClaimType = ClaimType;
            this.ItemDescription = ItemDescription;
            this.recipientPhoneNumber = recipientPhoneNumber;
            this.RecipientEmail = RecipientEmail;
            this.RequestedClaimAmount = RequestedClaimAmount;
            this.ProofOfValueURL = ProofOfValueURL;
            this.OrderValue = OrderValue;
            this.EndUserRefund = EndUserRefund;
            this.ProofOfDamageURL = ProofOfDamageURL;
            this.claimContactName = claimContactName;
            this.claimContactEmail = claimContactEmail;
            this.claimContactPhoneNumber = claimContactPhoneNumber;
            this.claimAddress = claimAddress;
            this.claimCity = claimCity;
            this.claimState = claimState;
            this.claimCountry = claimCountry;
            this.claimZIP = claimZIP;
            this.claimPaymentPreference = claimPaymentPreference;
        }
    }
}
