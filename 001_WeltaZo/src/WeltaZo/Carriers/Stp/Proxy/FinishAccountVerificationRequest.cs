using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "FinishAccountVerification", WrapperNamespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    [EditorBrowsableAttribute(EditorBrowsableState.Advanced)]
    public class FinishAccountVerificationRequest
    {
        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        public object Item;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 1)]
        public string PhoneVerificationCode;
        
        public FinishAccountVerificationRequest()
        {
        }
        
        public FinishAccountVerificationRequest(object Item, string PhoneVerificationCode)
        {
            this.Item = Item;
            this.PhoneVerificationCode = PhoneVerificationCode;
        }
    }
}
