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
    public class WebAuthenticationDetail
    {

        private WebAuthenticationCredential parentCredentialField;

        private WebAuthenticationCredential userCredentialField;

        [XmlElementAttribute(Order = 0)]
        public WebAuthenticationCredential ParentCredential
        {
            get { return parentCredentialField; }
            set { parentCredentialField = value; }
        }

        [XmlElementAttribute(Order = 1)]
        public WebAuthenticationCredential UserCredential
        {
            get { return userCredentialField; }
            set { userCredentialField = value; }
        }
    }
}
