namespace WeltaZo.Carriers.Ggi.Proxy.Abol
{
    // The ABOL service's data types that the proxy names, with the members the GGI client
    // (WeltaZo.Business.Shipping.GroundFreightManager) sends and reads; the operations it does not call
    // have their types without members.

    /// <summary>
    /// A quote request: the account, the service, the lane and the package.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolSimpleRate
    {
        public string LoginName;

        public string Password;

        public string ApiKey;

        public string AccountNumber;

        public string ServiceCode;

        public System.DateTime ShipDate;

        public string OriginZip;

        public string OriginCountry;

        public string DestinationZip;

        public string DestinationCountry;

        public bool Residential;

        public decimal Weight;

        public int Length;

        public int Width;

        public int Height;

        public decimal DeclaredValue;
    }

    /// <summary>
    /// A quote of one service; Message holds the reason when the service cannot be quoted.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class Simple_RateResult
    {
        public string ServiceCode;

        public decimal Subtotal;

        public string Message;
    }

    /// <summary>
    /// A shipper or consignee address of a shipment.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolAddress
    {
        public string Name;

        public string Company;

        public string Address1;

        public string Address2;

        public string City;

        public string State;

        public string Zip;

        public string Country;

        public string Phone;
    }

    /// <summary>
    /// A one-package shipment request.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolApiSimpleShipment
    {
        public string LoginName;

        public string Password;

        public string ApiKey;

        public string AccountNumber;

        public string AccountZip;

        public string BillType;

        public string ServiceCode;

        public System.DateTime ShipDate;

        public string LabelFormat;

        public string Reference;

        public AbolAddress Shipper;

        public AbolAddress Consignee;

        public decimal Weight;

        public int Length;

        public int Width;

        public int Height;
    }

    /// <summary>
    /// The shipment made: its tracking number, route code and label image; Message holds the reason when none was made.
    /// </summary>
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolApiSimpleShipmentResponse
    {
        public string TrackingNumber;

        public string RouteCode;

        public byte[] LabelImage;

        public string Message;
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolApiCloseOutRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolApiCloseOutResponse
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolApiShipmentRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolApiShipmentResponse
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolApiTrackRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolApiTrackResponse
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolApiVoidResponse
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolClassify_Request
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolClassify_Response
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolDuty_Request
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolDuty_Response
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolImportOrderRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolImportOrderResponse
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolOrderResponse
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolRateRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AbolVoidPackageRequest
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AddShipper_Request
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AddShipper_Response
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AddVal_Request
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class AddVal_Response
    {
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://abolsoft.com/webservices/")]
    public partial class Rate_Result
    {
    }
}
