using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Location
{
    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class Address
    {
        public string City { get; set; }

        public string CountryCode { get; set; }

        public string CountryName { get; set; }

        public string PostalCode { get; set; }

        public string StateOrProvinceCode { get; set; }

        [XmlElementAttribute("StreetLines")]
        public string[] StreetLines { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class AddressToLocationRelationshipDetail
    {
        [XmlElementAttribute("DistanceAndLocationDetails")]
        public DistanceAndLocationDetail[] DistanceAndLocationDetails { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class ClientDetail
    {
        public string AccountNumber { get; set; }

        public string MeterNumber { get; set; }

        public ExpressRegionCode Region { get; set; }

        public bool RegionSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class Distance
    {
        public DistanceUnits Units { get; set; }

        public bool UnitsSpecified { get; set; }

        public decimal Value { get; set; }

        public bool ValueSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class DistanceAndLocationDetail
    {
        public Distance Distance { get; set; }

        public LocationDetail LocationDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public enum DistanceUnits
    {
        MI,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public enum ExpressRegionCode
    {
        US,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public enum ExternalInterfaces
    {
        RandomStringGenerator,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class ListLocationsReply
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class ListLocationsRequest
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class LocationCapabilityDetail
    {
        public LocationTransferOfPossessionType TransferOfPossessionType { get; set; }

        public bool TransferOfPossessionTypeSpecified { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class LocationDetail
    {
        [XmlElementAttribute("LocationCapabilities")]
        public LocationCapabilityDetail[] LocationCapabilities { get; set; }

        public string LocationId { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public enum LocationTransferOfPossessionType
    {
        HOLD_AT_LOCATION,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public enum LocationsSearchCriteriaType
    {
        ADDRESS,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class LookupLocationReply
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class LookupLocationRequest
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public enum MultipleMatchesActionType
    {
        RETURN_FIRST,
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public enum NotificationSeverityType
    {
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class SearchLocationConstraints
    {
        public Distance RadiusDistance { get; set; }

        [XmlElementAttribute("RequiredLocationCapabilities")]
        public LocationCapabilityDetail[] RequiredLocationCapabilities { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class SearchLocationsReply
    {
        [XmlElementAttribute("AddressToLocationRelationships")]
        public AddressToLocationRelationshipDetail[] AddressToLocationRelationships { get; set; }

        public string HighestSeverity { get; set; }

        public string ResultsReturned { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class SearchLocationsRequest
    {
        public Address Address { get; set; }

        public ClientDetail ClientDetail { get; set; }

        public SearchLocationConstraints Constraints { get; set; }

        public System.DateTime EffectiveDate { get; set; }

        public bool EffectiveDateSpecified { get; set; }

        public LocationsSearchCriteriaType LocationsSearchCriterion { get; set; }

        public bool LocationsSearchCriterionSpecified { get; set; }

        public MultipleMatchesActionType MultipleMatchesAction { get; set; }

        public bool MultipleMatchesActionSpecified { get; set; }

        public TransactionDetail TransactionDetail { get; set; }

        public VersionId Version { get; set; }

        public WebAuthenticationDetail WebAuthenticationDetail { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class TransactionDetail
    {
        public string CustomerTransactionId { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class VersionId
    {
        public int Intermediate { get; set; }

        public int Major { get; set; }

        public int Minor { get; set; }

        public string ServiceId { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class WebAuthenticationCredential
    {
        public string Key { get; set; }

        public string Password { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public class WebAuthenticationDetail
    {
        public WebAuthenticationCredential ParentCredential { get; set; }

        public WebAuthenticationCredential UserCredential { get; set; }
    }

    [GeneratedCodeAttribute("svcutil", "4.6.1055.0")]
    [SerializableAttribute()]
    [XmlTypeAttribute(Namespace = "http://fedex.com/ws/locs/v11")]
    public enum country
    {
        CountryName,
        IsoAlpha2,
    }
}
