using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fdx.Fws.V21.Proxy.OpenShip
{
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/openship/v18")]
    public class Address
    {
        public string City { get; set; }

        public string CountryCode { get; set; }

        public string CountryName { get; set; }

        public string PostalCode { get; set; }

        public string StateOrProvinceCode { get; set; }

        [XmlElementAttribute("StreetLines")]
        public string[] StreetLines { get; set; }
    }
}
