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
    [XmlRootAttribute("fimAccountProperties", Namespace = "http://WeltaZo.com/Management.xsd", IsNullable = false)]
    public class FimAccountProperties
    {
        private string custCodeField;

        private string serviceIDField;

        private string aWBReferenceFieldField;

        private string shipperReferenceFieldField;

        private FimAirWaybillMode aWBModeField;

        /// <remarks/>
        public FimAccountProperties()
        {
            this.aWBModeField = FimAirWaybillMode.Manual;
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string CustCode
        {
            get
            {
                return this.custCodeField;
            }
            set
            {
                this.custCodeField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ServiceID
        {
            get
            {
                return this.serviceIDField;
            }
            set
            {
                this.serviceIDField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string AWBReferenceField
        {
            get
            {
                return this.aWBReferenceFieldField;
            }
            set
            {
                this.aWBReferenceFieldField = value;
            }
        }

        /// <remarks/>
        [XmlElementAttribute(IsNullable = true)]
        public string ShipperReferenceField
        {
            get
            {
                return this.shipperReferenceFieldField;
            }
            set
            {
                this.shipperReferenceFieldField = value;
            }
        }

        /// <remarks/>
        public FimAirWaybillMode AWBMode
        {
            get
            {
                return this.aWBModeField;
            }
            set
            {
                this.aWBModeField = value;
            }
        }
    }
}
