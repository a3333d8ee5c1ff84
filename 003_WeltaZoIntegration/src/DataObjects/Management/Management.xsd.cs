#pragma warning disable 1591

namespace WeltaZo.Integration.DataObjects.Management {
    using System.Xml.Serialization;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("managementResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ManagementResponse {
        
        private bool resultField;
        
        private Message[] messagesField;
        
        /// <remarks/>
        public bool Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        /// <remarks/>
        public Message[] Messages {
            get {
                return this.messagesField;
            }
            set {
                this.messagesField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("account", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class Account {
        
        private string siteNameField;
        
        private AccountProperties accountPropertiesField;
        
        private string accountNumberField;
        
        private string carrierAbbreviationField;
        
        private string accountNameField;
        
        private bool isDefaultField;
        
        private bool isActiveField;
        
        private string ratingOriginZipField;
        
        private bool hasShipmentField;
        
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
        public AccountProperties AccountProperties {
            get {
                return this.accountPropertiesField;
            }
            set {
                this.accountPropertiesField = value;
            }
        }
        
        /// <remarks/>
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        /// <remarks/>
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public string AccountName {
            get {
                return this.accountNameField;
            }
            set {
                this.accountNameField = value;
            }
        }
        
        /// <remarks/>
        public bool IsDefault {
            get {
                return this.isDefaultField;
            }
            set {
                this.isDefaultField = value;
            }
        }
        
        /// <remarks/>
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public string RatingOriginZip {
            get {
                return this.ratingOriginZipField;
            }
            set {
                this.ratingOriginZipField = value;
            }
        }
        
        /// <remarks/>
        public bool HasShipment {
            get {
                return this.hasShipmentField;
            }
            set {
                this.hasShipmentField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addAccountRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddAccountRequest {
        
        private Account accountField;
        
        /// <remarks/>
        public Account Account {
            get {
                return this.accountField;
            }
            set {
                this.accountField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("setAccountStatusRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SetAccountStatusRequest {
        
        private Account accountField;
        
        /// <remarks/>
        public Account Account {
            get {
                return this.accountField;
            }
            set {
                this.accountField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("setAccountPropertiesRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SetAccountPropertiesRequest {
        
        private Account accountField;
        
        private string newAccountNameField;
        
        /// <remarks/>
        public Account Account {
            get {
                return this.accountField;
            }
            set {
                this.accountField = value;
            }
        }
        
        /// <remarks/>
        public string NewAccountName {
            get {
                return this.newAccountNameField;
            }
            set {
                this.newAccountNameField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("deleteAccountRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class DeleteAccountRequest {
        
        private CarrierAccountIdentifier accountIdentifierField;
        
        /// <remarks/>
        public CarrierAccountIdentifier AccountIdentifier {
            get {
                return this.accountIdentifierField;
            }
            set {
                this.accountIdentifierField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listAccountsRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListAccountsRequest {
        
        private AccountFilterParameter[] accountFilterField;
        
        /// <remarks/>
        public AccountFilterParameter[] AccountFilter {
            get {
                return this.accountFilterField;
            }
            set {
                this.accountFilterField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listAccountsResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListAccountsResponse {
        
        private Account[] accountsField;
        
        /// <remarks/>
        public Account[] Accounts {
            get {
                return this.accountsField;
            }
            set {
                this.accountsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("accountFilterParameter", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AccountFilterParameter {
        
        private AccountFilterAttribute accountFilterAttributeField;
        
        private string accountFilterValueField;
        
        /// <remarks/>
        public AccountFilterAttribute AccountFilterAttribute {
            get {
                return this.accountFilterAttributeField;
            }
            set {
                this.accountFilterAttributeField = value;
            }
        }
        
        /// <remarks/>
        public string AccountFilterValue {
            get {
                return this.accountFilterValueField;
            }
            set {
                this.accountFilterValueField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("setCarrierServiceConfigurationRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SetCarrierServiceConfigurationRequest {
        
        private Account accountField;
        
        private string serviceCodeField;
        
        private CarrierServiceParameter[] carrierServiceConfigurationField;
        
        /// <remarks/>
        public Account Account {
            get {
                return this.accountField;
            }
            set {
                this.accountField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceCode {
            get {
                return this.serviceCodeField;
            }
            set {
                this.serviceCodeField = value;
            }
        }
        
        /// <remarks/>
        public CarrierServiceParameter[] CarrierServiceConfiguration {
            get {
                return this.carrierServiceConfigurationField;
            }
            set {
                this.carrierServiceConfigurationField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addPeripheralRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddPeripheralRequest {
        
        private Peripheral peripheralField;
        
        private string[] workstationNamesField;
        
        /// <remarks/>
        public Peripheral Peripheral {
            get {
                return this.peripheralField;
            }
            set {
                this.peripheralField = value;
            }
        }
        
        /// <remarks/>
        public string[] WorkstationNames {
            get {
                return this.workstationNamesField;
            }
            set {
                this.workstationNamesField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("editPeripheralRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class EditPeripheralRequest {
        
        private Peripheral peripheralField;
        
        private string[] workstationNamesField;
        
        /// <remarks/>
        public Peripheral Peripheral {
            get {
                return this.peripheralField;
            }
            set {
                this.peripheralField = value;
            }
        }
        
        /// <remarks/>
        public string[] WorkstationNames {
            get {
                return this.workstationNamesField;
            }
            set {
                this.workstationNamesField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("deletePeripheralRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class DeletePeripheralRequest {
        
        private string workstationPeripheralNameField;
        
        private string[] workstationNamesField;
        
        /// <remarks/>
        public string WorkstationPeripheralName {
            get {
                return this.workstationPeripheralNameField;
            }
            set {
                this.workstationPeripheralNameField = value;
            }
        }
        
        /// <remarks/>
        public string[] WorkstationNames {
            get {
                return this.workstationNamesField;
            }
            set {
                this.workstationNamesField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listPeripheralsRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListPeripheralsRequest {
        
        private PeripheralFilterParameter[] peripheralFilterField;
        
        /// <remarks/>
        public PeripheralFilterParameter[] PeripheralFilter {
            get {
                return this.peripheralFilterField;
            }
            set {
                this.peripheralFilterField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listPeripheralsResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListPeripheralsResponse {
        
        private Peripheral[] peripheralsField;
        
        /// <remarks/>
        public Peripheral[] Peripherals {
            get {
                return this.peripheralsField;
            }
            set {
                this.peripheralsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listPeripheralTypesResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListPeripheralTypesResponse {
        
        private PeripheralType[] peripheralTypesField;
        
        /// <remarks/>
        public PeripheralType[] PeripheralTypes {
            get {
                return this.peripheralTypesField;
            }
            set {
                this.peripheralTypesField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addPeripheralProfileRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddPeripheralProfileRequest {
        
        private PeripheralProfile peripheralProfileField;
        
        /// <remarks/>
        public PeripheralProfile PeripheralProfile {
            get {
                return this.peripheralProfileField;
            }
            set {
                this.peripheralProfileField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("editPeripheralProfileRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class EditPeripheralProfileRequest {
        
        private PeripheralProfile peripheralProfileField;
        
        /// <remarks/>
        public PeripheralProfile PeripheralProfile {
            get {
                return this.peripheralProfileField;
            }
            set {
                this.peripheralProfileField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("deletePeripheralProfileRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class DeletePeripheralProfileRequest {
        
        private string peripheralProfileNameField;
        
        /// <remarks/>
        public string PeripheralProfileName {
            get {
                return this.peripheralProfileNameField;
            }
            set {
                this.peripheralProfileNameField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listPeripheralProfilesRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListPeripheralProfilesRequest {
        
        private ProfileFilterParameter[] profileFilterField;
        
        /// <remarks/>
        public ProfileFilterParameter[] ProfileFilter {
            get {
                return this.profileFilterField;
            }
            set {
                this.profileFilterField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listPeripheralProfilesResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListPeripheralProfilesResponse {
        
        private PeripheralProfile[] peripheralProfilesField;
        
        /// <remarks/>
        public PeripheralProfile[] PeripheralProfiles {
            get {
                return this.peripheralProfilesField;
            }
            set {
                this.peripheralProfilesField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("peripheralProfile", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class PeripheralProfile {
        
        private string nameField;
        
        private string descriptionField;
        
        private Peripheral[] peripheralsField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public Peripheral[] Peripherals {
            get {
                return this.peripheralsField;
            }
            set {
                this.peripheralsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("peripheral", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class Peripheral {
        
        private string peripheralNameField;
        
        private string peripheralTypeField;
        
        private string manufacturerField;
        
        private string modelNumberField;
        
        private string connectModeField;
        
        private string workstationPeripheralNameField;
        
        private string workstationPeripheralDescField;
        
        private string portField;
        
        private string bitRateField;
        
        private string parityField;
        
        private string dataBitsField;
        
        private string stopBitsField;
        
        private string flowControlField;
        
        private string windowsDeviceNameField;
        
        private string cmdPrefixField;
        
        private string cmdField;
        
        private string cmdSuffixField;
        
        private string vendorIDField;
        
        private string productIDField;
        
        /// <remarks/>
        public string PeripheralName {
            get {
                return this.peripheralNameField;
            }
            set {
                this.peripheralNameField = value;
            }
        }
        
        /// <remarks/>
        public string PeripheralType {
            get {
                return this.peripheralTypeField;
            }
            set {
                this.peripheralTypeField = value;
            }
        }
        
        /// <remarks/>
        public string Manufacturer {
            get {
                return this.manufacturerField;
            }
            set {
                this.manufacturerField = value;
            }
        }
        
        /// <remarks/>
        public string ModelNumber {
            get {
                return this.modelNumberField;
            }
            set {
                this.modelNumberField = value;
            }
        }
        
        /// <remarks/>
        public string ConnectMode {
            get {
                return this.connectModeField;
            }
            set {
                this.connectModeField = value;
            }
        }
        
        /// <remarks/>
        public string WorkstationPeripheralName {
            get {
                return this.workstationPeripheralNameField;
            }
            set {
                this.workstationPeripheralNameField = value;
            }
        }
        
        /// <remarks/>
        public string WorkstationPeripheralDesc {
            get {
                return this.workstationPeripheralDescField;
            }
            set {
                this.workstationPeripheralDescField = value;
            }
        }
        
        /// <remarks/>
        public string Port {
            get {
                return this.portField;
            }
            set {
                this.portField = value;
            }
        }
        
        /// <remarks/>
        public string BitRate {
            get {
                return this.bitRateField;
            }
            set {
                this.bitRateField = value;
            }
        }
        
        /// <remarks/>
        public string Parity {
            get {
                return this.parityField;
            }
            set {
                this.parityField = value;
            }
        }
        
        /// <remarks/>
        public string DataBits {
            get {
                return this.dataBitsField;
            }
            set {
                this.dataBitsField = value;
            }
        }
        
        /// <remarks/>
        public string StopBits {
            get {
                return this.stopBitsField;
            }
            set {
                this.stopBitsField = value;
            }
        }
        
        /// <remarks/>
        public string FlowControl {
            get {
                return this.flowControlField;
            }
            set {
                this.flowControlField = value;
            }
        }
        
        /// <remarks/>
        public string WindowsDeviceName {
            get {
                return this.windowsDeviceNameField;
            }
            set {
                this.windowsDeviceNameField = value;
            }
        }
        
        /// <remarks/>
        public string CmdPrefix {
            get {
                return this.cmdPrefixField;
            }
            set {
                this.cmdPrefixField = value;
            }
        }
        
        /// <remarks/>
        public string Cmd {
            get {
                return this.cmdField;
            }
            set {
                this.cmdField = value;
            }
        }
        
        /// <remarks/>
        public string CmdSuffix {
            get {
                return this.cmdSuffixField;
            }
            set {
                this.cmdSuffixField = value;
            }
        }
        
        /// <remarks/>
        public string VendorID {
            get {
                return this.vendorIDField;
            }
            set {
                this.vendorIDField = value;
            }
        }
        
        /// <remarks/>
        public string ProductID {
            get {
                return this.productIDField;
            }
            set {
                this.productIDField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addRateShopGroupRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddRateShopGroupRequest {
        
        private RateShopGroup rateShopGroupField;
        
        /// <remarks/>
        public RateShopGroup RateShopGroup {
            get {
                return this.rateShopGroupField;
            }
            set {
                this.rateShopGroupField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addRateShopGroupServicesRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddRateShopGroupServicesRequest {
        
        private RateShopGroup rateShopGroupField;
        
        /// <remarks/>
        public RateShopGroup RateShopGroup {
            get {
                return this.rateShopGroupField;
            }
            set {
                this.rateShopGroupField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("deleteRateShopGroupServicesRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class DeleteRateShopGroupServicesRequest {
        
        private RateShopGroup rateShopGroupField;
        
        /// <remarks/>
        public RateShopGroup RateShopGroup {
            get {
                return this.rateShopGroupField;
            }
            set {
                this.rateShopGroupField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("deleteRateShopGroupRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class DeleteRateShopGroupRequest {
        
        private string siteNameField;
        
        private string rateShopGroupNameField;
        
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
        public string RateShopGroupName {
            get {
                return this.rateShopGroupNameField;
            }
            set {
                this.rateShopGroupNameField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("setRateShopGroupStatusRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SetRateShopGroupStatusRequest {
        
        private string siteNameField;
        
        private string rateShopGroupNameField;
        
        private bool isActiveField;
        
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
        public string RateShopGroupName {
            get {
                return this.rateShopGroupNameField;
            }
            set {
                this.rateShopGroupNameField = value;
            }
        }
        
        /// <remarks/>
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listRateShopGroupsRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListRateShopGroupsRequest {
        
        private RateShopGroupFilterParameter[] rateShopGroupFilterField;
        
        /// <remarks/>
        public RateShopGroupFilterParameter[] RateShopGroupFilter {
            get {
                return this.rateShopGroupFilterField;
            }
            set {
                this.rateShopGroupFilterField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listRateShopGroupsResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListRateShopGroupsResponse {
        
        private RateShopGroup[] rateShopGroupsField;
        
        /// <remarks/>
        public RateShopGroup[] RateShopGroups {
            get {
                return this.rateShopGroupsField;
            }
            set {
                this.rateShopGroupsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("rateShopGroupFilterParameter", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class RateShopGroupFilterParameter {
        
        private RateShopGroupFilterAttribute rateShopGroupFilterAttributeField;
        
        private string rateShopGroupFilterValueField;
        
        /// <remarks/>
        public RateShopGroupFilterAttribute RateShopGroupFilterAttribute {
            get {
                return this.rateShopGroupFilterAttributeField;
            }
            set {
                this.rateShopGroupFilterAttributeField = value;
            }
        }
        
        /// <remarks/>
        public string RateShopGroupFilterValue {
            get {
                return this.rateShopGroupFilterValueField;
            }
            set {
                this.rateShopGroupFilterValueField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("rateShopGroup", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class RateShopGroup {
        
        private string nameField;
        
        private string siteNameField;
        
        private bool isActiveField;
        
        private string descriptionField;
        
        private SiteService[] servicesField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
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
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public SiteService[] Services {
            get {
                return this.servicesField;
            }
            set {
                this.servicesField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addUserToWorkstationRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddUserToWorkstationRequest {
        
        private string userNameField;
        
        private bool addToAllSiteWorkstationsField;
        
        private string addToAllBySiteNameField;
        
        private SiteWorkstation addToSiteWorkstationField;
        
        private string addToAllByWorkstationNameField;
        
        /// <remarks/>
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        /// <remarks/>
        public bool AddToAllSiteWorkstations {
            get {
                return this.addToAllSiteWorkstationsField;
            }
            set {
                this.addToAllSiteWorkstationsField = value;
            }
        }
        
        /// <remarks/>
        public string AddToAllBySiteName {
            get {
                return this.addToAllBySiteNameField;
            }
            set {
                this.addToAllBySiteNameField = value;
            }
        }
        
        /// <remarks/>
        public SiteWorkstation AddToSiteWorkstation {
            get {
                return this.addToSiteWorkstationField;
            }
            set {
                this.addToSiteWorkstationField = value;
            }
        }
        
        /// <remarks/>
        public string AddToAllByWorkstationName {
            get {
                return this.addToAllByWorkstationNameField;
            }
            set {
                this.addToAllByWorkstationNameField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("removeUserFromWorkstationRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class RemoveUserFromWorkstationRequest {
        
        private string userNameField;
        
        private string removeFromAllByWorkstationNameField;
        
        /// <remarks/>
        public string UserName {
            get {
                return this.userNameField;
            }
            set {
                this.userNameField = value;
            }
        }
        
        /// <remarks/>
        public string RemoveFromAllByWorkstationName {
            get {
                return this.removeFromAllByWorkstationNameField;
            }
            set {
                this.removeFromAllByWorkstationNameField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("siteWorkstation", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SiteWorkstation {
        
        private string siteNameField;
        
        private string workstationNameField;
        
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
        public string WorkstationName {
            get {
                return this.workstationNameField;
            }
            set {
                this.workstationNameField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addWorkstationRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddWorkstationRequest {
        
        private Workstation workstationField;
        
        /// <remarks/>
        public Workstation Workstation {
            get {
                return this.workstationField;
            }
            set {
                this.workstationField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("editWorkstationRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class EditWorkstationRequest {
        
        private Workstation workstationField;
        
        /// <remarks/>
        public Workstation Workstation {
            get {
                return this.workstationField;
            }
            set {
                this.workstationField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("deleteWorkstationRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class DeleteWorkstationRequest {
        
        private string workstationNameField;
        
        /// <remarks/>
        public string WorkstationName {
            get {
                return this.workstationNameField;
            }
            set {
                this.workstationNameField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("addWorkstationToSiteRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class AddWorkstationToSiteRequest {
        
        private string siteNameField;
        
        private string[] workstationNamesField;
        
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
        public string[] WorkstationNames {
            get {
                return this.workstationNamesField;
            }
            set {
                this.workstationNamesField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("removeWorkstationFromSiteRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class RemoveWorkstationFromSiteRequest {
        
        private string siteNameField;
        
        private string[] workstationNamesField;
        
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
        public string[] WorkstationNames {
            get {
                return this.workstationNamesField;
            }
            set {
                this.workstationNamesField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listWorkstationsRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListWorkstationsRequest {
        
        private WorkstationFilterParameter[] workstationFilterField;
        
        /// <remarks/>
        public WorkstationFilterParameter[] WorkstationFilter {
            get {
                return this.workstationFilterField;
            }
            set {
                this.workstationFilterField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listWorkstationsResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListWorkstationsResponse {
        
        private ManagementResponse managementResponseField;
        
        private Workstation[] workstationsField;
        
        /// <remarks/>
        public ManagementResponse ManagementResponse {
            get {
                return this.managementResponseField;
            }
            set {
                this.managementResponseField = value;
            }
        }
        
        /// <remarks/>
        public Workstation[] Workstations {
            get {
                return this.workstationsField;
            }
            set {
                this.workstationsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("workstationFilterParameter", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class WorkstationFilterParameter {
        
        private WorkstationFilterAttribute workstationFilterAttributeField;
        
        private string workstationFilterValueField;
        
        /// <remarks/>
        public WorkstationFilterAttribute WorkstationFilterAttribute {
            get {
                return this.workstationFilterAttributeField;
            }
            set {
                this.workstationFilterAttributeField = value;
            }
        }
        
        /// <remarks/>
        public string WorkstationFilterValue {
            get {
                return this.workstationFilterValueField;
            }
            set {
                this.workstationFilterValueField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("workstation", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class Workstation {
        
        private Peripheral[] peripheralsField;
        
        private string workstationNameField;
        
        private string[] userNamesField;
        
        private string[] siteNamesField;
        
        private string workstationDescriptionField;
        
        private bool isActiveField;
        
        private string clientManagerPortField;
        
        /// <remarks/>
        public Peripheral[] Peripherals {
            get {
                return this.peripheralsField;
            }
            set {
                this.peripheralsField = value;
            }
        }
        
        /// <remarks/>
        public string WorkstationName {
            get {
                return this.workstationNameField;
            }
            set {
                this.workstationNameField = value;
            }
        }
        
        /// <remarks/>
        public string[] UserNames {
            get {
                return this.userNamesField;
            }
            set {
                this.userNamesField = value;
            }
        }
        
        /// <remarks/>
        public string[] SiteNames {
            get {
                return this.siteNamesField;
            }
            set {
                this.siteNamesField = value;
            }
        }
        
        /// <remarks/>
        public string WorkstationDescription {
            get {
                return this.workstationDescriptionField;
            }
            set {
                this.workstationDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public string ClientManagerPort {
            get {
                return this.clientManagerPortField;
            }
            set {
                this.clientManagerPortField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("carrier", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class Carrier {
        
        private CarrierService[] carrierServicesField;
        
        private string carrierAbbreviationField;
        
        private string carrierNameField;
        
        private bool isActiveField;
        
        private bool isGenericCarrierField;
        
        /// <remarks/>
        public CarrierService[] CarrierServices {
            get {
                return this.carrierServicesField;
            }
            set {
                this.carrierServicesField = value;
            }
        }
        
        /// <remarks/>
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public string CarrierName {
            get {
                return this.carrierNameField;
            }
            set {
                this.carrierNameField = value;
            }
        }
        
        /// <remarks/>
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public bool IsGenericCarrier {
            get {
                return this.isGenericCarrierField;
            }
            set {
                this.isGenericCarrierField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("carrierFilterParameter", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class CarrierFilterParameter {
        
        private CarrierFilterAttribute carrierFilterAttributeField;
        
        private string carrierFilterValueField;
        
        /// <remarks/>
        public CarrierFilterAttribute CarrierFilterAttribute {
            get {
                return this.carrierFilterAttributeField;
            }
            set {
                this.carrierFilterAttributeField = value;
            }
        }
        
        /// <remarks/>
        public string CarrierFilterValue {
            get {
                return this.carrierFilterValueField;
            }
            set {
                this.carrierFilterValueField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("carrierService", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class CarrierService {
        
        private CarrierSpecialService[] carrierSpecialServicesField;
        
        private string carrierAbbreviationField;
        
        private string carrierServiceCodeField;
        
        private string carrierServiceDescriptionField;
        
        private string serviceCodeField;
        
        private string serviceDescriptionField;
        
        private bool isActiveField;
        
        private string serviceLevelField;
        
        private string serviceTypeCodeField;
        
        private CarrierServiceType serviceTypeField;
        
        private bool isInternationalField;
        
        private System.DateTime effectiveDateField;
        
        private System.DateTime expirationDateField;
        
        private CarrierServiceParameter[] carrierServiceConfigurationField;
        
        /// <remarks/>
        public CarrierSpecialService[] CarrierSpecialServices {
            get {
                return this.carrierSpecialServicesField;
            }
            set {
                this.carrierSpecialServicesField = value;
            }
        }
        
        /// <remarks/>
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public string CarrierServiceCode {
            get {
                return this.carrierServiceCodeField;
            }
            set {
                this.carrierServiceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string CarrierServiceDescription {
            get {
                return this.carrierServiceDescriptionField;
            }
            set {
                this.carrierServiceDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceCode {
            get {
                return this.serviceCodeField;
            }
            set {
                this.serviceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceDescription {
            get {
                return this.serviceDescriptionField;
            }
            set {
                this.serviceDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceLevel {
            get {
                return this.serviceLevelField;
            }
            set {
                this.serviceLevelField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceTypeCode {
            get {
                return this.serviceTypeCodeField;
            }
            set {
                this.serviceTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        public CarrierServiceType ServiceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }
        
        /// <remarks/>
        public bool IsInternational {
            get {
                return this.isInternationalField;
            }
            set {
                this.isInternationalField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime EffectiveDate {
            get {
                return this.effectiveDateField;
            }
            set {
                this.effectiveDateField = value;
            }
        }
        
        /// <remarks/>
        public System.DateTime ExpirationDate {
            get {
                return this.expirationDateField;
            }
            set {
                this.expirationDateField = value;
            }
        }
        
        /// <remarks/>
        public CarrierServiceParameter[] CarrierServiceConfiguration {
            get {
                return this.carrierServiceConfigurationField;
            }
            set {
                this.carrierServiceConfigurationField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("carrierServiceParameter", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class CarrierServiceParameter {
        
        private CarrierServiceAttribute carrierServiceAttributeField;
        
        private string serviceValueField;
        
        /// <remarks/>
        public CarrierServiceAttribute CarrierServiceAttribute {
            get {
                return this.carrierServiceAttributeField;
            }
            set {
                this.carrierServiceAttributeField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceValue {
            get {
                return this.serviceValueField;
            }
            set {
                this.serviceValueField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("carrierSpecialService", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class CarrierSpecialService {
        
        private string nameField;
        
        private string typeField;
        
        private string descriptionField;
        
        private bool isPackageLevelField;
        
        private bool isActiveField;
        
        private bool isRequiredField;
        
        private decimal pubChargeField;
        
        private decimal negChargeField;
        
        private bool requiresParameterField;
        
        private CarrierSpecialServiceParameter[] carrierSpecialServiceParametersField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public bool IsPackageLevel {
            get {
                return this.isPackageLevelField;
            }
            set {
                this.isPackageLevelField = value;
            }
        }
        
        /// <remarks/>
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public bool IsRequired {
            get {
                return this.isRequiredField;
            }
            set {
                this.isRequiredField = value;
            }
        }
        
        /// <remarks/>
        public decimal PubCharge {
            get {
                return this.pubChargeField;
            }
            set {
                this.pubChargeField = value;
            }
        }
        
        /// <remarks/>
        public decimal NegCharge {
            get {
                return this.negChargeField;
            }
            set {
                this.negChargeField = value;
            }
        }
        
        /// <remarks/>
        public bool RequiresParameter {
            get {
                return this.requiresParameterField;
            }
            set {
                this.requiresParameterField = value;
            }
        }
        
        /// <remarks/>
        public CarrierSpecialServiceParameter[] CarrierSpecialServiceParameters {
            get {
                return this.carrierSpecialServiceParametersField;
            }
            set {
                this.carrierSpecialServiceParametersField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("carrierSpecialServiceParameter", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class CarrierSpecialServiceParameter {
        
        private CarrierSpecialServiceAttribute nameField;
        
        private string ruleField;
        
        private string descriptionField;
        
        private bool isRequiredField;
        
        private string maximumLengthField;
        
        /// <remarks/>
        public CarrierSpecialServiceAttribute Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Rule {
            get {
                return this.ruleField;
            }
            set {
                this.ruleField = value;
            }
        }
        
        /// <remarks/>
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        /// <remarks/>
        public bool IsRequired {
            get {
                return this.isRequiredField;
            }
            set {
                this.isRequiredField = value;
            }
        }
        
        /// <remarks/>
        public string MaximumLength {
            get {
                return this.maximumLengthField;
            }
            set {
                this.maximumLengthField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listSystemCarriersRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListSystemCarriersRequest {
        
        private CarrierFilterParameter[] carrierFilterField;
        
        /// <remarks/>
        public CarrierFilterParameter[] CarrierFilter {
            get {
                return this.carrierFilterField;
            }
            set {
                this.carrierFilterField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listSystemCarriersResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListSystemCarriersResponse {
        
        private ManagementResponse managementResponseField;
        
        private Carrier[] carriersField;
        
        private string preferredCarrierAbbreviationField;
        
        /// <remarks/>
        public ManagementResponse ManagementResponse {
            get {
                return this.managementResponseField;
            }
            set {
                this.managementResponseField = value;
            }
        }
        
        /// <remarks/>
        public Carrier[] Carriers {
            get {
                return this.carriersField;
            }
            set {
                this.carriersField = value;
            }
        }
        
        /// <remarks/>
        public string PreferredCarrierAbbreviation {
            get {
                return this.preferredCarrierAbbreviationField;
            }
            set {
                this.preferredCarrierAbbreviationField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listCompanyCarriersRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListCompanyCarriersRequest {
        
        private CarrierFilterParameter[] carrierFilterField;
        
        /// <remarks/>
        public CarrierFilterParameter[] CarrierFilter {
            get {
                return this.carrierFilterField;
            }
            set {
                this.carrierFilterField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listCompanyCarriersResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListCompanyCarriersResponse {
        
        private Carrier[] carriersField;
        
        /// <remarks/>
        public Carrier[] Carriers {
            get {
                return this.carriersField;
            }
            set {
                this.carriersField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("siteCarriers", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SiteCarriers {
        
        private Carrier[] carriersField;
        
        private string siteNameField;
        
        /// <remarks/>
        public Carrier[] Carriers {
            get {
                return this.carriersField;
            }
            set {
                this.carriersField = value;
            }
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
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("company", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class Company {
        
        private string nameField;
        
        private string aliasField;
        
        private string contactNameField;
        
        private string addressLine1Field;
        
        private string addressLine2Field;
        
        private string addressLine3Field;
        
        private string cityField;
        
        private string stateField;
        
        private string postalCodeField;
        
        private string countryNameField;
        
        private string phoneNumberField;
        
        private string faxNumberField;
        
        private string emailAddressField;
        
        private string[] siteNamesField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Alias {
            get {
                return this.aliasField;
            }
            set {
                this.aliasField = value;
            }
        }
        
        /// <remarks/>
        public string ContactName {
            get {
                return this.contactNameField;
            }
            set {
                this.contactNameField = value;
            }
        }
        
        /// <remarks/>
        public string AddressLine1 {
            get {
                return this.addressLine1Field;
            }
            set {
                this.addressLine1Field = value;
            }
        }
        
        /// <remarks/>
        public string AddressLine2 {
            get {
                return this.addressLine2Field;
            }
            set {
                this.addressLine2Field = value;
            }
        }
        
        /// <remarks/>
        public string AddressLine3 {
            get {
                return this.addressLine3Field;
            }
            set {
                this.addressLine3Field = value;
            }
        }
        
        /// <remarks/>
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        /// <remarks/>
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public string PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
            }
        }
        
        /// <remarks/>
        public string CountryName {
            get {
                return this.countryNameField;
            }
            set {
                this.countryNameField = value;
            }
        }
        
        /// <remarks/>
        public string PhoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
            }
        }
        
        /// <remarks/>
        public string FaxNumber {
            get {
                return this.faxNumberField;
            }
            set {
                this.faxNumberField = value;
            }
        }
        
        /// <remarks/>
        public string EmailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
            }
        }
        
        /// <remarks/>
        public string[] SiteNames {
            get {
                return this.siteNamesField;
            }
            set {
                this.siteNamesField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getCompanyResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class GetCompanyResponse {
        
        private ManagementResponse managementResponseField;
        
        private Company companyField;
        
        /// <remarks/>
        public ManagementResponse ManagementResponse {
            get {
                return this.managementResponseField;
            }
            set {
                this.managementResponseField = value;
            }
        }
        
        /// <remarks/>
        public Company Company {
            get {
                return this.companyField;
            }
            set {
                this.companyField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("site", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class Site {
        
        private string nameField;
        
        private string aliasField;
        
        private string contactNameField;
        
        private string addressLine1Field;
        
        private string addressLine2Field;
        
        private string addressLine3Field;
        
        private string cityField;
        
        private string stateField;
        
        private string postalCodeField;
        
        private string countryNameField;
        
        private string phoneNumberField;
        
        private string faxNumberField;
        
        private string emailAddressField;
        
        private string eINField;
        
        private bool isActiveField;
        
        private bool logRateHistoryField;
        
        private string timezoneField;
        
        private string locationIDField;
        
        private string locationRef1Field;
        
        private string locationRef2Field;
        
        private SiteService[] servicesField;
        
        private string[] carrierAbbreviationsField;
        
        private string[] rateShopGroupNamesField;
        
        private string[] userNamesField;
        
        private string[] workstationNamesField;
        
        private Account[] accountsField;
        
        /// <remarks/>
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        public string Alias {
            get {
                return this.aliasField;
            }
            set {
                this.aliasField = value;
            }
        }
        
        /// <remarks/>
        public string ContactName {
            get {
                return this.contactNameField;
            }
            set {
                this.contactNameField = value;
            }
        }
        
        /// <remarks/>
        public string AddressLine1 {
            get {
                return this.addressLine1Field;
            }
            set {
                this.addressLine1Field = value;
            }
        }
        
        /// <remarks/>
        public string AddressLine2 {
            get {
                return this.addressLine2Field;
            }
            set {
                this.addressLine2Field = value;
            }
        }
        
        /// <remarks/>
        public string AddressLine3 {
            get {
                return this.addressLine3Field;
            }
            set {
                this.addressLine3Field = value;
            }
        }
        
        /// <remarks/>
        public string City {
            get {
                return this.cityField;
            }
            set {
                this.cityField = value;
            }
        }
        
        /// <remarks/>
        public string State {
            get {
                return this.stateField;
            }
            set {
                this.stateField = value;
            }
        }
        
        /// <remarks/>
        public string PostalCode {
            get {
                return this.postalCodeField;
            }
            set {
                this.postalCodeField = value;
            }
        }
        
        /// <remarks/>
        public string CountryName {
            get {
                return this.countryNameField;
            }
            set {
                this.countryNameField = value;
            }
        }
        
        /// <remarks/>
        public string PhoneNumber {
            get {
                return this.phoneNumberField;
            }
            set {
                this.phoneNumberField = value;
            }
        }
        
        /// <remarks/>
        public string FaxNumber {
            get {
                return this.faxNumberField;
            }
            set {
                this.faxNumberField = value;
            }
        }
        
        /// <remarks/>
        public string EmailAddress {
            get {
                return this.emailAddressField;
            }
            set {
                this.emailAddressField = value;
            }
        }
        
        /// <remarks/>
        public string EIN {
            get {
                return this.eINField;
            }
            set {
                this.eINField = value;
            }
        }
        
        /// <remarks/>
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public bool LogRateHistory {
            get {
                return this.logRateHistoryField;
            }
            set {
                this.logRateHistoryField = value;
            }
        }
        
        /// <remarks/>
        public string Timezone {
            get {
                return this.timezoneField;
            }
            set {
                this.timezoneField = value;
            }
        }
        
        /// <remarks/>
        public string LocationID {
            get {
                return this.locationIDField;
            }
            set {
                this.locationIDField = value;
            }
        }
        
        /// <remarks/>
        public string LocationRef1 {
            get {
                return this.locationRef1Field;
            }
            set {
                this.locationRef1Field = value;
            }
        }
        
        /// <remarks/>
        public string LocationRef2 {
            get {
                return this.locationRef2Field;
            }
            set {
                this.locationRef2Field = value;
            }
        }
        
        /// <remarks/>
        public SiteService[] Services {
            get {
                return this.servicesField;
            }
            set {
                this.servicesField = value;
            }
        }
        
        /// <remarks/>
        public string[] CarrierAbbreviations {
            get {
                return this.carrierAbbreviationsField;
            }
            set {
                this.carrierAbbreviationsField = value;
            }
        }
        
        /// <remarks/>
        public string[] RateShopGroupNames {
            get {
                return this.rateShopGroupNamesField;
            }
            set {
                this.rateShopGroupNamesField = value;
            }
        }
        
        /// <remarks/>
        public string[] UserNames {
            get {
                return this.userNamesField;
            }
            set {
                this.userNamesField = value;
            }
        }
        
        /// <remarks/>
        public string[] WorkstationNames {
            get {
                return this.workstationNamesField;
            }
            set {
                this.workstationNamesField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute(IsNullable=false)]
        public Account[] Accounts {
            get {
                return this.accountsField;
            }
            set {
                this.accountsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listSitesRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListSitesRequest {
        
        private SiteFilterParameter[] siteFilterField;
        
        /// <remarks/>
        public SiteFilterParameter[] SiteFilter {
            get {
                return this.siteFilterField;
            }
            set {
                this.siteFilterField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("listSitesResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class ListSitesResponse {
        
        private Site[] sitesField;
        
        /// <remarks/>
        public Site[] Sites {
            get {
                return this.sitesField;
            }
            set {
                this.sitesField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("siteFilterParameter", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SiteFilterParameter {
        
        private SiteFilterAttribute siteFilterAttributeField;
        
        private string siteFilterValueField;
        
        /// <remarks/>
        public SiteFilterAttribute SiteFilterAttribute {
            get {
                return this.siteFilterAttributeField;
            }
            set {
                this.siteFilterAttributeField = value;
            }
        }
        
        /// <remarks/>
        public string SiteFilterValue {
            get {
                return this.siteFilterValueField;
            }
            set {
                this.siteFilterValueField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("deleteSiteRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class DeleteSiteRequest {
        
        private string siteNameField;
        
        /// <remarks/>
        public string SiteName {
            get {
                return this.siteNameField;
            }
            set {
                this.siteNameField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("siteService", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SiteService {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private string carrierServiceCodeField;
        
        private string carrierServiceDescriptionField;
        
        private string siteServiceCodeField;
        
        private string siteServiceDescriptionField;
        
        private string serviceTypeField;
        
        private string serviceTypeCodeField;
        
        private string serviceLevelField;
        
        private SiteServiceAccount siteServiceAccountField;
        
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
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public string CarrierServiceCode {
            get {
                return this.carrierServiceCodeField;
            }
            set {
                this.carrierServiceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string CarrierServiceDescription {
            get {
                return this.carrierServiceDescriptionField;
            }
            set {
                this.carrierServiceDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public string SiteServiceCode {
            get {
                return this.siteServiceCodeField;
            }
            set {
                this.siteServiceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string SiteServiceDescription {
            get {
                return this.siteServiceDescriptionField;
            }
            set {
                this.siteServiceDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceType {
            get {
                return this.serviceTypeField;
            }
            set {
                this.serviceTypeField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceTypeCode {
            get {
                return this.serviceTypeCodeField;
            }
            set {
                this.serviceTypeCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceLevel {
            get {
                return this.serviceLevelField;
            }
            set {
                this.serviceLevelField = value;
            }
        }
        
        /// <remarks/>
        public SiteServiceAccount SiteServiceAccount {
            get {
                return this.siteServiceAccountField;
            }
            set {
                this.siteServiceAccountField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("siteServiceAccount", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SiteServiceAccount {
        
        private string siteAccountNameField;
        
        private string siteAccountNumberField;
        
        private bool useDefaultAccountField;
        
        /// <remarks/>
        public string SiteAccountName {
            get {
                return this.siteAccountNameField;
            }
            set {
                this.siteAccountNameField = value;
            }
        }
        
        /// <remarks/>
        public string SiteAccountNumber {
            get {
                return this.siteAccountNumberField;
            }
            set {
                this.siteAccountNumberField = value;
            }
        }
        
        /// <remarks/>
        public bool UseDefaultAccount {
            get {
                return this.useDefaultAccountField;
            }
            set {
                this.useDefaultAccountField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("siteServiceFilterParameter", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SiteServiceFilterParameter {
        
        private SiteServiceFilterAttribute siteServiceFilterAttributeField;
        
        private string siteServiceFilterValueField;
        
        /// <remarks/>
        public SiteServiceFilterAttribute SiteServiceFilterAttribute {
            get {
                return this.siteServiceFilterAttributeField;
            }
            set {
                this.siteServiceFilterAttributeField = value;
            }
        }
        
        /// <remarks/>
        public string SiteServiceFilterValue {
            get {
                return this.siteServiceFilterValueField;
            }
            set {
                this.siteServiceFilterValueField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("dalsalorBagProperty", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class DalsalorBagProperty {
        
        private string dalsalorPropertyNameField;
        
        private string dalsalorPropertyValueField;
        
        /// <remarks/>
        public string DalsalorPropertyName {
            get {
                return this.dalsalorPropertyNameField;
            }
            set {
                this.dalsalorPropertyNameField = value;
            }
        }
        
        /// <remarks/>
        public string DalsalorPropertyValue {
            get {
                return this.dalsalorPropertyValueField;
            }
            set {
                this.dalsalorPropertyValueField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getCarrierInfoRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class GetCarrierInfoRequest {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private string carrierNameField;
        
        private System.Nullable<bool> isActiveField;
        
        private System.Nullable<bool> isGenericField;
        
        private System.Nullable<bool> isLicensedField;
        
        private int startElementAtField;
        
        private int takeSizeField;
        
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
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public string CarrierName {
            get {
                return this.carrierNameField;
            }
            set {
                this.carrierNameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsGeneric {
            get {
                return this.isGenericField;
            }
            set {
                this.isGenericField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<bool> IsLicensed {
            get {
                return this.isLicensedField;
            }
            set {
                this.isLicensedField = value;
            }
        }
        
        /// <remarks/>
        public int StartElementAt {
            get {
                return this.startElementAtField;
            }
            set {
                this.startElementAtField = value;
            }
        }
        
        /// <remarks/>
        public int TakeSize {
            get {
                return this.takeSizeField;
            }
            set {
                this.takeSizeField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getCarrierInfoResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class GetCarrierInfoResponse {
        
        private CarrierInfoResult carrierInfoResultField;
        
        /// <remarks/>
        public CarrierInfoResult CarrierInfoResult {
            get {
                return this.carrierInfoResultField;
            }
            set {
                this.carrierInfoResultField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("carrierInfoResult", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class CarrierInfoResult {
        
        private CarrierInfo[] carrierInfoField;
        
        private int totalRecordsField;
        
        /// <remarks/>
        public CarrierInfo[] CarrierInfo {
            get {
                return this.carrierInfoField;
            }
            set {
                this.carrierInfoField = value;
            }
        }
        
        /// <remarks/>
        public int TotalRecords {
            get {
                return this.totalRecordsField;
            }
            set {
                this.totalRecordsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getCarrierServiceInfoRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class GetCarrierServiceInfoRequest {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private int startElementAtField;
        
        private int takeSizeField;
        
        private CarrierServiceInfoScope scopeField;
        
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
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public int StartElementAt {
            get {
                return this.startElementAtField;
            }
            set {
                this.startElementAtField = value;
            }
        }
        
        /// <remarks/>
        public int TakeSize {
            get {
                return this.takeSizeField;
            }
            set {
                this.takeSizeField = value;
            }
        }
        
        /// <remarks/>
        public CarrierServiceInfoScope Scope {
            get {
                return this.scopeField;
            }
            set {
                this.scopeField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getCarrierServiceInfoResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class GetCarrierServiceInfoResponse {
        
        private CarrierServiceInfoResult carrierServiceInfoResultField;
        
        /// <remarks/>
        public CarrierServiceInfoResult CarrierServiceInfoResult {
            get {
                return this.carrierServiceInfoResultField;
            }
            set {
                this.carrierServiceInfoResultField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("carrierServiceInfoResult", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class CarrierServiceInfoResult {
        
        private CarrierServiceInfo[] carrierServiceInfoField;
        
        private int totalRecordsField;
        
        /// <remarks/>
        public CarrierServiceInfo[] CarrierServiceInfo {
            get {
                return this.carrierServiceInfoField;
            }
            set {
                this.carrierServiceInfoField = value;
            }
        }
        
        /// <remarks/>
        public int TotalRecords {
            get {
                return this.totalRecordsField;
            }
            set {
                this.totalRecordsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getSiteInfoRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class GetSiteInfoRequest {
        
        private string siteNameField;
        
        private string siteZipField;
        
        private string carrierAbbreviationField;
        
        private System.Nullable<bool> isActiveField;
        
        private int startElementAtField;
        
        private int takeSizeField;
        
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
        public string SiteZip {
            get {
                return this.siteZipField;
            }
            set {
                this.siteZipField = value;
            }
        }
        
        /// <remarks/>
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
        public System.Nullable<bool> IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public int StartElementAt {
            get {
                return this.startElementAtField;
            }
            set {
                this.startElementAtField = value;
            }
        }
        
        /// <remarks/>
        public int TakeSize {
            get {
                return this.takeSizeField;
            }
            set {
                this.takeSizeField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getSiteInfoResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class GetSiteInfoResponse {
        
        private SiteInfoResult siteInfoResultField;
        
        /// <remarks/>
        public SiteInfoResult SiteInfoResult {
            get {
                return this.siteInfoResultField;
            }
            set {
                this.siteInfoResultField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("siteInfoResult", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SiteInfoResult {
        
        private SiteInfo[] siteInfoField;
        
        private int totalRecordsField;
        
        /// <remarks/>
        public SiteInfo[] SiteInfo {
            get {
                return this.siteInfoField;
            }
            set {
                this.siteInfoField = value;
            }
        }
        
        /// <remarks/>
        public int TotalRecords {
            get {
                return this.totalRecordsField;
            }
            set {
                this.totalRecordsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getSiteAccountInfoRequest", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class GetSiteAccountInfoRequest {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private string accountNameField;
        
        private string accountNumberField;
        
        private System.Nullable<bool> isActiveField;
        
        private int startElementAtField;
        
        private int takeSizeField;
        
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
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public string AccountName {
            get {
                return this.accountNameField;
            }
            set {
                this.accountNameField = value;
            }
        }
        
        /// <remarks/>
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
        public System.Nullable<bool> IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public int StartElementAt {
            get {
                return this.startElementAtField;
            }
            set {
                this.startElementAtField = value;
            }
        }
        
        /// <remarks/>
        public int TakeSize {
            get {
                return this.takeSizeField;
            }
            set {
                this.takeSizeField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("getSiteAccountInfoResponse", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class GetSiteAccountInfoResponse {
        
        private SiteAccountInfoResult siteAccountInfoResultField;
        
        /// <remarks/>
        public SiteAccountInfoResult SiteAccountInfoResult {
            get {
                return this.siteAccountInfoResultField;
            }
            set {
                this.siteAccountInfoResultField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    [System.Xml.Serialization.XmlRootAttribute("siteAccountInfoResult", Namespace="http://WeltaZo.com/Management.xsd", IsNullable=false)]
    public partial class SiteAccountInfoResult {
        
        private SiteAccountInfo[] siteAccountInfoField;
        
        private int totalRecordsField;
        
        /// <remarks/>
        public SiteAccountInfo[] SiteAccountInfo {
            get {
                return this.siteAccountInfoField;
            }
            set {
                this.siteAccountInfoField = value;
            }
        }
        
        /// <remarks/>
        public int TotalRecords {
            get {
                return this.totalRecordsField;
            }
            set {
                this.totalRecordsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class DalsalorMessageProperties {
        
        private string referenceNumberField;
        
        private bool isProcessedField;
        
        private string typeField;
        
        private string messageField;
        
        private string accountNumberField;
        
        /// <remarks/>
        public string ReferenceNumber {
            get {
                return this.referenceNumberField;
            }
            set {
                this.referenceNumberField = value;
            }
        }
        
        /// <remarks/>
        public bool IsProcessed {
            get {
                return this.isProcessedField;
            }
            set {
                this.isProcessedField = value;
            }
        }
        
        /// <remarks/>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class EndMessageProperties {
        
        private string typeField;
        
        private System.Nullable<decimal> amountField;
        
        private System.Nullable<decimal> controlTotalField;
        
        private string messageField;
        
        private bool isProcessedField;
        
        /// <remarks/>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ControlTotal {
            get {
                return this.controlTotalField;
            }
            set {
                this.controlTotalField = value;
            }
        }
        
        /// <remarks/>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public bool IsProcessed {
            get {
                return this.isProcessedField;
            }
            set {
                this.isProcessedField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class StpMessageProperties {
        
        private string typeField;
        
        private System.Nullable<decimal> amountField;
        
        private System.Nullable<decimal> controlTotalField;
        
        private string messageField;
        
        private bool isProcessedField;
        
        /// <remarks/>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> ControlTotal {
            get {
                return this.controlTotalField;
            }
            set {
                this.controlTotalField = value;
            }
        }
        
        /// <remarks/>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
        /// <remarks/>
        public bool IsProcessed {
            get {
                return this.isProcessedField;
            }
            set {
                this.isProcessedField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class MovMessageProperties {
        
        private string typeField;
        
        private System.Nullable<decimal> amountField;
        
        /// <remarks/>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class PpsMessageProperties {
        
        private string typeField;
        
        private System.Nullable<decimal> amountField;
        
        /// <remarks/>
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<decimal> Amount {
            get {
                return this.amountField;
            }
            set {
                this.amountField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class FdxMessageProperties {
        
        private string messageField;
        
        /// <remarks/>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class GenMessageProperties {
        
        private string messageField;
        
        /// <remarks/>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class MexMessageProperties {
        
        private string sortCodeVersionField;
        
        private string messageField;
        
        /// <remarks/>
        public string SortCodeVersion {
            get {
                return this.sortCodeVersionField;
            }
            set {
                this.sortCodeVersionField = value;
            }
        }
        
        /// <remarks/>
        public string Message {
            get {
                return this.messageField;
            }
            set {
                this.messageField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class DhlMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class DlvMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class Ex1MessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class FimMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class FsdMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class FxfMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class GgiMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class GsoMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class IrdMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class LsoMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class MiretoMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class PbiMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class PmdMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class PosMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class PwtMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class RrdMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class RsdMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class SddMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class SdsMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class UhsMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class UpgMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class XpoMessageProperties {
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum AccountType {
        
        /// <remarks/>
        Testing,
        
        /// <remarks/>
        USPSApi,
        
        /// <remarks/>
        Test,
        
        /// <remarks/>
        Prod,
        
        /// <remarks/>
        Production,
        
        /// <remarks/>
        TestPerformance,
        
        /// <remarks/>
        Production_By_DEVELOPER,
        
        /// <remarks/>
        Discount,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum MessageType {
        
        /// <remarks/>
        Error,
        
        /// <remarks/>
        Exception,
        
        /// <remarks/>
        Instruction,
        
        /// <remarks/>
        Fault,
        
        /// <remarks/>
        Rule,
        
        /// <remarks/>
        Label,
        
        /// <remarks/>
        Transaction,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum AccountInitializationStatus {
        
        /// <remarks/>
        FailedToInitialize,
        
        /// <remarks/>
        CommissionPending,
        
        /// <remarks/>
        CommissionComplete,
        
        /// <remarks/>
        Pending,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum AutoSelectMode {
        
        /// <remarks/>
        LeastCost,
        
        /// <remarks/>
        OnlyWhenMasterReferenceIsPopulated,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum BanTransactionMode {
        
        /// <remarks/>
        Production,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum CalAccountMode {
        
        /// <remarks/>
        External,
        
        /// <remarks/>
        LocalOnly,
        
        /// <remarks/>
        Test,
        
        /// <remarks/>
        Production,
        
        /// <remarks/>
        Legacy,
        
        /// <remarks/>
        OnTracWest,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum CalLabelType {
        
        /// <remarks/>
        Unboxed4inx6in,
        
        /// <remarks/>
        OneLabeloneReturnTrackingNoOnly,
        
        /// <remarks/>
        Legacy,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum CloseDataOption {
        
        /// <remarks/>
        HeaderOnly,
        
        /// <remarks/>
        PackagesOnly,
        
        /// <remarks/>
        ShipmentsByWeight,
        
        /// <remarks/>
        ShipmentsByPallet,
        
        /// <remarks/>
        ShipmentsByLoadId,
        
        /// <remarks/>
        Pod,
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Shipment,
        
        /// <remarks/>
        ShipmentsByLoadTag,
        
        /// <remarks/>
        ShipmentsByLoadTag2,
        
        /// <remarks/>
        Undefined,
        
        /// <remarks/>
        AfterPickup,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum CwtConsolidationMode {
        
        /// <remarks/>
        ConsolidatesRateAndServiceBasedOnCwt,
        
        /// <remarks/>
        ConsolidatesRateBasedOnCwt,
        
        /// <remarks/>
        UseConsolidatedRates,
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum CwtConsolidationType {
        
        /// <remarks/>
        CWS,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum DhlAccountType {
        
        /// <remarks/>
        Ecommerce,
        
        /// <remarks/>
        Express,
        
        /// <remarks/>
        Dhl,
        
        /// <remarks/>
        Iz,
        
        /// <remarks/>
        IA,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum DhlTransactionMode {
        
        /// <remarks/>
        Production,
        
        /// <remarks/>
        Test,
        
        /// <remarks/>
        Development,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum DlvTransactionMode {
        
        /// <remarks/>
        Production,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum FdxMeterType {
        
        /// <remarks/>
        Production,
        
        /// <remarks/>
        FSMS,
        
        /// <remarks/>
        SmartPostMeter,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum FimAirWaybillMode {
        
        /// <remarks/>
        Manual,
        
        /// <remarks/>
        Reference,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum FromAddressMode {
        
        /// <remarks/>
        Default,
        
        /// <remarks/>
        OriginAddress,
        
        /// <remarks/>
        SiteAddress,
        
        /// <remarks/>
        ActorIsFrom,
        
        /// <remarks/>
        DropShipping,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum FuelSurchargeType {
        
        /// <remarks/>
        International,
        
        /// <remarks/>
        Ground,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum FxfBOLFormat {
        
        /// <remarks/>
        FXF,
        
        /// <remarks/>
        Straight,
        
        /// <remarks/>
        Vics,
        
        /// <remarks/>
        NULL,
        
        /// <remarks/>
        Standard,
        
        /// <remarks/>
        VICS,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum GgiTransactionMode {
        
        /// <remarks/>
        Production,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum IrdTransactionMode {
        
        /// <remarks/>
        Production,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum LabelTemplateOption {
        
        /// <remarks/>
        APL,
        
        /// <remarks/>
        Paper4x6AndEPLDirectSemi,
        
        /// <remarks/>
        Paper4x6AndEPLDirect,
        
        /// <remarks/>
        T7_CDS,
        
        /// <remarks/>
        T3_CDS,
        
        /// <remarks/>
        ztA400innz4inLabel,
        
        /// <remarks/>
        PELRETO_V50_TEST1,
        
        /// <remarks/>
        Custom_v11,
        
        /// <remarks/>
        FedEx_ZebraV1,
        
        /// <remarks/>
        EmptyZebraLabel,
        
        /// <remarks/>
        ThermalLabel1Piece4x6_204,
        
        /// <remarks/>
        Thermal_USPSPrioritySingleParcel_204,
        
        /// <remarks/>
        DEFAULT,
        
        /// <remarks/>
        Standard,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum LicenseType {
        
        /// <remarks/>
        File,
        
        /// <remarks/>
        CompressedZip,
        
        /// <remarks/>
        Permanent,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum LsoLabelType {
        
        /// <remarks/>
        Legacy,
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum LsoMode {
        
        /// <remarks/>
        Partner,
        
        /// <remarks/>
        Shipment,
        
        /// <remarks/>
        Legacy,
        
        /// <remarks/>
        Prepaid,
        
        /// <remarks/>
        LsoWebService,
        
        /// <remarks/>
        Close,
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum MiretoApiVersion {
        
        /// <remarks/>
        GeodisZipline,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum MiretoTransactionMode {
        
        /// <remarks/>
        Rest,
        
        /// <remarks/>
        Real,
        
        /// <remarks/>
        Demo,
        
        /// <remarks/>
        Production,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum PackageRateWeightBreakOption {
        
        /// <remarks/>
        ExceedsZeroByOnePoundTariff,
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        RateSheet,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum PmdUploadTransmissionType {
        
        /// <remarks/>
        SFTP,
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Ftp,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum PosRatingForPubRate {
        
        /// <remarks/>
        Retail,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum ProNumberAssignmentOption {
        
        /// <remarks/>
        SingleFreightLine,
        
        /// <remarks/>
        Site,
        
        /// <remarks/>
        PerPackage,
        
        /// <remarks/>
        System,
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum ProNumerCheckDigitOption {
        
        /// <remarks/>
        SumProductsMod10To10,
        
        /// <remarks/>
        SumProductsMod10From10,
        
        /// <remarks/>
        SumProductsMod11To10,
        
        /// <remarks/>
        SumProductsMod11From10,
        
        /// <remarks/>
        SumCornersMod10To10,
        
        /// <remarks/>
        SumCornersMod10From10,
        
        /// <remarks/>
        SumCornersMod11To10,
        
        /// <remarks/>
        SumCornersMod11From10,
        
        /// <remarks/>
        SumDigitsMod10To7,
        
        /// <remarks/>
        SumDigitsMod10From7,
        
        /// <remarks/>
        SumProductsMod10To7,
        
        /// <remarks/>
        SumProductsMod10From7,
        
        /// <remarks/>
        SumProductsMod11To7,
        
        /// <remarks/>
        SumProductsMod11From7,
        
        /// <remarks/>
        SumCornersMod10To7,
        
        /// <remarks/>
        SumCornersMod10From7,
        
        /// <remarks/>
        SumCornersMod11To7,
        
        /// <remarks/>
        Mod7,
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        A006,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum PwtTransactionMode {
        
        /// <remarks/>
        Production,
        
        /// <remarks/>
        Test,
        
        /// <remarks/>
        EDeliveryConfirmation,
        
        /// <remarks/>
        Staging,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum PwtTransactionType {
        
        /// <remarks/>
        EOM,
        
        /// <remarks/>
        ePostage,
        
        /// <remarks/>
        Commercial,
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Transparent,
        
        /// <remarks/>
        ePostageV2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum TrackingNumberFormOption {
        
        /// <remarks/>
        DateAlphaDigitNumeric,
        
        /// <remarks/>
        AlphaDigitNumeric,
        
        /// <remarks/>
        AlphaNumeric,
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        Form001,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum TrackingNumberTypeOption {
        
        /// <remarks/>
        DoNotUseTrackingNumber,
        
        /// <remarks/>
        UseCarrierTrackingNumber,
        
        /// <remarks/>
        TrackingNumber,
        
        /// <remarks/>
        ProNumber,
        
        /// <remarks/>
        None,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum TransmissionType {
        
        /// <remarks/>
        Unknown,
        
        /// <remarks/>
        None,
        
        /// <remarks/>
        SFTP,
        
        /// <remarks/>
        Ftp,
        
        /// <remarks/>
        Sftp,
        
        /// <remarks/>
        FTP,
        
        /// <remarks/>
        API,
        
        /// <remarks/>
        OnSiteLogin,
        
        /// <remarks/>
        Http,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum UmiTransactionMode {
        
        /// <remarks/>
        Domestic,
        
        /// <remarks/>
        International,
        
        /// <remarks/>
        TransParcels,
        
        /// <remarks/>
        DockToStock,
        
        /// <remarks/>
        Legacy,
        
        /// <remarks/>
        Standard,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum UpgBOLFormat {
        
        /// <remarks/>
        DALSALOR,
        
        /// <remarks/>
        SeparatePages,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum UspsBarcodeConstruct {
        
        /// <remarks/>
        mailerIDPlus,
        
        /// <remarks/>
        PackageTypeCode,
        
        /// <remarks/>
        C02,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum UspsConfigurationMode {
        
        /// <remarks/>
        Advanced,
        
        /// <remarks/>
        Simple,
        
        /// <remarks/>
        POS,
        
        /// <remarks/>
        Api2,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum UspsDestinationEntryFacilityType {
        
        /// <remarks/>
        DESTINATION_SORTATION_FACILITY,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum UspsPdxMode {
        
        /// <remarks/>
        Production,
        
        /// <remarks/>
        Test,
        
        /// <remarks/>
        PROD,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum UspsPostageType {
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        Commercial,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum UspsTrackingNumberMode {
        
        /// <remarks/>
        Intelligent,
        
        /// <remarks/>
        Standard,
        
        /// <remarks/>
        StandardOrderNumber,
        
        /// <remarks/>
        ParcelSelect,
        
        /// <remarks/>
        POS,
        
        /// <remarks/>
        Mode7Digit,
        
        /// <remarks/>
        Mode8Digit,
        
        /// <remarks/>
        Public,
        
        /// <remarks/>
        Managed,
        
        /// <remarks/>
        Barcoded,
        
        /// <remarks/>
        IMpb,
        
        /// <remarks/>
        FetchFromAccount,
        
        /// <remarks/>
        Api,
        
        /// <remarks/>
        Legacy,
        
        /// <remarks/>
        Usps,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum XpoLabelFormat {
        
        /// <remarks/>
        Pdf,
        
        /// <remarks/>
        Zpl,
        
        /// <remarks/>
        FourBySix,
        
        /// <remarks/>
        FourBySixPdf,
        
        /// <remarks/>
        LBL01,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum CarrierFilterAttribute {
        
        /// <remarks/>
        CarrierAbbreviation,
        
        /// <remarks/>
        CarrierName,
        
        /// <remarks/>
        CarrierServiceCode,
        
        /// <remarks/>
        RequestedService,
        
        /// <remarks/>
        IsLicensed,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum SiteServiceFilterAttribute {
        
        /// <remarks/>
        Active,
        
        /// <remarks/>
        IsGenericCarrier,
        
        /// <remarks/>
        CarrierAbbreviation,
        
        /// <remarks/>
        CarrierServiceCode,
        
        /// <remarks/>
        CarrierServiceDescription,
        
        /// <remarks/>
        ServiceType,
        
        /// <remarks/>
        ServiceTypeCode,
        
        /// <remarks/>
        ServiceLevel,
        
        /// <remarks/>
        SiteServiceCode,
        
        /// <remarks/>
        SiteServiceDescription,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum CarrierServiceInfoScope {
        
        /// <remarks/>
        Company,
        
        /// <remarks/>
        Site,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum AccountFilterAttribute {
        
        /// <remarks/>
        AccountName,
        
        /// <remarks/>
        AccountNumber,
        
        /// <remarks/>
        CarrierAbbreviation,
        
        /// <remarks/>
        CarrierAccountNumber,
        
        /// <remarks/>
        Default,
        
        /// <remarks/>
        IsActive,
        
        /// <remarks/>
        IsDefault,
        
        /// <remarks/>
        SiteName,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum SiteFilterAttribute {
        
        /// <remarks/>
        Active,
        
        /// <remarks/>
        CarrierAbbreviation,
        
        /// <remarks/>
        Name,
        
        /// <remarks/>
        SiteName,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum RateShopGroupFilterAttribute {
        
        /// <remarks/>
        AccountName,
        
        /// <remarks/>
        AccountNumber,
        
        /// <remarks/>
        Active,
        
        /// <remarks/>
        GroupName,
        
        /// <remarks/>
        Name,
        
        /// <remarks/>
        SiteName,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum WorkstationFilterAttribute {
        
        /// <remarks/>
        IsActive,
        
        /// <remarks/>
        Name,
        
        /// <remarks/>
        SiteName,
        
        /// <remarks/>
        WorkstationName,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum CarrierServiceAttribute {
        
        /// <remarks/>
        UseWeight,
        
        /// <remarks/>
        MaxWeight,
        
        /// <remarks/>
        MaxLength,
        
        /// <remarks/>
        MaxWidth,
        
        /// <remarks/>
        MaxHeight,
        
        /// <remarks/>
        MaxLengthGirth,
        
        /// <remarks/>
        DefDimWeightFactor,
        
        /// <remarks/>
        DefDimMinVolume,
        
        /// <remarks/>
        DefDimMinWeight,
        
        /// <remarks/>
        DefCWTMinShipmentRate,
        
        /// <remarks/>
        DefCWTMinShipmentWeight,
        
        /// <remarks/>
        DefCWTMaxShipmentWeight,
        
        /// <remarks/>
        DefCWTMinPackageRate,
        
        /// <remarks/>
        DefCWTMinPackageWeight,
        
        /// <remarks/>
        DefCWTWeightFactor,
        
        /// <remarks/>
        CWTAvailable,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum CarrierSpecialServiceAttribute {
        
        /// <remarks/>
        SSAmount,
        
        /// <remarks/>
        Value,
        
        /// <remarks/>
        Address,
        
        /// <remarks/>
        ContactName,
        
        /// <remarks/>
        PhoneNumber,
        
        /// <remarks/>
        Package1Number,
        
        /// <remarks/>
        Package2Number,
        
        /// <remarks/>
        Package3Number,
        
        /// <remarks/>
        Package4Number,
        
        /// <remarks/>
        Package5Number,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum CarrierServiceType {
        
        /// <remarks/>
        Normal,
        
        /// <remarks/>
        Package,
        
        /// <remarks/>
        Freight,
        
        /// <remarks/>
        Hundredweight,
        
        /// <remarks/>
        Air,
        
        /// <remarks/>
        ServiceLevel,
        
        /// <remarks/>
        CommercialInvoice,
        
        /// <remarks/>
        Postal,
        
        /// <remarks/>
        USPS,
        
        /// <remarks/>
        CertifiedMailService,
        
        /// <remarks/>
        SoftPack,
        
        /// <remarks/>
        GroundAdvantage,
        
        /// <remarks/>
        ParcelSelect,
        
        /// <remarks/>
        PriorityMailInternational,
        
        /// <remarks/>
        DALSALOR_Expedited,
        
        /// <remarks/>
        DALSALOR_Standard,
        
        /// <remarks/>
        DalsalorLetter,
        
        /// <remarks/>
        Dalsalor10KgBox,
        
        /// <remarks/>
        Dalsalor25KgBox,
        
        /// <remarks/>
        WWEco,
        
        /// <remarks/>
        FedExEx1,
        
        /// <remarks/>
        FedExEx2,
        
        /// <remarks/>
        FedExEx5,
        
        /// <remarks/>
        FedExEx7,
        
        /// <remarks/>
        FedExFDG,
        
        /// <remarks/>
        FedExFG,
        
        /// <remarks/>
        FedExFRE,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("10K")]
        Item10K,
        
        /// <remarks/>
        [System.Xml.Serialization.XmlEnumAttribute("25K")]
        Item25K,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum PeripheralFilterAttribute {
        
        /// <remarks/>
        PeripheralName,
        
        /// <remarks/>
        PeripheralType,
        
        /// <remarks/>
        Manufacturer,
        
        /// <remarks/>
        ModelNumber,
        
        /// <remarks/>
        WorkstationName,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class PeripheralFilterParameter {
        
        private PeripheralFilterAttribute peripheralFilterAttributeField;
        
        private string peripheralFilterValueField;
        
        /// <remarks/>
        public PeripheralFilterAttribute PeripheralFilterAttribute {
            get {
                return this.peripheralFilterAttributeField;
            }
            set {
                this.peripheralFilterAttributeField = value;
            }
        }
        
        /// <remarks/>
        public string PeripheralFilterValue {
            get {
                return this.peripheralFilterValueField;
            }
            set {
                this.peripheralFilterValueField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public enum ProfileFilterAttribute {
        
        /// <remarks/>
        Name,
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class ProfileFilterParameter {
        
        private ProfileFilterAttribute profileFilterAttributeField;
        
        private string profileFilterValueField;
        
        /// <remarks/>
        public ProfileFilterAttribute ProfileFilterAttribute {
            get {
                return this.profileFilterAttributeField;
            }
            set {
                this.profileFilterAttributeField = value;
            }
        }
        
        /// <remarks/>
        public string ProfileFilterValue {
            get {
                return this.profileFilterValueField;
            }
            set {
                this.profileFilterValueField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class PeripheralType {
        
        private string typeNameField;
        
        /// <remarks/>
        public string TypeName {
            get {
                return this.typeNameField;
            }
            set {
                this.typeNameField = value;
            }
        }
        
        /// <summary>Two types are equal when their names are.</summary>
        public override bool Equals(object obj) {
            PeripheralType other = obj as PeripheralType;
            return other != null && string.Equals(this.TypeName, other.TypeName);
        }
        
        /// <remarks/>
        public override int GetHashCode() {
            return this.TypeName == null ? 0 : this.TypeName.GetHashCode();
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class CarrierInfo {
        
        private string carrierAbbreviationField;
        
        private bool isActiveField;
        
        private bool isGenericField;
        
        /// <remarks/>
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public bool IsGeneric {
            get {
                return this.isGenericField;
            }
            set {
                this.isGenericField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class CarrierServiceInfo {
        
        private string carrierAbbreviationField;
        
        private string carrierServiceCodeField;
        
        private string carrierServiceNameField;
        
        private string serviceCodeField;
        
        private string serviceDescriptionField;
        
        private bool isActiveField;
        
        private bool isInternationalField;
        
        /// <remarks/>
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public string CarrierServiceCode {
            get {
                return this.carrierServiceCodeField;
            }
            set {
                this.carrierServiceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string CarrierServiceName {
            get {
                return this.carrierServiceNameField;
            }
            set {
                this.carrierServiceNameField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceCode {
            get {
                return this.serviceCodeField;
            }
            set {
                this.serviceCodeField = value;
            }
        }
        
        /// <remarks/>
        public string ServiceDescription {
            get {
                return this.serviceDescriptionField;
            }
            set {
                this.serviceDescriptionField = value;
            }
        }
        
        /// <remarks/>
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public bool IsInternational {
            get {
                return this.isInternationalField;
            }
            set {
                this.isInternationalField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class SiteInfo {
        
        private string siteNameField;
        
        private bool isActiveField;
        
        private string[] carrierAbbreviationsField;
        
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
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public string[] CarrierAbbreviations {
            get {
                return this.carrierAbbreviationsField;
            }
            set {
                this.carrierAbbreviationsField = value;
            }
        }
        
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://WeltaZo.com/Management.xsd")]
    public partial class SiteAccountInfo {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private string accountNameField;
        
        private string accountNumberField;
        
        private bool isActiveField;
        
        private bool isDefaultField;
        
        private bool hasShipmentField;
        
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
        public string CarrierAbbreviation {
            get {
                return this.carrierAbbreviationField;
            }
            set {
                this.carrierAbbreviationField = value;
            }
        }
        
        /// <remarks/>
        public string AccountName {
            get {
                return this.accountNameField;
            }
            set {
                this.accountNameField = value;
            }
        }
        
        /// <remarks/>
        public string AccountNumber {
            get {
                return this.accountNumberField;
            }
            set {
                this.accountNumberField = value;
            }
        }
        
        /// <remarks/>
        public bool IsActive {
            get {
                return this.isActiveField;
            }
            set {
                this.isActiveField = value;
            }
        }
        
        /// <remarks/>
        public bool IsDefault {
            get {
                return this.isDefaultField;
            }
            set {
                this.isDefaultField = value;
            }
        }
        
        /// <remarks/>
        public bool HasShipment {
            get {
                return this.hasShipmentField;
            }
            set {
                this.hasShipmentField = value;
            }
        }
        
    }
}

#pragma warning restore 1591
