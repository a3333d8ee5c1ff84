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
    public class WebAuthenticationCredential
    {
        private string keyField;

        private string passwordField;

        [XmlElementAttribute(Order = 0)]
        public string Key
        {
            get { return keyField; }
            set { keyField = value; }
        }

        [XmlElementAttribute(Order = 1)]
        public string Password
        {
            get { return passwordField; }
            set { passwordField = value; }
        }
    }
}
