namespace WeltaZo.Integration.DataObjects.Shipping
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("shippingResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class ShippingResponse
    {
        private bool resultField;
        
        private Message[] messagesField;

        public bool Result
        {
            get
            {
                return this.resultField;
            }
            set
            {
                this.resultField = value;
            }
        }

        [XmlArrayItem("MessageItem", IsNullable = false)]
        public Message[] Messages
        {
            get
            {
                return this.messagesField;
            }
            set
            {
                this.messagesField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public class Message
    {
        private int numberField;
        
        private string descriptionField;
        
        private MessageType typeField;

        public int Number
        {
            get
            {
                return this.numberField;
            }
            set
            {
                this.numberField = value;
            }
        }

        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
            }
        }

        public MessageType Type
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
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public class FAK
    {
        
        private string freightClassField;
        
        private string fAKClassField;

        public string FreightClass
        {
            get
            {
                return this.freightClassField;
            }
            set
            {
                this.freightClassField = value;
            }
        }

        public string FAKClass
        {
            get
            {
                return this.fAKClassField;
            }
            set
            {
                this.fAKClassField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public class ShipmentSummary
    {
        private string siteNameField;
        
        private string orderNumberField;
        
        private string shipmentNumberField;
        
        private ShipmentStatus statusField;
        
        private string carrierAbbreviationField;
        
        private string carrierServiceField;
        
        private string accountNumberField;
        
        private string shippingDayField;
        
        private int totalPackagesField;
        
        private decimal totalPubCostField;
        
        private decimal totalNegCostField;
        
        private decimal totalWeightField;
        
        private string masterTrackingNumberField;
        
        private string leadTrackingNumberField;
        
        private bool isInternationalField;
        
        private bool isHazardousField;

        public string SiteName
        {
            get
            {
                return this.siteNameField;
            }
            set
            {
                this.siteNameField = value;
            }
        }
        
        public string OrderNumber
        {
            get
            {
                return this.orderNumberField;
            }
            set
            {
                this.orderNumberField = value;
            }
        }
        
        public string ShipmentNumber
        {
            get
            {
                return this.shipmentNumberField;
            }
            set
            {
                this.shipmentNumberField = value;
            }
        }
        
        public ShipmentStatus Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
            }
        }
        
        public string CarrierAbbreviation
        {
            get
            {
                return this.carrierAbbreviationField;
            }
            set
            {
                this.carrierAbbreviationField = value;
            }
        }
        
        public string CarrierService
        {
            get
            {
                return this.carrierServiceField;
            }
            set
            {
                this.carrierServiceField = value;
            }
        }
        
        public string AccountNumber
        {
            get
            {
                return this.accountNumberField;
            }
            set
            {
                this.accountNumberField = value;
            }
        }
        
        public string ShippingDay
        {
            get
            {
                return this.shippingDayField;
            }
            set
            {
                this.shippingDayField = value;
            }
        }
        
        public int TotalPackages
        {
            get
            {
                return this.totalPackagesField;
            }
            set
            {
                this.totalPackagesField = value;
            }
        }
        
        public decimal TotalPubCost
        {
            get
            {
                return this.totalPubCostField;
            }
            set
            {
                this.totalPubCostField = value;
            }
        }
        
        public decimal TotalNegCost
        {
            get
            {
                return this.totalNegCostField;
            }
            set
            {
                this.totalNegCostField = value;
            }
        }
        
        public decimal TotalWeight
        {
            get
            {
                return this.totalWeightField;
            }
            set
            {
                this.totalWeightField = value;
            }
        }
        
        public string MasterTrackingNumber
        {
            get
            {
                return this.masterTrackingNumberField;
            }
            set
            {
                this.masterTrackingNumberField = value;
            }
        }
        
        public string LeadTrackingNumber
        {
            get
            {
                return this.leadTrackingNumberField;
            }
            set
            {
                this.leadTrackingNumberField = value;
            }
        }
        
        public bool IsInternational
        {
            get
            {
                return this.isInternationalField;
            }
            set
            {
                this.isInternationalField = value;
            }
        }
        
        public bool IsHazardous
        {
            get
            {
                return this.isHazardousField;
            }
            set
            {
                this.isHazardousField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    public class ShipmentSummaryResult
    {
        
        private int totalRecordsField;
        
        private ShipmentSummary[] shipmentSummariesField;

        public int TotalRecords
        {
            get
            {
                return this.totalRecordsField;
            }
            set
            {
                this.totalRecordsField = value;
            }
        }

        [XmlElement("ShipmentSummaries")]
        public ShipmentSummary[] ShipmentSummaries
        {
            get
            {
                return this.shipmentSummariesField;
            }
            set
            {
                this.shipmentSummariesField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("closeCarrierReferenceRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class CloseCarrierReferenceRequest
    {
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private CloseCarrierReferenceField referenceFieldField;
        
        private string referenceValueField;
        
        private string closeReference1Field;
        
        private string closeReference2Field;

        public CloseCarrierReferenceRequest()
        {
            this.referenceFieldField = CloseCarrierReferenceField.ReferenceP1;
        }

        public string SiteName
        {
            get
            {
                return this.siteNameField;
            }
            set
            {
                this.siteNameField = value;
            }
        }
        
        public string CarrierAbbreviation
        {
            get
            {
                return this.carrierAbbreviationField;
            }
            set
            {
                this.carrierAbbreviationField = value;
            }
        }
        
        public CloseCarrierReferenceField ReferenceField
        {
            get
            {
                return this.referenceFieldField;
            }
            set
            {
                this.referenceFieldField = value;
            }
        }
        
        public string ReferenceValue
        {
            get
            {
                return this.referenceValueField;
            }
            set
            {
                this.referenceValueField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string CloseReference1
        {
            get
            {
                return this.closeReference1Field;
            }
            set
            {
                this.closeReference1Field = value;
            }
        }

        [XmlElement(IsNullable=true)]
        public string CloseReference2
        {
            get
            {
                return this.closeReference2Field;
            }
            set
            {
                this.closeReference2Field = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("closeCarrierTrackingNumbersRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class CloseCarrierTrackingNumbersRequest
    {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private CloseCarrierTrackingNumbersMode closeModeField;
        
        private string[] trackingNumbersField;
        
        private string closeReference1Field;
        
        private string closeReference2Field;

        public CloseCarrierTrackingNumbersRequest()
        {
            this.closeModeField = CloseCarrierTrackingNumbersMode.AllowPartial;
        }

        public string SiteName
        {
            get
            {
                return this.siteNameField;
            }
            set
            {
                this.siteNameField = value;
            }
        }
        
        public string CarrierAbbreviation
        {
            get
            {
                return this.carrierAbbreviationField;
            }
            set
            {
                this.carrierAbbreviationField = value;
            }
        }
        
        public CloseCarrierTrackingNumbersMode CloseMode
        {
            get
            {
                return this.closeModeField;
            }
            set
            {
                this.closeModeField = value;
            }
        }
        
        [XmlElement("TrackingNumbers")]
        public string[] TrackingNumbers
        {
            get
            {
                return this.trackingNumbersField;
            }
            set
            {
                this.trackingNumbersField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string CloseReference1
        {
            get
            {
                return this.closeReference1Field;
            }
            set
            {
                this.closeReference1Field = value;
            }
        }
        
        /// <summary>
        /// 
        ///             An optional extra reference to include in the close.  This 
        ///             reference applies to all trackingNumbers entered and will 
        ///             show up on the BOL.
        ///         
        /// </summary>
        [XmlElement(IsNullable=true)]
        public string CloseReference2
        {
            get
            {
                return this.closeReference2Field;
            }
            set
            {
                this.closeReference2Field = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("closeCarrierRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class CloseCarrierRequest
    {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;

        public string SiteName
        {
            get
            {
                return this.siteNameField;
            }
            set
            {
                this.siteNameField = value;
            }
        }
        
        public string CarrierAbbreviation
        {
            get
            {
                return this.carrierAbbreviationField;
            }
            set
            {
                this.carrierAbbreviationField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("closeCarrierResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class CloseCarrierResponse
    {
        private CloseAccountResponse[] closeAccountResponsesField;

        [XmlArrayItem("AccountResponseItem", IsNullable=false)]
        public CloseAccountResponse[] CloseAccountResponses
        {
            get
            {
                return this.closeAccountResponsesField;
            }
            set
            {
                this.closeAccountResponsesField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("closeAccountResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class CloseAccountResponse
    {
        private AccountResponse accountResponseField;
        
        private string closeNumberField;

        public AccountResponse AccountResponse
        {
            get
            {
                return this.accountResponseField;
            }
            set
            {
                this.accountResponseField = value;
            }
        }
        
        public string CloseNumber
        {
            get
            {
                return this.closeNumberField;
            }
            set
            {
                this.closeNumberField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("accountResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class AccountResponse
    {
        private AccountIdentifier accountIdentifierField;
        
        private ShippingResponse shippingResponseField;

        public AccountIdentifier AccountIdentifier
        {
            get
            {
                return this.accountIdentifierField;
            }
            set
            {
                this.accountIdentifierField = value;
            }
        }
        
        public ShippingResponse ShippingResponse
        {
            get
            {
                return this.shippingResponseField;
            }
            set
            {
                this.shippingResponseField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("accountIdentifier", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class AccountIdentifier
    {
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private string siteAccountNameField;
        
        private string siteAccountNumberField;

        public string SiteName
        {
            get
            {
                return this.siteNameField;
            }
            set
            {
                this.siteNameField = value;
            }
        }
        
        public string CarrierAbbreviation
        {
            get
            {
                return this.carrierAbbreviationField;
            }
            set
            {
                this.carrierAbbreviationField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string SiteAccountName
        {
            get
            {
                return this.siteAccountNameField;
            }
            set
            {
                this.siteAccountNameField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string SiteAccountNumber
        {
            get
            {
                return this.siteAccountNumberField;
            }
            set
            {
                this.siteAccountNumberField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("closeAccountRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class CloseAccountRequest
    {
        private AccountIdentifier accountIdentifierField;

        public AccountIdentifier AccountIdentifier
        {
            get
            {
                return this.accountIdentifierField;
            }
            set
            {
                this.accountIdentifierField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("listCloseNumbersRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class ListCloseNumbersRequest
    {
        private AccountIdentifier accountIdentifierField;
        
        private DateFilter dateFilterField;

        public AccountIdentifier AccountIdentifier
        {
            get
            {
                return this.accountIdentifierField;
            }
            set
            {
                this.accountIdentifierField = value;
            }
        }
        
        public DateFilter DateFilter
        {
            get
            {
                return this.dateFilterField;
            }
            set
            {
                this.dateFilterField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("dateFilter", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class DateFilter
    {
        private System.DateTime beginDateField;
        
        private System.DateTime endDateField;

        public System.DateTime BeginDate
        {
            get
            {
                return this.beginDateField;
            }
            set
            {
                this.beginDateField = value;
            }
        }
        
        public System.DateTime EndDate
        {
            get
            {
                return this.endDateField;
            }
            set
            {
                this.endDateField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("listCloseNumbersResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class ListCloseNumbersResponse
    {
        private ClosedAccount[] closeNumbersField;
        
        private ShippingResponse shippingResponseField;

        [XmlElement("CloseNumbers")]
        public ClosedAccount[] CloseNumbers
        {
            get
            {
                return this.closeNumbersField;
            }
            set
            {
                this.closeNumbersField = value;
            }
        }
        
        public ShippingResponse ShippingResponse
        {
            get
            {
                return this.shippingResponseField;
            }
            set
            {
                this.shippingResponseField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("closeAccount", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class ClosedAccount
    {
        private string closeNumberField;
        
        private AccountIdentifier accountIdentifierField;

        public string CloseNumber
        {
            get
            {
                return this.closeNumberField;
            }
            set
            {
                this.closeNumberField = value;
            }
        }
        
        public AccountIdentifier AccountIdentifier
        {
            get
            {
                return this.accountIdentifierField;
            }
            set
            {
                this.accountIdentifierField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("createCloseEdiRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class CreateCloseEdiRequest
    {
        
        private ClosedAccount closedAccountField;
        
        private bool sendEdiToCarrierField;
        
        private bool sendExistingEdiField;

        public CreateCloseEdiRequest()
        {
            this.sendExistingEdiField = false;
        }

        public ClosedAccount ClosedAccount
        {
            get
            {
                return this.closedAccountField;
            }
            set
            {
                this.closedAccountField = value;
            }
        }

        /// <summary>
        /// 
        ///             Set this to true to send the EDI to the carrier,
        ///             rather than just creating the EDI document for inspection.
        ///         
        /// </summary>
        public bool SendEdiToCarrier
        {
            get
            {
                return this.sendEdiToCarrierField;
            }
            set
            {
                this.sendEdiToCarrierField = value;
            }
        }

        /// <summary>
        /// 
        ///             Set this to true to pass a zero length string to the client, indicating to the client that the EDI file has already been created through the CreateAllEdiFiles method.
        ///             If this attribute is set to false, then one is created upon a request for the EDI file.
        ///         
        /// </summary>
        public bool SendExistingEdi
        {
            get
            {
                return this.sendExistingEdiField;
            }
            set
            {
                this.sendExistingEdiField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("closeSummary", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class CloseSummary
    {
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private string accountNumberField;
        
        private string packageCountField;
        
        private string closeNumberField;
        
        private System.DateTime closeDateTimeField;
        
        private System.DateTime lastPackageDateTimeField;
        
        private bool isTransmittedField;

        public string SiteName
        {
            get
            {
                return this.siteNameField;
            }
            set
            {
                this.siteNameField = value;
            }
        }
        
        public string CarrierAbbreviation
        {
            get
            {
                return this.carrierAbbreviationField;
            }
            set
            {
                this.carrierAbbreviationField = value;
            }
        }
        
        public string AccountNumber
        {
            get
            {
                return this.accountNumberField;
            }
            set
            {
                this.accountNumberField = value;
            }
        }
        
        [XmlElement(DataType="integer")]
        public string PackageCount
        {
            get
            {
                return this.packageCountField;
            }
            set
            {
                this.packageCountField = value;
            }
        }
        
        public string CloseNumber
        {
            get
            {
                return this.closeNumberField;
            }
            set
            {
                this.closeNumberField = value;
            }
        }
        
        public System.DateTime CloseDateTime
        {
            get
            {
                return this.closeDateTimeField;
            }
            set
            {
                this.closeDateTimeField = value;
            }
        }
        
        public System.DateTime LastPackageDateTime
        {
            get
            {
                return this.lastPackageDateTimeField;
            }
            set
            {
                this.lastPackageDateTimeField = value;
            }
        }
        
        public bool IsTransmitted
        {
            get
            {
                return this.isTransmittedField;
            }
            set
            {
                this.isTransmittedField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("closeSummaryRequest", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class CloseSummaryRequest
    {
        
        private string siteNameField;
        
        private string carrierAbbreviationField;
        
        private string accountNumberField;
        
        private string closeNumberField;
        
        private System.Nullable<System.DateTime> closeDateField;
        
        private CloseSummaryTransmitStatus closeSummaryTransmitStatusField;

        public CloseSummaryRequest()
        {
            this.closeSummaryTransmitStatusField = CloseSummaryTransmitStatus.Any;
        }

        public string SiteName
        {
            get
            {
                return this.siteNameField;
            }
            set
            {
                this.siteNameField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string CarrierAbbreviation
        {
            get
            {
                return this.carrierAbbreviationField;
            }
            set
            {
                this.carrierAbbreviationField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string AccountNumber
        {
            get
            {
                return this.accountNumberField;
            }
            set
            {
                this.accountNumberField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public string CloseNumber
        {
            get
            {
                return this.closeNumberField;
            }
            set
            {
                this.closeNumberField = value;
            }
        }
        
        [XmlElement(IsNullable=true)]
        public System.Nullable<System.DateTime> CloseDate
        {
            get
            {
                return this.closeDateField;
            }
            set
            {
                this.closeDateField = value;
            }
        }
        
        public CloseSummaryTransmitStatus CloseSummaryTransmitStatus
        {
            get
            {
                return this.closeSummaryTransmitStatusField;
            }
            set
            {
                this.closeSummaryTransmitStatusField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("closeSummaryResponse", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class CloseSummaryResponse
    {
        private CloseSummary[] closeSummariesField;
        
        private ShippingResponse shippingResponseField;

        [XmlElement("CloseSummaries")]
        public CloseSummary[] CloseSummaries
        {
            get
            {
                return this.closeSummariesField;
            }
            set
            {
                this.closeSummariesField = value;
            }
        }
        
        public ShippingResponse ShippingResponse
        {
            get
            {
                return this.shippingResponseField;
            }
            set
            {
                this.shippingResponseField = value;
            }
        }
    }

    [GeneratedCode("xsd", "4.8.3928.0")]
    [Serializable]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace="http://WeltaZo.com/Shipping.xsd")]
    [XmlRoot("documentParameter", Namespace="http://WeltaZo.com/Shipping.xsd", IsNullable=false)]
    public class DocumentParameter
    {
        private string nameField;

        private string valueField;

        public string Name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        [XmlElement(IsNullable=true)]
        public string Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
            }
        }
    }
}
