/*
 * Data contracts for creating a bill of lading and for reading the reply. The request-side types
 * nest from the parties (Shipper, Consignee, CustomsBroker, Requester) and pickup details down
 * through commodity lines, packaging, weights and hazmat chemistry. CreateBillOfLadingResponse
 * wraps either Data holding a BolInfo or a CreateError. Every member is a public field marked
 * [DataMember] with no Name, so each field name is also its serialized name, and renaming a field
 * changes the wire format.
 */
namespace WeltaZo.Carriers.Xpo.Proxy.Create {
    using System.Net.Http;
    using System.Runtime.Serialization;

    /// <summary>
    /// One telephone entry. RequesterContactInfo holds an array of these, and CommodityLine holds
    /// one as the emergency contact number.
    /// </summary>
    [DataContract]
    public class Phone
    {
        [DataMember] public string phoneTypeCd;
        [DataMember] public string countryCd;
        [DataMember] public string extension;
        [DataMember] public string phoneNbr;
    }

    /// <summary>
    /// Groups a payment type code, the Remit party, the remitAmount and an accepted check type.
    /// </summary>
    [DataContract]
    public class Cod
    {
        [DataMember] public string paymentTypeCd;
        [DataMember] public Remit remit;
        [DataMember] public Amount remitAmount;
        [DataMember] public string acceptCheckType;
    }

    [DataContract]
    public class Remit
    {
        [DataMember] public string acctInstId;
        [DataMember] public string acctMadCd;
        [DataMember] public Address address;
    }

    /// <summary>
    /// A decimal amount paired with its currency code. Because amt is a value type, an Amount whose
    /// amt is never set carries 0 rather than null.
    /// </summary>
    [DataContract]
    public class Amount
    {
        [DataMember] public decimal amt;
        [DataMember] public string currencyCd;
    }

    /// <summary>
    /// One line of freight. pieceCnt, freezableInd and hazmatInd are value types, so they are
    /// always present and default to 0 or false. hazmatInfo and the emergency contact fields are
    /// references and stay null unless set.
    /// </summary>
    [DataContract]
    public class CommodityLine
    {
        [DataMember] public int pieceCnt;
        [DataMember] public Packaging packaging;
        [DataMember] public Weight grossWeight;
        [DataMember] public Weight tareWeight;
        [DataMember] public Volume volume;
        [DataMember] public string desc;
        [DataMember] public string nmfcClass;
        [DataMember] public string nmfcItemCd;
        [DataMember] public bool freezableInd;
        [DataMember] public bool hazmatInd;
        [DataMember] public HazmatInfo hazmatInfo;
        [DataMember] public string emergencyContactName;
        [DataMember] public Phone emergencyContactPhone;
    }

    [DataContract]
    public class Packaging
    {
        [DataMember] public string packageCd;
        [DataMember] public Weight packageWeight;
        [DataMember] public PackageDimensions packageDimensions;
    }

    /// <summary>
    /// Used for the gross and tare weight of a line and for package weight. The unit travels as a
    /// separate string, so the number alone has no fixed unit.
    /// </summary>
    [DataContract]
    public class Weight
    {
        [DataMember] public decimal weight;
        [DataMember] public string weightUom;
    }

    /// <summary>
    /// Three decimal sides that share the single unit code in dimensionsUom.
    /// </summary>
    [DataContract]
    public class PackageDimensions
    {
        [DataMember] public decimal length;
        [DataMember] public decimal width;
        [DataMember] public decimal height;
        [DataMember] public string dimensionsUom;
    }

    [DataContract]
    public class Volume
    {
        [DataMember] public decimal volume;
        [DataMember] public string volumeUom;
    }

    [DataContract]
    public class HazmatInfo
    {
        [DataMember] public string countryCd;
        [DataMember] public string hazardousCd;
        [DataMember] public string desc;
        [DataMember] public ChemicalCharacteristics chemicalCharacteristics;
    }

    /// <summary>
    /// Detailed hazmat data. Content weight and reportable quantity weight each carry their own UOM
    /// string. Flash point and emergency temperature are decimals that share temperatureUOM, while
    /// controlTemperature is a string.
    /// </summary>
    [DataContract]
    public class ChemicalCharacteristics
    {
        [DataMember] public string chemProperShippingName;
        [DataMember] public string chemTechnicalName1;
        [DataMember] public string chemTechnicalName2;
        [DataMember] public string chemTechnicalName3;
        [DataMember] public string classPrimary;
        [DataMember] public string classSecondary;
        [DataMember] public string classTertiary;
        [DataMember] public decimal contentWeight;
        [DataMember] public string contentWeightUOM;
        [DataMember] public bool reportableQuantityInd;
        [DataMember] public decimal reportQuantityWeight;
        [DataMember] public string reportQuantityWeightUOM;
        [DataMember] public string packagingGroupCd;
        [DataMember] public string specialProvision;
        [DataMember] public string emergencyGuideBookName;
        [DataMember] public bool hotInd;
        [DataMember] public bool residueInd;
        [DataMember] public bool poisonousInd;
        [DataMember] public bool notOtherwiseSpecifiedInd;
        [DataMember] public bool limitedQuantityInd;
        [DataMember] public bool toxicInhalationInd;
        [DataMember] public bool passengerAircraftForbidInd;
        [DataMember] public bool commercialAircraftForbidInd;
        [DataMember] public bool massivePollutantInd;
        [DataMember] public bool oilContainedInd;
        [DataMember] public string temperatureUOM;
        [DataMember] public decimal flashPointTemperature;
        [DataMember] public decimal emergencyTemperature;
        [DataMember] public string controlTemperature;

    }

