namespace WeltaZo.Carriers.End.Proxy {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4161.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="www.envmgr.com/LabelService")]
    public class PackagePickupCancelRequest : DataValidator {
        
        private string requestIDField;
        
        private string useAddressOnFileField;
        
        private PhysicalPickupAddress physicalPickupAddressField;
        
        private string confirmationNumberField;
        
        private string carrierField;
        
        private string carrierPickupTypeField;
        
        private string requesterIDField;
        
        private CertifiedIntermediary certifiedIntermediaryField;
        
        private string testField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string RequestID {
            get {
                return this.requestIDField;
            }
            set {
                this.requestIDField = value;
                this.RaisePropertyChanged("RequestID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string UseAddressOnFile {
            get {
                return this.useAddressOnFileField;
            }
            set {
                this.useAddressOnFileField = value;
                this.RaisePropertyChanged("UseAddressOnFile");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public PhysicalPickupAddress PhysicalPickupAddress {
            get {
                return this.physicalPickupAddressField;
            }
            set {
                this.physicalPickupAddressField = value;
                this.RaisePropertyChanged("PhysicalPickupAddress");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string ConfirmationNumber {
            get {
                return this.confirmationNumberField;
            }
            set {
                this.confirmationNumberField = value;
                this.RaisePropertyChanged("ConfirmationNumber");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string Carrier {
            get {
                return this.carrierField;
            }
            set {
                this.carrierField = value;
                this.RaisePropertyChanged("Carrier");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string CarrierPickupType {
            get {
                return this.carrierPickupTypeField;
            }
            set {
                this.carrierPickupTypeField = value;
                this.RaisePropertyChanged("CarrierPickupType");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string RequesterID {
            get {
                return this.requesterIDField;
            }
            set {
                this.requesterIDField = value;
                this.RaisePropertyChanged("RequesterID");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public CertifiedIntermediary CertifiedIntermediary {
            get {
                return this.certifiedIntermediaryField;
            }
            set {
                this.certifiedIntermediaryField = value;
                this.RaisePropertyChanged("CertifiedIntermediary");
            }
        }
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Test {
            get {
                return this.testField;
            }
            set {
                this.testField = value;
                this.RaisePropertyChanged("Test");
            }
        }
    }
}
