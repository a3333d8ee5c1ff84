/*
 * Defines the shapes of a rate quote response. Data wraps a RateQuote, a string array of messages
 * and a TransitTime estimate, and RateQuote nests ShipmentInfo with its accessorials, commodities
 * and the shipper and consignee parties. Fields bind by name through data contracts.
 * Newtonsoft.Json, which is imported here, also honors DataContract, so it serializes only the
 * fields marked DataMember. Charge amounts are typed as Rate throughout.
 */
using System.CodeDom.Compiler;
using System.Net.Http;
using System.Web;
using System.Xml.Serialization;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace WeltaZo.Carriers.Xpo.Proxy.Rate
{
    [DataContract]
    public class Accessorial
    {
        [DataMember]
        public string accessorialCd;

        [DataMember]
        public string accessorialDesc;

        [DataMember]
        public Rate chargeAmt;
    }

    /// <summary>
    /// Dimensions and GrossWeight use int, unlike the decimal measurements in the Get namespace, so
    /// they hold whole numbers only, and neither carries a unit field.
    /// </summary>
    [DataContract]
    public class Dimensions
    {
        [DataMember]
        public int length;

        [DataMember]
        public int width;

        [DataMember]
        public int height;
    }

    [DataContract]
    public class GrossWeight
    {
        [DataMember]
        public int weight;
    }

    /// <summary>
    /// perUnitRate is a double, a binary floating-point type, so decimal rates such as 0.1 are
    /// stored approximately.
    /// </summary>
    [DataContract]
    public class CalcMethod
    {
        [DataMember]
        public double perUnitRate;
    }

    [DataContract]
    public class Charge
    {
        [DataMember]
        public Rate chargeAmt;

        [DataMember]
        public CalcMethod calcMethod;
    }

    [DataContract]
    public class Commodity
    {
        [DataMember]
        public Dimensions dimensions;

        [DataMember]
        public int pieceCnt;

        [DataMember]
        public GrossWeight grossWeight;

        [DataMember]
        public Charge charge;

        [DataMember]
        public string nmfcClass;

        [DataMember]
        public bool hazmatInd;
    }

    [DataContract]
    public class Address
    {
        [DataMember]
        public string addressLine1;

        [DataMember]
        public string addressLine2;

        [DataMember]
        public string cityName;

        [DataMember]
        public string stateCd;

        [DataMember]
        public string postalCd;

        [DataMember]
        public string countryCd;

        [DataMember]
        public string usZip4;

        [DataMember]
        public string addressTypeCd;

        [DataMember]
        public string name;

        [DataMember]
        public string careOfName;

        [DataMember]
        public string postOfficeBox;
    }

    /// <summary>
    /// The key is acctInstID, with a capital D, unlike acctInstId in the Create and Get shapes, and
    /// the data contract serializers match names by exact case.
    /// </summary>
    [DataContract]
    public class Party
    {
        [DataMember]
        public string acctInstID;

        [DataMember]
        public string acctMadCd;

        [DataMember]
        public Address address;
    }

    [DataContract]
    public class ShipmentInfo
    {
        [DataMember]
        public Accessorial[] accessorials;

        [DataMember]
        public Commodity[] commodity;

        [DataMember]
        public Party shipper;

        [DataMember]
        public Party consignee;

        [DataMember]
        public string paymentTermCd;

        [DataMember]
        public string comment;

        [DataMember]
        public Rate totCommodityCharge;
    }

    /// <summary>
    /// totCharge is an array of Rate, while totAccessorialAmt and totDiscountAmt are single values;
    /// amcInd and vspApplied read as false when absent.
    /// </summary>
    [DataContract]
    public class RateQuote
    {
        [DataMember]
        public string confirmationNbr;

        [DataMember]
        public bool amcInd;

        [DataMember]
        public DeficitRatingInfo deficitRatingInfo;

        [DataMember]
        public Rate totAccessorialAmt;

        [DataMember]
        public Rate[] totCharge;

        [DataMember]
        public Rate totDiscountAmt;

        [DataMember]
        public ShipmentInfo shipmentInfo;

        [DataMember]
        public bool vspApplied;

        [DataMember]
        public Party bill2Party;

    }

    /// <summary>
    /// estdDlvrDate and requestedPkupDate are longs and transitDays is an int, so absent keys read
    /// as 0, while the sic and postal codes stay strings.
    /// </summary>
    [DataContract]
    public class TransitTime
    {
        [DataMember]
        public string destStateCd;

        [DataMember]
        public string destPostalCd;

        [DataMember]
        public string destSicCd;

        [DataMember]
        public long estdDlvrDate;

        [DataMember]
        public bool garntInd;

        [DataMember]
        public string origPostalCd;

        [DataMember]
        public string origStateCd;

        [DataMember]
        public string origSicCd;

        [DataMember]
        public long requestedPkupDate;

        [DataMember]
        public int transitDays;
    }

    /// <summary>
    /// msgs is null when its key is absent, not an empty array, so callers that loop over it must
    /// allow for null.
    /// </summary>
    [DataContract]
    public class Data
    {
        [DataMember]
        public RateQuote rateQuote;

        [DataMember]
        public string[] msgs;

        [DataMember]
        public TransitTime transitTime;
    }
}
