using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "CreateClaimResponse", WrapperNamespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    public class CreateClaimResponse
    {
        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 0)]
        public string Authenticator;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 1)]
        public System.Guid StampsTxID;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 2)]
        public long ClaimID;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 3)]
        public PGClaimStatus ClaimStatus;
        
        public CreateClaimResponse()
        {
        }

        public CreateClaimResponse(string Authenticator, System.Guid StampsTxID, long ClaimID, PGClaimStatus ClaimStatus)
        {
            this.Authenticator = Authenticator;
            this.StampsTxID = StampsTxID;
            this.ClaimID = ClaimID;
            this.ClaimStatus = ClaimStatus;
        }
    }
}
