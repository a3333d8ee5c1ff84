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
    [System.Xml.Serialization.XmlRootAttribute("ascAccountProperties", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public class AscAccountProperties {
        
        private AccountType transactionModeField;
        
        private string shipperNumberField;
        
        private string subaccountNumberField;
        
        private string processingLocationField;
        
        private string dispatchNumRefField;
        
        private string customerRef1FieldField;
        
        private string customerRef2FieldField;
        
        private string customerRef3FieldField;
        
        public AscAccountProperties() {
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
        public string ShipperNumber {
            get {
                return this.shipperNumberField;
            }
            set {
                this.shipperNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string SubaccountNumber {
            get {
                return this.subaccountNumberField;
            }
            set {
                this.subaccountNumberField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string ProcessingLocation {
            get {
                return this.processingLocationField;
            }
            set {
                this.processingLocationField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string DispatchNumRef {
            get {
                return this.dispatchNumRefField;
            }
            set {
                this.dispatchNumRefField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CustomerRef1Field {
            get {
                return this.customerRef1FieldField;
            }
            set {
                this.customerRef1FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CustomerRef2Field {
            get {
                return this.customerRef2FieldField;
            }
            set {
                this.customerRef2FieldField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CustomerRef3Field {
            get {
                return this.customerRef3FieldField;
            }
            set {
                this.customerRef3FieldField = value;
            }
        }
    }
}
