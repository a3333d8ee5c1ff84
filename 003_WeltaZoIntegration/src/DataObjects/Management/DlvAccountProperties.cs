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
    [XmlRootAttribute("dlvAccountProperties", Namespace = "http://WeltaZo.com/Management.xsd", IsNullable = false)]
    public class DlvAccountProperties
    {
        private DlvTransactionMode transactionModeField;

        private string storeIDField;

        private string storeAliasField;

        private string storeTypeField;

        private bool storeOffersDeliveryField;

        private bool storeOffersFetchesField;

        private string orderReferenceField;

        private string latestReadyTimeField;

        private string labelRef1TextField;

        private string labelRef1FieldField;

        private string labelRef2TextField;

        private string labelRef2FieldField;

        private string labelRef3TextField;

        private string labelRef3FieldField;

        /// <remarks/>
        public DlvAccountProperties()
        {
            this.transactionModeField = DlvTransactionMode.Production;
        }

        /// <remarks/>
        public DlvTransactionMode TransactionMode
        {
            get
            {
                return this.transactionModeField;
            }
            set
            {
                this.transactionModeField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string StoreID
        {
            get
            {
                return this.storeIDField;
            }
            set
            {
                this.storeIDField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string StoreAlias
        {
            get
            {
                return this.storeAliasField;
            }
            set
            {
                this.storeAliasField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string StoreType
        {
            get
            {
                return this.storeTypeField;
            }
            set
            {
                this.storeTypeField = value;
            }
        }

        /// <remarks/>
        public bool StoreOffersDelivery
        {
            get
            {
                return this.storeOffersDeliveryField;
            }
            set
            {
                this.storeOffersDeliveryField = value;
            }
        }

        /// <remarks/>
        public bool StoreOffersFetches
        {
            get
            {
                return this.storeOffersFetchesField;
            }
            set
            {
                this.storeOffersFetchesField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string OrderReference
        {
            get
            {
                return this.orderReferenceField;
            }
            set
            {
                this.orderReferenceField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string LatestReadyTime
        {
            get
            {
                return this.latestReadyTimeField;
            }
            set
            {
                this.latestReadyTimeField = value;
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
