// Generated web-service proxy types of the UPG freight ship service (IFreightShipPortType) that
// FreightShipTypes.cs does not hold, written with only the members that the carrier code uses (the types
// FreightShipTypes.cs names and nothing reads stay empty). The security header is the UHS services'
// (DALSALORSecurity/v1.0).
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Upg.FreightShip
{
    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class FreightShipRequest
    {
        public RequestType Request;
        public ShipmentType Shipment;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class FreightShipResponse
    {
        public ResponseType Response;
        public ShipmentResultsType ShipmentResults;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/Common/v1.0")]
    public class RequestType
    {
        [XmlElement("RequestOption")]
        public string[] RequestOption;
        public TransactionReferenceType TransactionReference;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class ShipmentType
    {
        public ShipFromType ShipFrom;
        public string ShipperNumber;
        public ShipToType ShipTo;
        public PaymentInformationType PaymentInformation;
        public ShipCodeDescriptionType Service;
        public HandlingUnitType HandlingUnitOne;
        [XmlElement("Commodity")]
        public CommodityType[] Commodity;
        [XmlElement("Reference")]
        public ReferenceType[] Reference;
        public ShipmentServiceOptionsType ShipmentServiceOptions;
        public string PickupInstructions;
        public string HandlingInstructions;
        public string SpecialInstructions;
        public string DeliveryInstructions;
        public ShipmentTotalWeightType ShipmentTotalWeight;
        public DocumentsType Documents;
        public string TimeInTransitIndicator;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class FreightShipAddressType
    {
        [XmlElement("AddressLine")]
        public string[] AddressLine;
        public string City;
        public string StateProvinceCode;
        public string PostalCode;
        public string CountryCode;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class FreightShipPhoneType
    {
        public string Number;
        public string Extension;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class ShipFromType
    {
        public string Name;
        public FreightShipAddressType Address;
        public string AttentionName;
        public FreightShipPhoneType Phone;
        public string EMailAddress;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class ShipToType
    {
        public string Name;
        public FreightShipAddressType Address;
        public string AttentionName;
        public FreightShipPhoneType Phone;
        public string EMailAddress;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class PayerType
    {
        public string Name;
        public FreightShipAddressType Address;
        public string ShipperNumber;
        public string AttentionName;
        public FreightShipPhoneType Phone;
        public string EMailAddress;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class PaymentInformationType
    {
        public PayerType Payer;
        public ShipCodeDescriptionType ShipmentBillingOption;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class HandlingUnitType
    {
        public string Quantity;
        public ShipCodeDescriptionType Type;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class CommodityType
    {
        public string CommodityID;
        public string Description;
        public WeightType Weight;
        public string NumberOfPieces;
        public ShipCodeDescriptionType PackagingType;
        public string DangerousGoodsIndicator;
        public string FreightClass;
        public string NMFCCommodityCode;
        public string NMFCCommodity;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class ReferenceNumberType
    {
        public string Code;
        public string Value;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class ReferenceType
    {
        public ReferenceNumberType Number;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class ShipmentTotalWeightType
    {
        public string Value;
        public FreightShipUnitOfMeasurementType UnitOfMeasurement;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class PrintSizeType
    {
        public string Length;
        public string Width;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class ImageType
    {
        public ShipCodeDescriptionType Type;
        public string LabelsPerPage;
        public ShipCodeDescriptionType Format;
        public ShipCodeDescriptionType PrintFormat;
        public PrintSizeType PrintSize;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class DocumentsType
    {
        [XmlElement("Image")]
        public ImageType[] Image;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class DangerousGoodsType
    {
        public string Name;
        public FreightShipPhoneType Phone;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class DeclaredValueType
    {
        public string CurrencyCode;
        public string MonetaryValue;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class HandlingChargeAmountType
    {
        public string CurrencyCode;
        public string MonetaryValue;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class HandlingChargeType
    {
        public HandlingChargeAmountType Amount;
        public string Percentage;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class SortingAndSegregatingType
    {
        public string Quantity;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class CODValueType
    {
        public string CurrencyCode;
        public string MonetaryValue;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class RemitToType
    {
        public string Name;
        public FreightShipAddressType Address;
        public string AttentionName;
        public FreightShipPhoneType Phone;
        public string EMailAddress;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class CODType
    {
        public CODValueType CODValue;
        public ShipCodeDescriptionType CODPaymentMethod;
        public ShipCodeDescriptionType CODBillingOption;
        public RemitToType RemitTo;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class EMailType
    {
        [XmlElement("EMailAddress")]
        public string[] EMailAddress;
        public string UndeliverableEMailAddress;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class EMailInformationType
    {
        public ShipCodeDescriptionType EMailType;
        public EMailType EMail;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class PickupOptionsType
    {
        public string LiftGateRequiredIndicator;
        public string InsidePickupIndicator;
        public string WeekendPickupIndicator;
        public string LimitedAccessPickupIndicator;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class DeliveryOptionsType
    {
        public string CallBeforeDeliveryIndicator;
        public string HolidayDeliveryIndicator;
        public string InsideDeliveryIndicator;
        public string ResidentialDeliveryIndicator;
        public string WeekendDeliveryIndicator;
        public string LiftGateRequiredIndicator;
        public string LimitedAccessDeliveryIndicator;
        public string SaturdayDeliveryIndicator;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class ShipmentServiceOptionsType
    {
        [XmlElement("EMailInformation")]
        public EMailInformationType[] EMailInformation;
        public PickupOptionsType PickupOptions;
        public DeliveryOptionsType DeliveryOptions;
        public CODType COD;
        public DangerousGoodsType DangerousGoods;
        public SortingAndSegregatingType SortingAndSegregating;
        public DeclaredValueType DeclaredValue;
        public HandlingChargeType HandlingCharge;
        public string FreezableProtectionIndicator;
        public string ExtremeLengthIndicator;
        public string LinearFeet;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class TotalShipmentChargeType
    {
        public string CurrencyCode;
        public string MonetaryValue;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class TimeInTransitResponseType
    {
        public string DaysInTransit;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class FreightDensityRateType
    {
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0")]
    public class StatusType
    {
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class PhoneType
    {
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class ProductWeightType
    {
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class EEIInformationType
    {
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/IF/v1.0")]
    public class POAType
    {
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public class ShipRequest
    {
        [MessageHeader(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/DALSALORSecurity/v1.0")]
        public WeltaZo.Carriers.Uhs.Proxy.DALSALORSecurity DALSALORSecurity;

        [MessageBodyMember(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0", Order = 0)]
        public FreightShipRequest FreightShipRequest;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public class ShipResponse
    {
        [MessageBodyMember(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightShip/v1.0", Order = 0)]
        public FreightShipResponse FreightShipResponse;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class FreightShipPortTypeClient : ClientBase<IFreightShipPortType>, IFreightShipPortType
    {
        public FreightShipPortTypeClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        ShipResponse IFreightShipPortType.ProcessShipment(ShipRequest request)
        {
            return Channel.ProcessShipment(request);
        }

        public FreightShipResponse ProcessShipment(WeltaZo.Carriers.Uhs.Proxy.DALSALORSecurity DALSALORSecurity, FreightShipRequest FreightShipRequest)
        {
            ShipRequest inValue = new ShipRequest();
            inValue.DALSALORSecurity = DALSALORSecurity;
            inValue.FreightShipRequest = FreightShipRequest;
            ShipResponse retVal = ((IFreightShipPortType)(this)).ProcessShipment(inValue);
            return retVal.FreightShipResponse;
        }
    }
}
