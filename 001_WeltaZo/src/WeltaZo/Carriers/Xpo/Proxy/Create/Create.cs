/*
 * Defines the request payload for creating a bill of lading, as classes marked with data
 * contracts. Only fields marked DataMember are serialized, and each field's own name becomes its
 * wire key, so renaming a field changes the payload. CreateBillOfLadingRequest wraps one Bol
 * together with two flags. Bol nests the parties, addresses, contacts, charges and references as
 * public fields. No class here has logic or validation, so callers fill and check every value
 * themselves.
 */
using System.CodeDom.Compiler;
using System.Net.Http;
using System.Web;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Xpo.Proxy.Create
{
  /// <summary>
  /// autoAssignPro is a bool, so with the default EmitDefaultValue it is always written, as false
  /// when never set; testMode is a string and goes out as null when unset.
  /// </summary>
  [DataContract]
  public class CreateBillOfLadingRequest
  {
    [DataMember]
    public Bol bol;

    [DataMember]
    public bool autoAssignPro;

    [DataMember]
    public string testMode;
  }

  [DataContract]
  public class Bol
  {
    /// <summary>
    /// Null and empty arrays differ on the wire: null writes a null value, while an empty array
    /// writes [].
    /// </summary>
    [DataMember]
    public AdditionalService[] additionalService;

    [DataMember]
    public BillToCust billToCust;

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
    public CommodityLine[] commodityLine;

    [DataMember]
    public Consignee consignee;
    
    [DataMember]
    public CustomsBroker customsBroker;

    /// <summary>
    /// These keys are declaredValueAmt and declaredValueAmtPerLb, while the Get shape reads
    /// declaredValueAmount and declaredValueAmountPerLb, so the two shapes do not share these keys.
    /// </summary>
    [DataMember]
    public Amount declaredValueAmt;

    [DataMember]
    public Amount declaredValueAmtPerLb;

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
    public bool sendBolEmail;

    [DataMember]
    public Shipper shipper;

    [DataMember]
    public SuppRef suppRef;
  }

  [DataContract]
  public class AdditionalService
  {
    [DataMember]
    public string accsrlCode;

    [DataMember]
    public string prepaidOrCollect;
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

  /// <summary>
  /// fullName sits on ContactInfo here, but the Get namespace's ContactInfo has no fullName and its
  /// Email carries one, so copying a contact between the two shapes must move this field.
  /// </summary>
  [DataContract]
  public class ContactInfo
  {
    [DataMember]
    public string companyName;

    [DataMember]
    public Email email;

    [DataMember]
    public string fullName;

    [DataMember]
    public Phone phone;
  }

  [DataContract]
  public class Email
  {
    [DataMember]
    public string emailAddr;

    [DataMember]
    public string emailTypeCd;
  }
}
