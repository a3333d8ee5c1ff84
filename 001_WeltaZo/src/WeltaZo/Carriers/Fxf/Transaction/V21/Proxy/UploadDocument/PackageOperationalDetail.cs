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
    public class PackageOperationalDetail
    {

        private string astraHandlingTextField;

        private OperationalInstruction[] operationalInstructionsField;

        private PackageBarcodes barcodesField;

        private string groundServiceCodeField;

        [XmlElementAttribute(Order = 0)]
        public string AstraHandlingText
        {
            get
            {
                return this.astraHandlingTextField;
            }
            set
            {
                this.astraHandlingTextField = value;
            }
        }

        [XmlElementAttribute("OperationalInstructions", Order = 1)]
        public OperationalInstruction[] OperationalInstructions
        {
            get
            {
                return this.operationalInstructionsField;
            }
            set
            {
                this.operationalInstructionsField = value;
            }
        }

        [XmlElementAttribute(Order = 2)]
        public PackageBarcodes Barcodes
        {
            get
            {
                return this.barcodesField;
            }
            set
            {
                this.barcodesField = value;
            }
        }

        [XmlElementAttribute(Order = 3)]
        public string GroundServiceCode
        {
            get
            {
                return this.groundServiceCodeField;
            }
            set
            {
                this.groundServiceCodeField = value;
            }
        }
    }
}
