using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "RegisterAccountResponse", WrapperNamespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    public class RegisterAccountResponse
    {
        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 0)]
        public RegistrationStatus RegistrationStatus;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 1)]
        public string SuggestedUserName;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 2)]
        public int UserId;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 3)]
        public string PromoUrl;
        
        public RegisterAccountResponse()
        {
        }

        public RegisterAccountResponse(RegistrationStatus RegistrationStatus, string SuggestedUserName, int UserId, string PromoUrl)
        {
            this.RegistrationStatus = RegistrationStatus;
            this.SuggestedUserName = SuggestedUserName;
            this.UserId = UserId;
            this.PromoUrl = PromoUrl;
        }
    }
}
