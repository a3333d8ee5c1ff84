using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
namespace WeltaZo.Integration.DataObjects.Management
{
    
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("delAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class DelAccountProperties {
        
        private AccountType transactionModeField;
        
        private string pickupContactNameField;
        
        private string pickupContactPhoneField;
        
        private string pickupContactEmailField;
        
        private string pickupReadyTimeField;
        
        private string serviceTypeField;
        
        private string parcelTypeField;
        
        private string vehicleTypeField;
        
        private string referenceNumber1Field;
        
        private string referenceNumber2Field;
        
        private string labelRef1TextField;
        
        private string labelRef1FieldField;
        
        private string labelRef2TextField;
        
        private string labelRef2FieldField;
        
        private string labelRef3TextField;
        
        private string labelRef3FieldField;
        
        public DelAccountProperties() {
            this.transactionModeField = AccountType.Test;
        }

        public AccountType TransactionMode {
            get {
                return this.transactionModeField;
            }
            set {
                this.transactionModeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PickupContactName {
            get {
                return this.pickupContactNameField;
            }
            set {
                this.pickupContactNameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PickupContactPhone {
            get {
                return this.pickupContactPhoneField;
            }
            set {
                this.pickupContactPhoneField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PickupContactEmail {
            get {
                return this.pickupContactEmailField;
            }
            set {
                this.pickupContactEmailField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string PickupReadyTime {
            get {
                return this.pickupReadyTimeField;
            }
            set {
                this.pickupReadyTimeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ServiceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ParcelType {
            get {
                return this.parcelTypeField;
            }
            set {
                this.parcelTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string VehicleType {
            get {
                return this.vehicleTypeField;
            }
            set {
                this.vehicleTypeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceNumber1 {
            get {
                return this.referenceNumber1Field;
            }
            set {
                this.referenceNumber1Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ReferenceNumber2 {
            get {
                return this.referenceNumber2Field;
            }
            set {
                this.referenceNumber2Field = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Text {
            get {
                return this.labelRef1TextField;
            }
            set {
                this.labelRef1TextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef1Field {
            get {
                return this.labelRef1FieldField;
            }
            set {
                this.labelRef1FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Text {
            get {
                return this.labelRef2TextField;
            }
            set {
                this.labelRef2TextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef2Field {
            get {
                return this.labelRef2FieldField;
            }
            set {
                this.labelRef2FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef3Text {
            get {
                return this.labelRef3TextField;
            }
            set {
                this.labelRef3TextField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string LabelRef3Field {
            get {
                return this.labelRef3FieldField;
            }
            set {
                this.labelRef3FieldField = value;
            }
        }
    }
}
