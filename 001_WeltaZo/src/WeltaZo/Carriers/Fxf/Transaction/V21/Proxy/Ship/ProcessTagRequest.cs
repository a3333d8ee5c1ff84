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
    public class ProcessTagRequest
    {
        private WebAuthenticationDetail webAuthenticationDetailField;

        private ClientDetail clientDetailField;

        private TransactionDetail transactionDetailField;

        private VersionId versionField;

        private RequestedShipment requestedShipmentField;

        [XmlElementAttribute(Order = 0)]
        public WebAuthenticationDetail WebAuthenticationDetail
        {
            get { return webAuthenticationDetailField; }
            set { webAuthenticationDetailField = value; }
        }

        [XmlElementAttribute(Order = 1)]
        public ClientDetail ClientDetail
        {
            get { return clientDetailField; }
            set { clientDetailField = value; }
        }

        [XmlElementAttribute(Order = 2)]
        public TransactionDetail TransactionDetail
        {
            get { return transactionDetailField; }
            set { transactionDetailField = value; }
        }

        [XmlElementAttribute(Order = 3)]
        public VersionId Version
        {
            get { return versionField; }
            set { versionField = value; }
        }

        [XmlElementAttribute(Order = 4)]
        public RequestedShipment RequestedShipment
        {
            get { return requestedShipmentField; }
            set { requestedShipmentField = value; }
        }
    }
}
