using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Stp.Proxy
{
    [GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContractAttribute(WrapperName = "GetShipmentList", WrapperNamespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", IsWrapped = true)]
    [DebuggerStepThroughAttribute()]
    public class GetShipmentListRequest
    {
        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 0)]
        [System.Xml.Serialization.XmlElementAttribute("Authenticator", typeof(string))]
        [System.Xml.Serialization.XmlElementAttribute("Credentials", typeof(Credentials))]
        public object Item;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 1)]
        [System.ComponentModel.DefaultValueAttribute("50")]
        [System.Xml.Serialization.XmlElementAttribute(DataType = "integer")]
        public string ShipmentsPerPage;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 2)]
        public Filters Filters;

        [MessageBodyMemberAttribute(Namespace = "http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119", Order = 3)]
        public IncludeField[] IncludeFields;
        
        public GetShipmentListRequest()
        {
        }
        
        public GetShipmentListRequest(object Item, string ShipmentsPerPage, Filters Filters, IncludeField[] IncludeFields)
        {
            this.Item = Item;
            this.ShipmentsPerPage = ShipmentsPerPage;
            this.Filters = Filters;
            this.IncludeFields = IncludeFields;
        }
    }
}
