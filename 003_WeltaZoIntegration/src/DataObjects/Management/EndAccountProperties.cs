using System;
using System.Xml.Serialization;

namespace WeltaZo.Integration.DataObjects.Management
{
    /// <remarks/>
    [SerializableAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://WeltaZo.com/Management.xsd")]
    [XmlRootAttribute("endAccountProperties", Namespace = "http://WeltaZo.com/Management.xsd", IsNullable = false)]
    public class EndAccountProperties
    {
        private string accountIDField;

        private string passPhraseField;

        private bool sampleOnlyField;

        private string costCenterFieldField;

        private string reference1FieldField;

        private string reference2FieldField;

        private string reference3FieldField;

        private string reference4FieldField;

        private string rubberStamp1FieldField;

        private string rubberStamp2FieldField;

        private string rubberStamp3FieldField;

        private string signupEndPointField;

        private FromAddressMode fromAddressModeField;

        /// <remarks/>
        public EndAccountProperties()
        {
            this.sampleOnlyField = true;
            this.fromAddressModeField = WeltaZo.Integration.DataObjects.Management.FromAddressMode.DropShipping;
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string AccountID
        {
            get
            {
                return this.accountIDField;
            }
            set
            {
                this.accountIDField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string PassPhrase
        {
            get
            {
                return this.passPhraseField;
            }
            set
            {
                this.passPhraseField = value;
            }
        }

        /// <remarks/>
        public bool SampleOnly
        {
            get
            {
                return this.sampleOnlyField;
            }
            set
            {
                this.sampleOnlyField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string CostCenterField
        {
            get
            {
                return this.costCenterFieldField;
            }
            set
            {
                this.costCenterFieldField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string Reference1Field
        {
            get
            {
                return this.reference1FieldField;
            }
            set
            {
                this.reference1FieldField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string Reference2Field
        {
            get
            {
                return this.reference2FieldField;
            }
            set
            {
                this.reference2FieldField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string Reference3Field
        {
            get
            {
                return this.reference3FieldField;
            }
            set
            {
                this.reference3FieldField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string Reference4Field
        {
            get
            {
                return this.reference4FieldField;
            }
            set
            {
                this.reference4FieldField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string RubberStamp1Field
        {
            get
            {
                return this.rubberStamp1FieldField;
            }
            set
            {
                this.rubberStamp1FieldField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string RubberStamp2Field
        {
            get
            {
                return this.rubberStamp2FieldField;
            }
            set
            {
                this.rubberStamp2FieldField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string RubberStamp3Field
        {
            get
            {
                return this.rubberStamp3FieldField;
            }
            set
            {
                this.rubberStamp3FieldField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string SignupEndPoint
        {
            get
            {
                return this.signupEndPointField;
            }
            set
            {
                this.signupEndPointField = value;
            }
        }

        /// <remarks/>
        public FromAddressMode FromAddressMode
        {
            get
            {
                return this.fromAddressModeField;
            }
            set
            {
                this.fromAddressModeField = value;
            }
        }
    }
}
