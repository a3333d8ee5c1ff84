using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "AddImageResponse", WrapperNamespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    public class AddImageResponse
    {
        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 0)]
        public string Authenticator;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 1)]
        public string ImageId;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 2)]
        public string ImageUrl;
        
        public AddImageResponse()
        {
        }

        public AddImageResponse(string Authenticator, string ImageId, string ImageUrl)
        {
            this.Authenticator = Authenticator;
            this.ImageId = ImageId;
            this.ImageUrl = ImageUrl;
        }
    }
}
