// Generated web-service proxy types of the UPG freight rate service (IFreightRatePortType), written with
// only the members that the carrier code uses. The common request and response types (Common/v1.0) are
// the freight ship service's, the security header the UHS services' (DALSALORSecurity/v1.0).
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace WeltaZo.Carriers.Upg.FreightRate
{
    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class FreightRateRequest
    {
        public WeltaZo.Carriers.Upg.FreightShip.RequestType Request;
        public ShipFromType ShipFrom;
        public ShipToType ShipTo;
        public PaymentInformationType PaymentInformation;
        public RateCodeDescriptionType Service;
        public HandlingUnitType HandlingUnitOne;
        public ShipmentServiceOptionsType ShipmentServiceOptions;
        public ShipmentTotalWeightType ShipmentTotalWeight;
        [XmlElement("Commodity")]
        public CommodityType[] Commodity;
        public string TimeInTransitIndicator;
        public AccountType AccountType;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class FreightRateResponse
    {
        public WeltaZo.Carriers.Upg.FreightShip.ResponseType Response;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class RateCodeDescriptionType
    {
        public string Code;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class AccountType
    {
        public string Code;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class AddressType
    {
        [XmlElement("AddressLine")]
        public string[] AddressLine;
        public string City;
        public string StateProvinceCode;
        public string PostalCode;
        public string CountryCode;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class ShipFromType
    {
        public string Name;
        public AddressType Address;
        public string AttentionName;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class ShipToType
    {
        public string Name;
        public AddressType Address;
        public string AttentionName;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class PayerType
    {
        public string Name;
        public AddressType Address;
        public string ShipperNumber;
        public string AttentionName;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class PaymentInformationType
    {
        public PayerType Payer;
        public RateCodeDescriptionType ShipmentBillingOption;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class HandlingUnitType
    {
        public string Quantity;
        public RateCodeDescriptionType Type;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class UnitOfMeasurementType
    {
        public string Code;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class ShipmentTotalWeightType
    {
        public string Value;
        public UnitOfMeasurementType UnitOfMeasurement;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class WeightType
    {
        public string Value;
        public UnitOfMeasurementType UnitOfMeasurement;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class CommodityType
    {
        public string CommodityID;
        public string Description;
        public WeightType Weight;
        public string NumberOfPieces;
        public RateCodeDescriptionType PackagingType;
        public string DangerousGoodsIndicator;
        public string FreightClass;
        public string NMFCCommodityCode;
        public string NMFCCommodity;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class PhoneType
    {
        public string Number;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class DangerousGoodsType
    {
        public string Name;
        public PhoneType Phone;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class DeclaredValueType
    {
        public string CurrencyCode;
        public string MonetaryValue;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class HandlingChargeAmountType
    {
        public string CurrencyCode;
        public string MonetaryValue;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class HandlingChargeType
    {
        public HandlingChargeAmountType Amount;
        public string Percentage;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class SortingAndSegregatingType
    {
        public string Quantity;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class CODValueType
    {
        public string CurrencyCode;
        public string MonetaryValue;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class RemitToType
    {
        public string Name;
        public AddressType Address;
        public string AttentionName;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class CODType
    {
        public CODValueType CODValue;
        public RateCodeDescriptionType CODPaymentMethod;
        public RateCodeDescriptionType CODBillingOption;
        public RemitToType RemitTo;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class PickupOptionsType
    {
        public string LiftGateRequiredIndicator;
        public string InsidePickupIndicator;
        public string WeekendPickupIndicator;
        public string LimitedAccessPickupIndicator;
    }

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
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

    [XmlType(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0")]
    public class ShipmentServiceOptionsType
    {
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

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public class RateRequest
    {
        [MessageHeader(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/DALSALORSecurity/v1.0")]
        public WeltaZo.Carriers.Uhs.Proxy.DALSALORSecurity DALSALORSecurity;

        [MessageBodyMember(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0", Order = 0)]
        public FreightRateRequest FreightRateRequest;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [MessageContract(IsWrapped = false)]
    public class RateResponse
    {
        [MessageBodyMember(Namespace = "http://www.dalsalor.com/XMLSchema/XOLTWS/FreightRate/v1.0", Order = 0)]
        public FreightRateResponse FreightRateResponse;
    }

    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough]
    public class FreightRatePortTypeClient : ClientBase<IFreightRatePortType>, IFreightRatePortType
    {
        public FreightRatePortTypeClient(System.ServiceModel.Channels.Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        RateResponse IFreightRatePortType.ProcessFreightRate(RateRequest request)
        {
            return Channel.ProcessFreightRate(request);
        }

        public FreightRateResponse ProcessFreightRate(WeltaZo.Carriers.Uhs.Proxy.DALSALORSecurity DALSALORSecurity, FreightRateRequest FreightRateRequest)
        {
            RateRequest inValue = new RateRequest();
            inValue.DALSALORSecurity = DALSALORSecurity;
            inValue.FreightRateRequest = FreightRateRequest;
            RateResponse retVal = ((IFreightRatePortType)(this)).ProcessFreightRate(inValue);
            return retVal.FreightRateResponse;
        }
    }
}
