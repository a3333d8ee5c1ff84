using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location
{
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class ListLocationsReply
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class ListLocationsRequest
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class LookupLocationReply
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class LookupLocationRequest
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class SearchLocationsReply
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class SearchLocationsRequest
    {
    }
}
