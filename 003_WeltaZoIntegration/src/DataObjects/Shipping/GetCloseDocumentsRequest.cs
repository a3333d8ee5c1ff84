namespace WeltaZo.Integration.DataObjects.Shipping {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getCloseDocumentsRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public partial class GetCloseDocumentsRequest {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private string accountNumberField;
        
        private string closeNumberField;
        
        private CloseDocumentType closeDocumentTypeField;
        
        private bool labelsAsPdfField;
        
        private DocumentParameter[] documentParametersField;
        
        public GetCloseDocumentsRequest() {
            this.closeDocumentTypeField = CloseDocumentType.ANY;
            this.labelsAsPdfField = false;
        }
        
        /// <remarks/>
        public string SiteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public string CloseNumber {
            get {
                return this.closeNumberField;
            }
            set {
                this.closeNumberField = value;
            }
        }
        
        /// <remarks/>
        public CloseDocumentType CloseDocumentType {
            get {
                return this.closeDocumentTypeField;
            }
            set {
                this.closeDocumentTypeField = value;
            }
        }
        
        /// <remarks/>
        public bool LabelsAsPdf {
            get {
                return this.labelsAsPdfField;
            }
            set {
                this.labelsAsPdfField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("DocumentParameters", IsNullable=true)]
        public DocumentParameter[] DocumentParameters {
            get {
                return this.documentParametersField;
            }
            set {
                this.documentParametersField = value;
            }
        }
    }
}
