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
    [XmlRootAttribute("ex1AccountProperties", Namespace = "http://WeltaZo.com/Management.xsd", IsNullable = false)]
    public class Ex1AccountProperties
    {
        private string customerIdField;

        private string usernameField;

        private string passwordField;

        private string referenceFieldField;

        private PosRatingForPubRate posRatingForPubRateField;

        private bool sampleOnlyField;

        private AccountType accountTypeField;

        private string signupEndPointField;

        private string shippingEndPointField;

        /// <remarks/>
        public Ex1AccountProperties()
        {
            this.posRatingForPubRateField = PosRatingForPubRate.Retail;
            this.sampleOnlyField = true;
            this.accountTypeField = AccountType.Production;
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string CustomerId
        {
            get
            {
                return this.customerIdField;
            }
            set
            {
                this.customerIdField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string Username
        {
            get
            {
                return this.usernameField;
            }
            set
            {
                this.usernameField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string Password
        {
            get
            {
                return this.passwordField;
            }
            set
            {
                this.passwordField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ReferenceField
        {
            get
            {
                return this.referenceFieldField;
            }
            set
            {
                this.referenceFieldField = value;
            }
        }

        /// <remarks/>
        public PosRatingForPubRate PosRatingForPubRate
        {
            get
            {
                return this.posRatingForPubRateField;
            }
            set
            {
                this.posRatingForPubRateField = value;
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
        public AccountType AccountType
        {
            get
            {
                return this.accountTypeField;
            }
            set
            {
                this.accountTypeField = value;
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
        [XmlElementAttribute(IsNullable = true)]
        public string ShippingEndPoint
        {
            get
            {
                return this.shippingEndPointField;
            }
            set
            {
                this.shippingEndPointField = value;
            }
        }
    }
}
