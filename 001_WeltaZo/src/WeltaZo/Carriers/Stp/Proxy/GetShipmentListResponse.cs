using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "GetShipmentListResponse", WrapperNamespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    public class GetShipmentListResponse
    {

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 0)]
        public string Authenticator;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 1)]
        public string ShipmentListToken;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 2)]
        public int TotalPages;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 3)]
        public ShipmentV34[] Shipments;
        
        public GetShipmentListResponse()
        {
        }
        
        public GetShipmentListResponse(
            string Authenticator, 
            string ShipmentListToken, 
            int TotalPages, 
            ShipmentV34[] Shipments)
        {
            this.Authenticator = Authenticator;
            this.ShipmentListToken = ShipmentListToken;
            this.TotalPages = TotalPages;
            this.Shipments = Shipments;
        }
    }
}
