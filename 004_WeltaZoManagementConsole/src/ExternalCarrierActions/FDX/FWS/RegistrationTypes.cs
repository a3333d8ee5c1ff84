using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.ManagementConsole.ExternalCarrierActions.FDX.FWS
{
    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class TaxpayerIdentification
    {
        public TinType TinType;
        [XmlIgnore]
        public bool TinTypeSpecified;
        public string Number;
        public string Usage;
        public DateTime EffectiveDate;
        [XmlIgnore]
        public bool EffectiveDateSpecified;
        public DateTime ExpirationDate;
        [XmlIgnore]
        public bool ExpirationDateSpecified;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class Party
    {
        public string AccountNumber;
        [XmlElement("Tins")]
        public TaxpayerIdentification[] Tins;
        public Contact Contact;
        public Address Address;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class Contact
    {
        public string ContactId;
        public string PersonName;
        public string Title;
        public string CompanyName;
        public string PhoneNumber;
        public string PhoneExtension;
        public string TollFreePhoneNumber;
        public string PagerNumber;
        public string FaxNumber;
        public string EMailAddress;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class Address
    {
        [XmlElement("StreetLines")]
        public string[] StreetLines;
        public string City;
        public string StateOrProvinceCode;
        public string PostalCode;
        public string UrbanizationCode;
        public string CountryCode;
        public string CountryName;
        public bool Residential;
        [XmlIgnore]
        public bool ResidentialSpecified;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class SubscriptionRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public UserDetail UserDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public SubscriptionRequestServiceLevel ServiceLevel;
        [XmlIgnore]
        public bool ServiceLevelSpecified;
        public string CspSolutionId;
        public CspType CspType;
        [XmlIgnore]
        public bool CspTypeSpecified;
        public Party Subscriber;
        public Address AccountShippingAddress;
        public PeripheralType PeripheralType;
        [XmlIgnore]
        public bool PeripheralTypeSpecified;
        public bool Master;
        [XmlIgnore]
        public bool MasterSpecified;
        public string ProductKey;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class ClientDetail
    {
        public string AccountNumber;
        public string GroundShipperNumber;
        public string MeterNumber;
        public string MasterMeterNumber;
        public string MeterInstance;
        public string CompanyId;
        public string SoftwareId;
        public string SoftwareRelease;
        public string ClientProductId;
        public string ClientProductVersion;
        public string MiddlewareProductId;
        public string MiddlewareProductVersion;
        public string IntegratorId;
        public ExpressRegionCode Region;
        [XmlIgnore]
        public bool RegionSpecified;
        public AutoConfigurationType AutoConfigurationType;
        [XmlIgnore]
        public bool AutoConfigurationTypeSpecified;
        public Localization Localization;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class RegisterInternalUserReply
    {
        public NotificationSeverityType HighestSeverity;
        [XmlElement("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public WebAuthenticationCredential UserCredential;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class RegisterInternalUserRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public UserDetail UserDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public WebServiceEnvironment Environment;
        [XmlIgnore]
        public bool EnvironmentSpecified;
        public WebAuthenticationCredential ParentCredential;
        public string SecurityToken;
        [XmlElement("Categories")]
        public WebServiceCategoryType[] Categories;
        public Address BillingAddress;
        public ParsedContactAndAddress UserContactAndAddress;
        public string SecondaryEmail;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class ParsedContact
    {
        public ParsedPersonName PersonName;
        public string Title;
        public string CompanyName;
        public string PhoneNumberCountryCode;
        public string PhoneNumberAreaCode;
        public string PhoneNumber;
        public string PhoneExtension;
        public string PagerNumber;
        public string FaxNumber;
        public string EMailAddress;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class ParsedPersonName
    {
        public string Prefix;
        public string Title;
        public string FirstName;
        public string MiddleName;
        public string LastName;
        public string Suffix;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class PackageIdSegmentReply
    {
        public NotificationSeverityType HighestSeverity;
        [XmlElement("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        [XmlElement("Segments")]
        public SegmentDetail[] Segments;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class SegmentDetail
    {
        public PackageIdSegmentSpecification SegmentSpecification;
        public string BeginPackageIdSegment;
        public string EndPackageIdSegment;
        public string LastUsedPackageId;
        public DateTime LastUsedTimestamp;
        [XmlIgnore]
        public bool LastUsedTimestampSpecified;
        public DateTime LastRollTimestamp;
        [XmlIgnore]
        public bool LastRollTimestampSpecified;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class PackageIdSegmentSpecification
    {
        public PackageIdRangeType RangeType;
        [XmlIgnore]
        public bool RangeTypeSpecified;
        public RangeQualifierType RangeQualifier;
        [XmlIgnore]
        public bool RangeQualifierSpecified;
        public SegmentType SegmentType;
        [XmlIgnore]
        public bool SegmentTypeSpecified;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class PackageIdSegmentRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public UserDetail UserDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public string SmartPostReturnAccountNumber;
        [XmlElement("SegmentSpecifications")]
        public PackageIdSegmentSpecification[] SegmentSpecifications;
        public PackageIdSegmentRequestServiceLevel ServiceLevel;
        [XmlIgnore]
        public bool ServiceLevelSpecified;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class VersionCaptureReply
    {
        public NotificationSeverityType HighestSeverity;
        [XmlElement("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class VersionCaptureRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public UserDetail UserDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public string OriginLocationId;
        public string VendorProductPlatform;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class MeterAutoConfigurationReply
    {
        public NotificationSeverityType HighestSeverity;
        [XmlElement("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public ContactAndAddress ContactAndAddress;
        public ContactAndAddress DropShipContactAndAddress;
        public string ShippingCycle;
        public MeterDetail MeterDetail;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class MeterAutoConfigurationRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public UserDetail UserDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public CspType CspType;
        [XmlIgnore]
        public bool CspTypeSpecified;
        public bool Master;
        [XmlIgnore]
        public bool MasterSpecified;
        public Address DropShipAddress;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class ParentAndChildMetersUpdateReply
    {
        public NotificationSeverityType HighestSeverity;
        [XmlElement("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class MeterSpecification
    {
        public string Number;
        public string AccountNumber;
        public CspType CspType;
        [XmlIgnore]
        public bool CspTypeSpecified;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class ParentMeterSpecification
    {
        public MeterSpecification MeterSpecification;
        [XmlElement(DataType = "nonNegativeInteger")]
        public string NumberOfChildMeters;
        [XmlElement("ChildMeters")]
        public MeterSpecification[] ChildMeters;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class ParentAndChildMetersUpdateRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public UserDetail UserDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public ParentMeterSpecification ParentMeterSpecification;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class MeterAutoConfigurationStatusReply
    {
        public NotificationSeverityType HighestSeverity;
        [XmlElement("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class MeterAutoConfigurationStatusRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public UserDetail UserDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        [XmlElement("Status")]
        public DownloadComponentType[] Status;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class PackageIdSegmentUsageUpdateReply
    {
        public NotificationSeverityType HighestSeverity;
        [XmlElement("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class PackageIdSegmentUsageUpdateRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public UserDetail UserDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public string SmartPostReturnAccountNumber;
        [XmlElement("Segments")]
        public SegmentDetail[] Segments;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class RegisterWebUserReply
    {
        public NotificationSeverityType HighestSeverity;
        [XmlElement("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public WebAuthenticationCredential UserCredential;
        public string ClientProductId;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class RegisterWebUserRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public UserDetail UserDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public WebServiceEnvironment Environment;
        [XmlIgnore]
        public bool EnvironmentSpecified;
        public WebAuthenticationCredential ParentCredential;
        public string SecurityToken;
        [XmlElement("Categories")]
        public WebServiceCategoryType[] Categories;
        public Address ShippingAddress;
        public ParsedContactAndAddress UserContactAndAddress;
        public string SecondaryEmail;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class GroupReferenceDetail
    {
        public CarrierCodeType CarrierCode;
        [XmlIgnore]
        public bool CarrierCodeSpecified;
        public CustomerReferenceType Reference;
        [XmlIgnore]
        public bool ReferenceSpecified;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class ValidateMeterDetail
    {
        public string SysType;
        public bool NoUploadNoShip;
        [XmlIgnore]
        public bool NoUploadNoShipSpecified;
        public string RevenueUploadPath;
        public string TransborderDropOffLocationId;
        [XmlElement("GroupReferenceDetails")]
        public GroupReferenceDetail[] GroupReferenceDetails;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class ValidateMeterReply
    {
        public NotificationSeverityType HighestSeverity;
        [XmlElement("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public ValidateMeterDetail ValidateMeterDetail;
        [XmlArrayItem("Content", IsNullable = false)]
        public string[] Manifest;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class ValidateMeterRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public UserDetail UserDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public bool ReturnInitiativeControlManifest;
        [XmlIgnore]
        public bool ReturnInitiativeControlManifestSpecified;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class PackageIdSegmentDeactivationReply
    {
        public NotificationSeverityType HighestSeverity;
        [XmlElement("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class PackageIdSegmentDeactivationRequest
    {
        public WebAuthenticationDetail WebAuthenticationDetail;
        public ClientDetail ClientDetail;
        public UserDetail UserDetail;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        public DateTime DateOfDeActivation;
        [XmlIgnore]
        public bool DateOfDeActivationSpecified;
        public string SmartPostReturnAccountNumber;
        public SegmentDetail SegmentDetail;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class UploadLocationDetail
    {
        public UploadType UploadType;
        [XmlIgnore]
        public bool UploadTypeSpecified;
        public string Domain;
        public string Filepath;
    }

    [Serializable]
    [GeneratedCode("System.Xml", "4.6.1099.0")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [XmlType(Namespace = "http://fedex.com/ws/registration/v7")]
    public class ProvideUploadLocationReply
    {
        public NotificationSeverityType HighestSeverity;
        [XmlElement("Notifications")]
        public Notification[] Notifications;
        public TransactionDetail TransactionDetail;
        public VersionId Version;
        [XmlElement("UploadLocationDetails")]
        public UploadLocationDetail[] UploadLocationDetails;
    }
}
