namespace WeltaZo.Carriers.Stp.Proxy {
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV31))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV30))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV29))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV28))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV27))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV26))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV25))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV24))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV23))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV22))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV32))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV33))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV34))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV35))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV36))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV37))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV38))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV39))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV40))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV41))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV42))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV43))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV44))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV45))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV46))]
    public partial class CapabilitiesV21 : CapabilitiesV20 {
        
        private bool canPrintDeliveredDutyPaidField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool CanPrintDeliveredDutyPaid {
            get {
                return this.canPrintDeliveredDutyPaidField;
            }
            set {
                this.canPrintDeliveredDutyPaidField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV31))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV30))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV29))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV28))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV27))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV26))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV25))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV24))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV23))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV46))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV32))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV33))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV34))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV35))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV36))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV37))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV38))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV39))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV40))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV43))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV44))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV45))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV42))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV41))]
    public partial class CapabilitiesV22 : CapabilitiesV21 {
        
        private bool canPrintUSPSReturnField;
        
        private bool canPrintStandaloneUSPSReturnField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool CanPrintUSPSReturn {
            get {
                return this.canPrintUSPSReturnField;
            }
            set {
                this.canPrintUSPSReturnField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool CanPrintStandaloneUSPSReturn {
            get {
                return this.canPrintStandaloneUSPSReturnField;
            }
            set {
                this.canPrintStandaloneUSPSReturnField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV31))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV30))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV29))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV28))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV27))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV26))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV25))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV24))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV46))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV45))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV44))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV43))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV42))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV41))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV40))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV39))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV38))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV37))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV36))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV35))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV34))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV33))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV32))]
    public partial class CapabilitiesV23 : CapabilitiesV22 {
        
        private bool blockSLAFromServiceBannerField;
        
        private bool canPrintMailingLabelField;
        
        private bool isManualManifestingField;
        
        private bool allowNineDigitBarCodeField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool BlockSLAFromServiceBanner {
            get {
                return this.blockSLAFromServiceBannerField;
            }
            set {
                this.blockSLAFromServiceBannerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool CanPrintMailingLabel {
            get {
                return this.canPrintMailingLabelField;
            }
            set {
                this.canPrintMailingLabelField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool IsManualManifesting {
            get {
                return this.isManualManifestingField;
            }
            set {
                this.isManualManifestingField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool AllowNineDigitBarCode {
            get {
                return this.allowNineDigitBarCodeField;
            }
            set {
                this.allowNineDigitBarCodeField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV31))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV30))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV29))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV28))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV27))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV26))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV25))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV46))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV34))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV35))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV36))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV37))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV38))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV33))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV39))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV40))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV43))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV32))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV44))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV45))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV41))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV42))]
    public partial class CapabilitiesV24 : CapabilitiesV23 {
        
        private bool canPrintGlobalPostPlusField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool CanPrintGlobalPostPlus {
            get {
                return this.canPrintGlobalPostPlusField;
            }
            set {
                this.canPrintGlobalPostPlusField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV32))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV31))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV30))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV46))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV33))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV34))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV35))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV36))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV37))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV38))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV39))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV40))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV43))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV44))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV45))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV42))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV41))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV26))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV27))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV28))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV29))]
    public partial class CapabilitiesV25 : CapabilitiesV24 {
        
        private bool postalOverrideField;
        
        private bool globalPostPostalField;
        
        private bool canPurchaseParcelGuardInsuranceField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool PostalOverride {
            get {
                return this.postalOverrideField;
            }
            set {
                this.postalOverrideField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool GlobalPostPostal {
            get {
                return this.globalPostPostalField;
            }
            set {
                this.globalPostPostalField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool CanPurchaseParcelGuardInsurance {
            get {
                return this.canPurchaseParcelGuardInsuranceField;
            }
            set {
                this.canPurchaseParcelGuardInsuranceField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV31))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV30))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV46))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV45))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV44))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV43))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV42))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV41))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV40))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV39))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV38))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV37))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV36))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV35))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV34))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV33))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV32))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV29))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV28))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV27))]
    public partial class CapabilitiesV26 : CapabilitiesV25 {
        
        private bool canPrintPMODField;
        
        private bool canPrintPMEODField;
        
        private bool canPrintRetailGroundField;
        
        private bool canPrintPSLWField;
        
        private bool zPBField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool CanPrintPMOD {
            get {
                return this.canPrintPMODField;
            }
            set {
                this.canPrintPMODField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool CanPrintPMEOD {
            get {
                return this.canPrintPMEODField;
            }
            set {
                this.canPrintPMEODField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public bool CanPrintRetailGround {
            get {
                return this.canPrintRetailGroundField;
            }
            set {
                this.canPrintRetailGroundField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public bool CanPrintPSLW {
            get {
                return this.canPrintPSLWField;
            }
            set {
                this.canPrintPSLWField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool ZPB {
            get {
                return this.zPBField;
            }
            set {
                this.zPBField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV28))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV29))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV33))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV32))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV31))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV30))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV46))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV45))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV44))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV43))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV42))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV41))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV40))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV39))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV38))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV37))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV36))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV35))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV34))]
    public partial class CapabilitiesV27 : CapabilitiesV26 {
        
        private bool alwaysIncludeDefaultImageOnShippingLabelsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool AlwaysIncludeDefaultImageOnShippingLabels {
            get {
                return this.alwaysIncludeDefaultImageOnShippingLabelsField;
            }
            set {
                this.alwaysIncludeDefaultImageOnShippingLabelsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV32))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV29))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV46))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV45))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV44))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV43))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV42))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV41))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV40))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV39))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV38))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV37))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV36))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV35))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV34))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV33))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV31))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV30))]
    public partial class CapabilitiesV28 : CapabilitiesV27 {
        
        private bool canPrintUnfundedIndiciumField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool CanPrintUnfundedIndicium {
            get {
                return this.canPrintUnfundedIndiciumField;
            }
            set {
                this.canPrintUnfundedIndiciumField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV35))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV33))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV32))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV31))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV46))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV45))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV44))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV43))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV42))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV41))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV40))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV36))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV37))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV39))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV30))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV34))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV38))]
    public partial class CapabilitiesV29 : CapabilitiesV28 {
        
        private bool canPrintFCMIFlatDelConField;
        
        private bool canBypassDomesticCustomsField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool CanPrintFCMIFlatDelCon {
            get {
                return this.canPrintFCMIFlatDelConField;
            }
            set {
                this.canPrintFCMIFlatDelConField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public bool CanBypassDomesticCustoms {
            get {
                return this.canBypassDomesticCustomsField;
            }
            set {
                this.canBypassDomesticCustomsField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://stamps.com/xml/namespace/2021/09/swsim/SwsimV119")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV32))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV46))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV45))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV44))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV43))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV42))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV41))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV40))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV39))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV38))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV37))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV36))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV35))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV34))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV33))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(CapabilitiesV31))]
    public partial class CapabilitiesV30 : CapabilitiesV29 {
        
        private bool canPrintDALSALORField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public bool CanPrintDALSALOR {
            get {
                return this.canPrintDALSALORField;
            }
            set {
                this.canPrintDALSALORField = value;
            }
        }
    }
}
