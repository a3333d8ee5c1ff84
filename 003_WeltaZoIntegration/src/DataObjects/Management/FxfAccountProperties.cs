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
    [XmlRootAttribute("fxfAccountProperties", Namespace = "http://WeltaZo.com/Management.xsd", IsNullable = false)]
    public class FxfAccountProperties
    {
        private string meterNumberField;

        private FxfBOLFormat bOLFormatField;

        private string shipmentReferencePOField;

        private string shipmentReferenceINField;

        private string shipmentReferenceCRField;

        private string shipmentReferenceSIField;

        private string packageReferencePOField;

        private string packageReferenceINField;

        private string packageReferenceCRField;

        private string fwsAccountNumberField;

        private string fwsHubIDField;

        private string fwsUserKeyField;

        private string fwsUserPwdField;

        private string fwsUserVersionField;

        private string fwsMeterVersionField;

        private Nullable<bool> registeredField;

        private Nullable<bool> subscribedField;

        /// <remarks/>
        public FxfAccountProperties()
        {
            this.bOLFormatField = FxfBOLFormat.FXF;
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string MeterNumber
        {
            get
            {
                return this.meterNumberField;
            }
            set
            {
                this.meterNumberField = value;
            }
        }

        /// <remarks/>
        public FxfBOLFormat BOLFormat
        {
            get
            {
                return this.bOLFormatField;
            }
            set
            {
                this.bOLFormatField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ShipmentReferencePO
        {
            get
            {
                return this.shipmentReferencePOField;
            }
            set
            {
                this.shipmentReferencePOField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ShipmentReferenceIN
        {
            get
            {
                return this.shipmentReferenceINField;
            }
            set
            {
                this.shipmentReferenceINField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ShipmentReferenceCR
        {
            get
            {
                return this.shipmentReferenceCRField;
            }
            set
            {
                this.shipmentReferenceCRField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ShipmentReferenceSI
        {
            get
            {
                return this.shipmentReferenceSIField;
            }
            set
            {
                this.shipmentReferenceSIField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string PackageReferencePO
        {
            get
            {
                return this.packageReferencePOField;
            }
            set
            {
                this.packageReferencePOField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string PackageReferenceIN
        {
            get
            {
                return this.packageReferenceINField;
            }
            set
            {
                this.packageReferenceINField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string PackageReferenceCR
        {
            get
            {
                return this.packageReferenceCRField;
            }
            set
            {
                this.packageReferenceCRField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FwsAccountNumber
        {
            get
            {
                return this.fwsAccountNumberField;
            }
            set
            {
                this.fwsAccountNumberField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FwsHubID
        {
            get
            {
                return this.fwsHubIDField;
            }
            set
            {
                this.fwsHubIDField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FwsUserKey
        {
            get
            {
                return this.fwsUserKeyField;
            }
            set
            {
                this.fwsUserKeyField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FwsUserPwd
        {
            get
            {
                return this.fwsUserPwdField;
            }
            set
            {
                this.fwsUserPwdField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FwsUserVersion
        {
            get
            {
                return this.fwsUserVersionField;
            }
            set
            {
                this.fwsUserVersionField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FwsMeterVersion
        {
            get
            {
                return this.fwsMeterVersionField;
            }
            set
            {
                this.fwsMeterVersionField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public Nullable<bool> Registered
        {
            get
            {
                return this.registeredField;
            }
            set
            {
                this.registeredField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public Nullable<bool> Subscribed
        {
            get
            {
                return this.subscribedField;
            }
            set
            {
                this.subscribedField = value;
            }
        }
    }
}
