using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "RegisterAccount", WrapperNamespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    public class RegisterAccountRequest
    {
        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 0)]
        public System.Guid IntegrationID;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 1)]
        public string UserName;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 2)]
        public string Password;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 3)]
        public CodewordType Codeword1Type;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 4)]
        public string Codeword1;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 5)]
        public CodewordType Codeword2Type;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 6)]
        public string Codeword2;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 7)]
        public Address PhysicalAddress;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 8)]
        public Address MailingAddress;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 9)]
        public MachineInfo MachineInfo;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 10)]
        public string Email;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 11)]
        public AccountType AccountType;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 12)]
        public string PromoCode;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 13)]
        [System.Xml.Serialization.XmlElementAttribute("PPL", typeof(PPLAccount))]
        [System.Xml.Serialization.XmlElementAttribute("AchAccount", typeof(AchAccount))]
        [System.Xml.Serialization.XmlElementAttribute("CreditCard", typeof(CreditCard))]
        public object Item;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 14)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<bool> SendEmail;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 15)]
        [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
        public System.Nullable<bool> ResetPasswordAfterRegistration;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 16)]
        [System.ComponentModel.DefaultValueAttribute("USD")]
        public string UserCurrency;
        
        public RegisterAccountRequest()
        {
        }
        
        public RegisterAccountRequest(
            System.Guid IntegrationID, 
            string UserName, 
            string Password, 
            CodewordType Codeword1Type, 
            string Codeword1, 
            CodewordType Codeword2Type, 
            string Codeword2, 
            Address PhysicalAddress, 
            Address MailingAddress, 
            MachineInfo MachineInfo, 
            string Email, 
            AccountType AccountType, 
            string PromoCode, 
            object Item, 
            System.Nullable<bool> SendEmail, 
            System.Nullable<bool> ResetPasswordAfterRegistration, 
            string UserCurrency)
        {
            this.IntegrationID = IntegrationID;
            this.UserName = UserName;
            this.Password = Password;
            this.Codeword1Type = Codeword1Type;
            this.Codeword1 = Codeword1;
            this.Codeword2Type = Codeword2Type;
            this.Codeword2 = Codeword2;
            this.PhysicalAddress = PhysicalAddress;
            this.MailingAddress = MailingAddress;
            this.MachineInfo = MachineInfo;
            this.Email = Email;
            this.AccountType = AccountType;
            this.PromoCode = PromoCode;
            this.Item = Item;
            this.SendEmail = SendEmail;
            this.ResetPasswordAfterRegistration = ResetPasswordAfterRegistration;
            this.UserCurrency = UserCurrency;
        }
    }
}
