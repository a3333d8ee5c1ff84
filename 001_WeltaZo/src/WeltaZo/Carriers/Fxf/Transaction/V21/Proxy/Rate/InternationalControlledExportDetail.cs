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
    public class InternationalControlledExportDetail
    {
        private InternationalControlledExportType typeField;

        private bool typeFieldSpecified;

        private string foreignTradeZoneCodeField;

        private string entryNumberField;

        private string licenseOrPermitNumberField;

        private System.DateTime licenseOrPermitExpirationDateField;

        private bool licenseOrPermitExpirationDateFieldSpecified;

        [XmlElement(Order = 0)]
        public InternationalControlledExportType Type
        {
            get
            {
                return this.typeField;
            }
            set
            {
                this.typeField = value;
            }
        }

        [XmlIgnore]
        public bool TypeSpecified
        {
            get
            {
                return this.typeFieldSpecified;
            }
            set
            {
                this.typeFieldSpecified = value;
            }
        }

        [XmlElement(Order = 1)]
        public string ForeignTradeZoneCode
        {
            get
            {
                return this.foreignTradeZoneCodeField;
            }
            set
            {
                this.foreignTradeZoneCodeField = value;
            }
        }

        [XmlElement(Order = 2)]
        public string EntryNumber
        {
            get
            {
                return this.entryNumberField;
            }
            set
            {
                this.entryNumberField = value;
            }
        }

        [XmlElement(Order = 3)]
        public string LicenseOrPermitNumber
        {
            get
            {
                return this.licenseOrPermitNumberField;
            }
            set
            {
                this.licenseOrPermitNumberField = value;
            }
        }

        [XmlElement(DataType = "date", Order = 4)]
        public System.DateTime LicenseOrPermitExpirationDate
        {
            get
            {
                return this.licenseOrPermitExpirationDateField;
            }
            set
            {
                this.licenseOrPermitExpirationDateField = value;
            }
        }

        [XmlIgnore]
        public bool LicenseOrPermitExpirationDateSpecified
        {
            get
            {
                return this.licenseOrPermitExpirationDateFieldSpecified;
            }
            set
            {
                this.licenseOrPermitExpirationDateFieldSpecified = value;
            }
        }
    }
}
