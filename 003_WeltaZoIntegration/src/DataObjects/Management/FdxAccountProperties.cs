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
    [XmlRootAttribute("fdxAccountProperties", Namespace = "http://WeltaZo.com/Management.xsd", IsNullable = false)]
    public class FdxAccountProperties
    {
        private string meterNumberField;

        private string serverHostNameField;

        private string serverPortField;

        private string serverVersionField;

        private Nullable<bool> disableServerField;

        private string groundSReferencePOField;

        private string groundSReferenceINField;

        private string groundSReferenceCRField;

        private string groundSReferenceSIField;

        private string groundPReferencePOField;

        private string groundPReferenceINField;

        private string groundPReferenceCRField;

        private string groundMultiweightRefField;

        private FdxMeterType meterTypeField;

        private string fwsAccountNumberField;

        private string fwsHubIDField;

        private string fwsUserKeyField;

        private string fwsUserPwdField;

        private string fwsUserVersionField;

        private string fwsMeterVersionField;

        private Nullable<bool> registeredField;

        private Nullable<bool> subscribedField;

        private string groundSReferenceDTField;

        private string fwsReferenceCRField;

        private string fwsReferenceSIField;

        private string fwsReferencePOField;

        private string fwsReferenceINField;

        private string fwsReferenceDTField;

        /// <remarks/>
        public FdxAccountProperties()
        {
            this.meterTypeField = FdxMeterType.FSMS;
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
        [XmlElementAttribute(IsNullable = true)]
        public string ServerHostName
        {
            get
            {
                return this.serverHostNameField;
            }
            set
            {
                this.serverHostNameField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ServerPort
        {
            get
            {
                return this.serverPortField;
            }
            set
            {
                this.serverPortField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ServerVersion
        {
            get
            {
                return this.serverVersionField;
            }
            set
            {
                this.serverVersionField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public Nullable<bool> DisableServer
        {
            get
            {
                return this.disableServerField;
            }
            set
            {
                this.disableServerField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string GroundSReferencePO
        {
            get
            {
                return this.groundSReferencePOField;
            }
            set
            {
                this.groundSReferencePOField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string GroundSReferenceIN
        {
            get
            {
                return this.groundSReferenceINField;
            }
            set
            {
                this.groundSReferenceINField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string GroundSReferenceCR
        {
            get
            {
                return this.groundSReferenceCRField;
            }
            set
            {
                this.groundSReferenceCRField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string GroundSReferenceSI
        {
            get
            {
                return this.groundSReferenceSIField;
            }
            set
            {
                this.groundSReferenceSIField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string GroundPReferencePO
        {
            get
            {
                return this.groundPReferencePOField;
            }
            set
            {
                this.groundPReferencePOField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string GroundPReferenceIN
        {
            get
            {
                return this.groundPReferenceINField;
            }
            set
            {
                this.groundPReferenceINField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string GroundPReferenceCR
        {
            get
            {
                return this.groundPReferenceCRField;
            }
            set
            {
                this.groundPReferenceCRField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string GroundMultiweightRef
        {
            get
            {
                return this.groundMultiweightRefField;
            }
            set
            {
                this.groundMultiweightRefField = value;
            }
        }

        /// <remarks/>
        public FdxMeterType MeterType
        {
            get
            {
                return this.meterTypeField;
            }
            set
            {
                this.meterTypeField = value;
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

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string GroundSReferenceDT
        {
            get
            {
                return this.groundSReferenceDTField;
            }
            set
            {
                this.groundSReferenceDTField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FwsReferenceCR
        {
            get
            {
                return this.fwsReferenceCRField;
            }
            set
            {
                this.fwsReferenceCRField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FwsReferenceSI
        {
            get
            {
                return this.fwsReferenceSIField;
            }
            set
            {
                this.fwsReferenceSIField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FwsReferencePO
        {
            get
            {
                return this.fwsReferencePOField;
            }
            set
            {
                this.fwsReferencePOField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FwsReferenceIN
        {
            get
            {
                return this.fwsReferenceINField;
            }
            set
            {
                this.fwsReferenceINField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string FwsReferenceDT
        {
            get
            {
                return this.fwsReferenceDTField;
            }
            set
            {
                this.fwsReferenceDTField = value;
            }
        }
    }
}
