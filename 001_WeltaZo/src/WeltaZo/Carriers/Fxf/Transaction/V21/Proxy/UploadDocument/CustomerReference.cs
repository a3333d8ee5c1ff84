namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.UploadDocument
{
    using System.CodeDom.Compiler;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.ComponentModel;

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/uploaddocument/v19")]
    public class CustomerReference
    {

        private CustomerReferenceType customerReferenceTypeField;

        private bool customerReferenceTypeFieldSpecified;

        private string valueField;

        [XmlElementAttribute(Order = 0)]
        public CustomerReferenceType CustomerReferenceType
        {
            get
            {
                return this.customerReferenceTypeField;
            }
            set
            {
                this.customerReferenceTypeField = value;
            }
        }

        [XmlIgnoreAttribute()]
        public bool CustomerReferenceTypeSpecified
        {
            get
            {
                return this.customerReferenceTypeFieldSpecified;
            }
            set
            {
                this.customerReferenceTypeFieldSpecified = value;
            }
        }

        [XmlElementAttribute(Order = 1)]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
