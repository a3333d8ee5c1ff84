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
    [XmlRootAttribute("fsdAccountProperties", Namespace = "http://WeltaZo.com/Management.xsd", IsNullable = false)]
    public class FsdAccountProperties
    {
        private string fsdUserNameField;

        private string fsdUserPasswordField;

        private string fsdUserKeyField;

        private string billingAccountNumberField;

        private string productDescriptionField;

        private string promoCodeField;

        private string readyTimeField;

        private string businessHoursOpenTimeField;

        private string businessHoursCloseTimeField;

        private string signatureOptionField;

        private string productDescriptionRefFieldField;

        private string referenceField1Field;

        private string referenceField2Field;

        private string referenceField3Field;

        private string referenceField4Field;

        private string referenceField5Field;

        private string labelRef1TextField;

        private string labelRef1FieldField;

        private string labelRef2TextField;

        private string labelRef2FieldField;

        private string labelRef3TextField;

        private string labelRef3FieldField;

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FsdUserName
        {
            get
            {
                return this.fsdUserNameField;
            }
            set
            {
                this.fsdUserNameField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FsdUserPassword
        {
            get
            {
                return this.fsdUserPasswordField;
            }
            set
            {
                this.fsdUserPasswordField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FsdUserKey
        {
            get
            {
                return this.fsdUserKeyField;
            }
            set
            {
                this.fsdUserKeyField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string BillingAccountNumber
        {
            get
            {
                return this.billingAccountNumberField;
            }
            set
            {
                this.billingAccountNumberField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ProductDescription
        {
            get
            {
                return this.productDescriptionField;
            }
            set
            {
                this.productDescriptionField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string PromoCode
        {
            get
            {
                return this.promoCodeField;
            }
            set
            {
                this.promoCodeField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ReadyTime
        {
            get
            {
                return this.readyTimeField;
            }
            set
            {
                this.readyTimeField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string BusinessHoursOpenTime
        {
            get
            {
                return this.businessHoursOpenTimeField;
            }
            set
            {
                this.businessHoursOpenTimeField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string BusinessHoursCloseTime
        {
            get
            {
                return this.businessHoursCloseTimeField;
            }
            set
            {
                this.businessHoursCloseTimeField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string SignatureOption
        {
            get
            {
                return this.signatureOptionField;
            }
            set
            {
                this.signatureOptionField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ProductDescriptionRefField
        {
            get
            {
                return this.productDescriptionRefFieldField;
            }
            set
            {
                this.productDescriptionRefFieldField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ReferenceField1
        {
            get
            {
                return this.referenceField1Field;
            }
            set
            {
                this.referenceField1Field = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ReferenceField2
        {
            get
            {
                return this.referenceField2Field;
            }
            set
            {
                this.referenceField2Field = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ReferenceField3
        {
            get
            {
                return this.referenceField3Field;
            }
            set
            {
                this.referenceField3Field = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ReferenceField4
        {
            get
            {
                return this.referenceField4Field;
            }
            set
            {
                this.referenceField4Field = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ReferenceField5
        {
            get
            {
                return this.referenceField5Field;
            }
            set
            {
                this.referenceField5Field = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string LabelRef1Text
        {
            get
            {
                return this.labelRef1TextField;
            }
            set
            {
                this.labelRef1TextField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string LabelRef1Field
        {
            get
            {
                return this.labelRef1FieldField;
            }
            set
            {
                this.labelRef1FieldField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string LabelRef2Text
        {
            get
            {
                return this.labelRef2TextField;
            }
            set
            {
                this.labelRef2TextField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string LabelRef2Field
        {
            get
            {
                return this.labelRef2FieldField;
            }
            set
            {
                this.labelRef2FieldField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string LabelRef3Text
        {
            get
            {
                return this.labelRef3TextField;
            }
            set
            {
                this.labelRef3TextField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string LabelRef3Field
        {
            get
            {
                return this.labelRef3FieldField;
            }
            set
            {
                this.labelRef3FieldField = value;
            }
        }
    }
}
