/*
 * Defines the shapes for reading back a bill of lading, as classes marked with data contracts so
 * that each field name is the key it binds to. GetBillOfLadingRequest carries only a bolInstId.
 * GetBillOfLadingResponse wraps a code, a timestamp, a data payload and an error, and that payload
 * nests BillOfLading with its parties, charges, commodity lines and hazmat details. These classes
 * reuse many Create names but are separate types with different members, so values pass between
 * the namespaces only by copying field by field. Keys absent from a response leave fields at their
 * defaults: null for references, and zero or false for numbers and bools.
 */
using System.CodeDom.Compiler;
using System.Net.Http;
using System.Web;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Xpo.Proxy.Get
{
  [DataContract]
  public class GetBillOfLadingRequest
  {
    [DataMember]
    public string bolInstId;
  }
  /// <summary>
  /// No field here ties code to whether data or error is filled; both are plain reference fields
  /// that stay null when their key is absent, and code is kept as an unparsed string.
  /// </summary>
  [DataContract]
  public class GetBillOfLadingResponse
  {
    [DataMember]
    public string code;

    /// <summary>
    /// As a long, a missing transactionTimestamp reads as 0, which cannot be told apart from a sent
    /// 0.
    /// </summary>
    [DataMember]
    public long transactionTimestamp;

    [DataMember]
    public BillOfLadingData data;

    [DataMember]
    public GetError error;
  }

  [DataContract]
  public class GetError
  {
    [DataMember]
    public string errorCode;

    [DataMember]
    public string message;
  }

  [DataContract]
  public class BillOfLadingData
  {
    [DataMember]
    public BillOfLading billOfLading;

    /// <summary>
    /// An absent autoAssignPro reads as false, the same as an explicit false.
    /// </summary>
    [DataMember]
    public bool autoAssignPro;
  }

  /// <summary>
  /// Unlike Create's Bol, this class has no top-level billToCust, commodityLine, consignee or
  /// sendBolEmail. Commodity lines and the consignee are nested under cod, and bill-to data sits on
  /// each AdditionalService.
  /// </summary>
  [DataContract]
  public class BillOfLading
  {
    [DataMember]
    public AdditionalService[] additionalService;

    [DataMember]
    public string bolDateTime;

    [DataMember]
    public string bolDocNm;

    [DataMember]
    public string bolDocVer;

    [DataMember]
    public string bolInstId;

    [DataMember]
    public string chargeToCd;

    [DataMember]
    public Cod cod;

    [DataMember]
    public CustomsBroker customsBroker;

    /// <summary>
    /// A payload using Create's declaredValueAmt keys would leave both of these null, because
    /// binding is by exact name.
    /// </summary>
    [DataMember]
    public Amount declaredValueAmount;

    [DataMember]
    public Amount declaredValueAmountPerLb;

    [DataMember]
    public string emergencyContactName;

    [DataMember]
    public Phone emergencyContactPhone;

    [DataMember]
    public string excessLiabilityChargeInit;

    [DataMember]
    public PickupInfo pickupInfo;

    [DataMember]
    public string proTypeCd;

    [DataMember]
    public string proNbr;

    [DataMember]
    public string remarks;

    [DataMember]
    public Requester requester;

    [DataMember]
    public Shipper shipper;

    [DataMember]
    public SuppRef suppRef;
  }

  /// <summary>
  /// Each additional service carries its own billToCust, so separate entries can name different
  /// bill-to parties.
  /// </summary>
  [DataContract]
  public class AdditionalService
  {
    [DataMember]
    public string accsrlCode;

    [DataMember]
    public string prepaidOrCollect;

    [DataMember]
    public BillToCust billToCust;
  }

  [DataContract]
  public class BillToCust
  {
    [DataMember]
    public string acctInstId;

    [DataMember]
    public string acctMadCd;

    [DataMember]
    public Address address;

    [DataMember]
    public ContactInfo contactInfo;
  }

  [DataContract]
  public class Address
  {
    [DataMember]
    public string addressTypeCd;

    [DataMember]
    public string name;

    [DataMember]
    public string careOfName;

    [DataMember]
    public string addressLine1;

    [DataMember]
    public string addressLine2;

    [DataMember]
    public string postOfficeBox;

    [DataMember]
    public string cityName;

    [DataMember]
    public string stateCd;

    [DataMember]
    public string countryCd;

    [DataMember]
    public string postalCd;

    [DataMember]
    public string usZip4;
  }

  [DataContract]
  public class ContactInfo
  {
    [DataMember]
    public string companyName;

    [DataMember]
    public Email email;

    [DataMember]
    public Phone phone;
  }

  /// <summary>
  /// The contact's fullName lives on Email in this namespace, because ContactInfo here has no such
  /// field.
  /// </summary>
  [DataContract]
  public class Email
  {
    [DataMember]
    public string emailAddr;

    [DataMember]
    public string emailTypeCd;

    [DataMember]
    public string fullName;
  }

  /// <summary>
  /// Every Phone member is a string, so leading zeros and any formatting in numbers and extensions
  /// are kept as sent.
  /// </summary>
  [DataContract]
  public class Phone
  {
    [DataMember]
    public string phoneTypeCd;

    [DataMember]
    public string countryCd;

    [DataMember]
    public string extension;

    [DataMember]
    public string phoneNbr;
  }

  /// <summary>
  /// Reading freight lines or the consignee from this response goes through cod, so a null cod also
  /// means no commodity lines or consignee are reachable.
  /// </summary>
  [DataContract]
  public class Cod
  {
    [DataMember]
    public string paymentTypeCd;

    [DataMember]
    public Remit remit;

    [DataMember]
    public Amount remitAmount;

    [DataMember]
    public string acceptCheckType;

    [DataMember]
    public CommodityLine[] commodityLine;

    [DataMember]
    public Consignee consignee;
  }

  /// <summary>
  /// Remit has no contactInfo, unlike BillToCust, Consignee and Shipper.
  /// </summary>
  [DataContract]
  public class Remit
  {
    [DataMember]
    public string acctInstId;

    [DataMember]
    public string acctMadCd;

    [DataMember]
    public Address address;
  }

  /// <summary>
  /// amt is a decimal, so currency values stay exact as parsed; a missing amt reads as 0.
  /// </summary>
  [DataContract]
  public class Amount
  {
    [DataMember]
    public decimal amt;

    [DataMember]
    public string currencyCd;
  }

  /// <summary>
  /// pieceCnt and the Ind flags are value types, so absent keys read as 0 or false, while
  /// hazmatInfo and chemicalCharacteristics stay null unless sent.
  /// </summary>
  [DataContract]
  public class CommodityLine
  {
    [DataMember]
    public int pieceCnt;

    [DataMember]
    public Packaging packaging;

    [DataMember]
    public Weight packageWeight;

    [DataMember]
    public PackageDimensions packageDimensions;

    [DataMember]
    public Weight grossWeight;

    [DataMember]
    public Weight tareWeight;

    [DataMember]
    public Volume volume;

    [DataMember]
    public string desc;

    [DataMember]
    public string nmfcClass;

    [DataMember]
    public string nmfcitemCd;

    [DataMember]
    public bool freezableInd;

    [DataMember]
    public bool hazmatInd;

    [DataMember]
    public HazmatInfo hazmatInfo;

    [DataMember]
    public ChemicalCharacteristics chemicalCharacteristics;

    [DataMember]
    public string emergencyContactName;

    [DataMember]
    public Phone emergencyContactPhone;
  }

  [DataContract]
  public class Packaging
  {
    [DataMember]
    public string packageCd;
  }

  /// <summary>
  /// Nothing here converts units, so two weights can be compared only when their weightUom values
  /// agree.
  /// </summary>
  [DataContract]
  public class Weight
  {
    [DataMember]
    public decimal weight;

    [DataMember]
    public string weightUom;
  }

  [DataContract]
  public class PackageDimensions
  {
    [DataMember]
    public decimal length;

    [DataMember]
    public decimal width;

    [DataMember]
    public decimal height;

    [DataMember]
    public string dimensionsUom;
  }

  /// <summary>
  /// The unit key is spelled volumeUOM here but weightUom and dimensionsUom elsewhere; each
  /// spelling must match the payload exactly.
  /// </summary>
  [DataContract]
  public class Volume
  {
    [DataMember]
    public decimal volume;

    [DataMember]
    public string volumeUOM;
  }

  [DataContract]
  public class HazmatInfo
  {
    [DataMember]
    public string countryCd;

    [DataMember]
    public string hazardousCd;

    [DataMember]
    public string desc;
  }

  /// <summary>
  /// One temperatureUOM covers all three temperatures. flashPointTemperature and
  /// emergencyTemperature are decimals, so if they are missing they read as 0 rather than absent,
  /// while controlTemperature is kept as a string.
  /// </summary>
  [DataContract]
  public class ChemicalCharacteristics
  {
    [DataMember]
    public string chemProperShippingName;

    [DataMember]
    public string chemTechmicalName1;

    [DataMember]
    public string chemTechnicalName2;

    [DataMember]
    public string chemTechnicalName3;

    [DataMember]
    public string classPrimary;

    [DataMember]
    public string classSecondary;

    [DataMember]
    public string classTertiary;

    [DataMember]
    public decimal contentWeight;

    [DataMember]
    public string contentWeightUOM;

    [DataMember]
    public bool reportableQuantityInd;

    [DataMember]
    public decimal reportQuantityWeight;

    [DataMember]
    public string reportQuantityWeightUOM;

    [DataMember]
    public string packagingGroupCd;

    [DataMember]
    public string specialProvision;

    [DataMember]
    public string emergencyGuideBookName;

    [DataMember]
    public bool hotInd;

    [DataMember]
    public bool residueInd;

    [DataMember]
    public bool poisonousInd;

    [DataMember]
    public bool notOtherwiseSpecifiedInd;

    [DataMember]
    public bool limitedQuantityInd;

    [DataMember]
    public bool toxicInhalationInd;

    [DataMember]
    public bool passengerAircraftForbidInd;

    [DataMember]
    public bool commercialAircraftForbidInd;

    [DataMember]
    public bool massivePollutantInd;

    [DataMember]
    public bool oilContainedInd;

    [DataMember]
    public string temperatureUOM;

    [DataMember]
    public decimal flashPointTemperature;

    [DataMember]
    public decimal emergencyTemperature;

    [DataMember]
    public string controlTemperature;
  }

  /// <summary>
  /// Consignee and Shipper have identical members but are distinct types, so one cannot be assigned
  /// to the other.
  /// </summary>
  [DataContract]
  public class Consignee
  {
    [DataMember]
    public string acctInstId;

    [DataMember]
    public string acctMadCd;

    [DataMember]
    public Address address;

    [DataMember]
    public ContactInfo contactInfo;
  }
  
  /// <summary>
  /// The broker is identified by brokerInstId and brokerBusinessKey, not the acctInstId and
  /// acctMadCd pair the parties use.
  /// </summary>
  [DataContract]
  public class CustomsBroker
  {
    [DataMember]
    public string brokerInstId;

    [DataMember]
    public string brokerBusinessKey;

    [DataMember]
    public Address address;

    [DataMember]
    public ContactInfo contactInfo;
  }

  [DataContract]
  public class PickupInfo
  {
    [DataMember]
    public string pkupDate;

    [DataMember]
    public string pkupTime;

    [DataMember]
    public string dockCloseTime;

    [DataMember]
    public ContactInfo contact;

    /// <summary>
    /// pkupCallSeq is an int and reads as 0 when absent; the pickup dates and times remain strings
    /// with no parsing here.
    /// </summary>
    [DataMember]
    public int pkupCallSeq;

    [DataMember]
    public string pkupCallDate;

    [DataMember]
    public string pkupInstId;

    [DataMember]
    public string pkupTrmnlSic;
  }

  /// <summary>
  /// A member named requester holds the RequesterDetails, so the path reads
  /// billOfLading.requester.requester, and those details carry an array of addresses rather than
  /// one.
  /// </summary>
  [DataContract]
  public class Requester
  {
    [DataMember]
    public RequesterDetails requester;

    [DataMember]
    public string role;

    [DataMember]
    public string userId;

    [DataMember]
    public string userTypeCd;
  }

  [DataContract]
  public class RequesterDetails
  {
    [DataMember]
    public string fullName;

    [DataMember]
    public string firstName;

    [DataMember]
    public string middleName;

    [DataMember]
    public string lastName;

    [DataMember]
    public string salutation;

    [DataMember]
    public string title;

    [DataMember]
    public Address[] address;
  }

  [DataContract]
  public class Shipper
  {
    [DataMember]
    public string acctInstId;

    [DataMember]
    public string acctMadCd;

    [DataMember]
    public Address address;

    [DataMember]
    public ContactInfo contactInfo;
  }
  
  [DataContract]
  public class SuppRef
  {
    /// <summary>
    /// purchaseOrderNbr is a string array, while shippersRefNbr is a single string; otherRefs pairs
    /// each reference with its own type code and description.
    /// </summary>
    [DataMember]
    public string[] purchaseOrderNbr;

    [DataMember]
    public string shippersRefNbr;

    [DataMember]
    public OtherRefs[] otherRefs;
  }

  [DataContract]
  public class OtherRefs
  {
    [DataMember]
    public string reference;

    [DataMember]
    public string referenceDescr;

    [DataMember]
    public string referenceTypeCd;

    [DataMember]
    public string referenceCode;
  }
}
