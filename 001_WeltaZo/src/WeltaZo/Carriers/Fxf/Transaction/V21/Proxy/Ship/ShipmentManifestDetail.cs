using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship
{
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/ship/v28")]
    public class ShipmentManifestDetail
    {
        private CustomerReferenceType manifestReferenceTypeField;

        private bool manifestReferenceTypeFieldSpecified;

        [XmlElementAttribute(Order = 0)]
        public CustomerReferenceType ManifestReferenceType
        {
            get { return manifestReferenceTypeField; }
            set { manifestReferenceTypeField = value; }
        }

        [XmlIgnoreAttribute()]
        public bool ManifestReferenceTypeSpecified
        {
            get { return manifestReferenceTypeFieldSpecified; }
            set { manifestReferenceTypeFieldSpecified = value; }
        }
    }
}
