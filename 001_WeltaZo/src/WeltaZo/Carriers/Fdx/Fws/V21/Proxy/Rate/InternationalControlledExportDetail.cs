using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Xml.Serialization;
using System;
using System.ComponentModel;
using System.Web.Services;

namespace WeltaZo.Carriers.Fdx.Fws.V21.Proxy.Rate {
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [Serializable()]
    [XmlTypeAttribute(Namespace="http://fedex.com/ws/rate/v31")]
    public class InternationalControlledExportDetail {
        
        private InternationalControlledExportType typeField;
        
        private bool typeFieldSpecified;
        
        private string foreignTradeZoneCodeField;
        
        private string entryNumberField;
        
        private string licenseOrPermitNumberField;
        
        private System.DateTime licenseOrPermitExpirationDateField;
        
        private bool licenseOrPermitExpirationDateFieldSpecified;
        
        [XmlElementAttribute(Order=0)]
        public InternationalControlledExportType Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool TypeSpecified {
            get {
                return this.typeFieldSpecified;
            }
            set {
                this.typeFieldSpecified = value;
            }
        }
        
        [XmlElementAttribute(Order=1)]
        public string ForeignTradeZoneCode {
            get {
                return this.foreignTradeZoneCodeField;
            }
            set {
                this.foreignTradeZoneCodeField = value;
            }
        }
        
        [XmlElementAttribute(Order=2)]
        public string EntryNumber {
            get {
                return this.entryNumberField;
            }
            set {
                this.entryNumberField = value;
            }
        }
        
        [XmlElementAttribute(Order=3)]
        public string LicenseOrPermitNumber {
            get {
                return this.licenseOrPermitNumberField;
            }
            set {
                this.licenseOrPermitNumberField = value;
            }
        }
        
        [XmlElementAttribute(DataType="date", Order=4)]
        public System.DateTime LicenseOrPermitExpirationDate {
            get {
                return this.licenseOrPermitExpirationDateField;
            }
            set {
                this.licenseOrPermitExpirationDateField = value;
            }
        }
        
        [XmlIgnoreAttribute()]
        public bool LicenseOrPermitExpirationDateSpecified {
            get {
                return this.licenseOrPermitExpirationDateFieldSpecified;
            }
            set {
                this.licenseOrPermitExpirationDateFieldSpecified = value;
            }
        }
    }
}