    [DataContract]
    public class Consignee
    {
        [DataMember] public string acctInstId;
        [DataMember] public string acctMadCd;
        [DataMember] public Address address;
        [DataMember] public ContactInfo contactInfo;
    }

    [DataContract]
    public class CustomsBroker
    {
        [DataMember] public string brokerInstId;
        [DataMember] public string brokerBusinessKey;
        [DataMember] public Address address;
        [DataMember] public ContactInfo contactInfo;
    }

    /// <summary>
    /// Pickup date and times are strings here, while the response's BolInfo reports pkupCallDate as
    /// a long, so copying between the two needs a conversion.
    /// </summary>
    [DataContract]
    public class PickupInfo
    {
        [DataMember] public string pkupDate;
        [DataMember] public string pkupTime;
        [DataMember] public string dockCloseTime;
        [DataMember] public ContactInfo contact;
        [DataMember] public int pkupCallSeq;
        [DataMember] public string pkupCallDate;
        [DataMember] public string pkupInstId;
        [DataMember] public string pkupTrmnlSic;
    }

    /// <summary>
    /// Wraps RequesterDetails with role and user fields. RequesterDetails holds an array of
    /// addresses and its own RequesterContactInfo type rather than ContactInfo.
    /// </summary>
    [DataContract]
    public class Requester
    {
        [DataMember] public RequesterDetails requester;
        [DataMember] public string role;
        [DataMember] public string userId;
        [DataMember] public string userTypeCd;
    }

    [DataContract]
    public class RequesterDetails
    {
        [DataMember] public string fullName;
        [DataMember] public string firstName;
        [DataMember] public string middleName;
        [DataMember] public string lastName;
        [DataMember] public string salutation;
        [DataMember] public string title;
        [DataMember] public Address[] address;
        [DataMember] public RequesterContactInfo contactInfo;
        [DataMember] public string preferredLanguage;
    }

    [DataContract]
    public class RequesterContactInfo
    {
        [DataMember] public string contactFirstName;
        [DataMember] public string contactLastName;
        [DataMember] public string contactTitle;
        [DataMember] public Email[] emailAddress;
        [DataMember] public Phone[] telephone;
        [DataMember] public ChatIMAddress[] chatIMAddress;
    }

    [DataContract]
    public class ChatIMAddress
    {
        [DataMember] public string name;
        [DataMember] public string value;
        [DataMember] public ContactWebSiteURL contactWebSiteURL;
    }

    [DataContract]
    public class ContactWebSiteURL
    {
        [DataMember] public string name;
        [DataMember] public string value;
    }

    [DataContract]
    public class Shipper
    {
        [DataMember] public string acctInstId;
        [DataMember] public string acctMadCd;
        [DataMember] public Address address;
        [DataMember] public ContactInfo contactInfo;
    }

    /// <summary>
    /// Purchase order numbers are a string array. Any further references travel as OtherRefs
    /// entries, each with a value, a description, a type code and a code.
    /// </summary>
    [DataContract]
    public class SuppRef
    {
        [DataMember] public string[] purchaseOrderNbr;
        [DataMember] public string shippersRefNbr;
        [DataMember] public OtherRefs[] otherRefs;
    }

    [DataContract]
    public class OtherRefs
    {
        [DataMember] public string reference;
        [DataMember] public string referenceDescr;
        [DataMember] public string referenceTypeCd;
        [DataMember] public string referenceCode;
    }

    /// <summary>
    /// Reply envelope: data carries the created bill's identifiers and error carries an error code
    /// and message. transactionTimestamp is a long, so an unset value reads as 0.
    /// </summary>
    [DataContract]
    public class CreateBillOfLadingResponse
    {
        [DataMember] public string code;
        [DataMember] public long transactionTimestamp;
        [DataMember] public Data data;
        [DataMember] public CreateError error;
    }

    [DataContract]
    public class CreateError
    {
        [DataMember] public string errorCode;
        [DataMember] public string message;
    }

    /// <summary>
    /// Extra nesting level between the envelope and BolInfo, so callers reach the identifiers as
    /// response.data.bolInfo.
    /// </summary>
    [DataContract]
    public class Data
    {
        [DataMember] public BolInfo bolInfo;
    }

    /// <summary>
    /// Identifiers of the created bill. bolInstId has the same name as the field a
    /// CancelBillOfLadingRequest sends. The pro number and pickup identifiers follow, with
    /// pkupCallDate typed as long here.
    /// </summary>
    [DataContract]
    public class BolInfo
    {
        [DataMember] public string bolInstId;
        [DataMember] public string proNbr;
        [DataMember] public string pkupInstId;
        [DataMember] public string pkupTrmnlSic;
        [DataMember] public long pkupCallDate;
        [DataMember] public int pkupCallSeq;
        [DataMember] public Link[] link;
    }

    /// <summary>
    /// Each link holds a rel, a uri and a method, all as plain strings.
    /// </summary>
    [DataContract]
    public class Link
    {
        [DataMember] public string rel;
        [DataMember] public string uri;
        [DataMember] public string method;
    }
}
