using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Rate
{
    [XmlType(Namespace = "http://fedex.com/ws/rate/v31")]
    [GeneratedCode("svcutil", "4.6.1055.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    public class ReturnShipmentDetail
    {
        private ReturnType returnTypeField;

        private bool returnTypeFieldSpecified;

        private Rma rmaField;

        private ReturnEMailDetail returnEMailDetailField;

        private ReturnAssociationDetail returnAssociationField;

        [XmlElement(Order = 0)]
        public ReturnType ReturnType
        {
            get
            {
                return this.returnTypeField;
            }
            set
            {
                this.returnTypeField = value;
            }
        }

        [XmlIgnore]
        public bool ReturnTypeSpecified
        {
            get
            {
                return this.returnTypeFieldSpecified;
            }
            set
            {
                this.returnTypeFieldSpecified = value;
            }
        }

        [XmlElement(Order = 1)]
        public Rma Rma
        {
            get
            {
                return this.rmaField;
            }
            set
            {
                this.rmaField = value;
            }
        }

        [XmlElement(Order = 2)]
        public ReturnEMailDetail ReturnEMailDetail
        {
            get
            {
                return this.returnEMailDetailField;
            }
            set
            {
                this.returnEMailDetailField = value;
            }
        }

        [XmlElement(Order = 3)]
        public ReturnAssociationDetail ReturnAssociation
        {
            get
            {
                return this.returnAssociationField;
            }
            set
            {
                this.returnAssociationField = value;
            }
        }
    }
}
