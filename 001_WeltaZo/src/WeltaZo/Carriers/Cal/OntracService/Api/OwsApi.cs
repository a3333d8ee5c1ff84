using System;
using System.Configuration;
using System.Net;
using System.Text;
using System.Xml.Serialization;
using WeltaZo.Carriers.Cal.OntracService.Api.Rate;
using WeltaZo.Carriers.Cal.OntracService.Api.Shipment;
using WeltaZo.Integration.DataObjects.Management;

namespace WeltaZo.Carriers.Cal.OntracService.Api.Rate
{
    /// <summary>
    /// The web service's answer to a rate request: the rate of the package's shipment.
    /// </summary>
    public class OnTracRateResponse
    {
        public RateShipments Shipments { get; set; }
    }

    public class RateShipments
    {
        public RateShipment Shipment { get; set; }
    }

    public class RateShipment
    {
        public RateList Rates { get; set; }
    }

    public class RateList
    {
        public Rate Rate { get; set; }
    }

    /// <summary>
    /// A rate: its charges, billed weight and zone, and the expected delivery date (yyyyMMdd); or
    /// the carrier's error text.
    /// </summary>
    public class Rate
    {
        public string Error { get; set; }

        public decimal BilledWeight { get; set; }

        public decimal TotalCharge { get; set; }

        public decimal GlobalRate { get; set; }

        public int RateZone { get; set; }

        public string ExpectedDeliveryDate { get; set; }
    }
}

namespace WeltaZo.Carriers.Cal.OntracService.Api.Shipment
{
    /// <summary>
    /// A package to ship through the web service.
    /// </summary>
    public class ShipmentRequest
    {
        public string Uid { get; set; }
        public string Service { get; set; }
        public DateTime ShipDate { get; set; }
        public string ShipperName { get; set; }
        public string ShipperAddress { get; set; }
        public string ShipperCity { get; set; }
        public string ShipperState { get; set; }
        public string ShipperZip { get; set; }
        public string ShipperPhone { get; set; }
        public string ConsigneeName { get; set; }
        public string ConsigneeContact { get; set; }
        public string ConsigneeAddress1 { get; set; }
        public string ConsigneeAddress2 { get; set; }
        public string ConsigneeCity { get; set; }
        public string ConsigneeState { get; set; }
        public string ConsigneeZip { get; set; }
        public string ConsigneePhone { get; set; }
        public decimal Weight { get; set; }
        public int Length { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool Residential { get; set; }
        public bool SaturdayDelivery { get; set; }
        public bool SignatureRequired { get; set; }
        public decimal DeclaredValue { get; set; }
        public decimal CodAmount { get; set; }
        public string Reference { get; set; }
        public string Instructions { get; set; }
        public string LabelType { get; set; }
    }

    /// <summary>
    /// The shipped package: its tracking number, sort code and charge, and the label (Base64); or
    /// the carrier's error text.
    /// </summary>
    public class ShipmentResponse
    {
        public string Error { get; set; }
        public string Tracking { get; set; }
        public string SortCode { get; set; }
        public decimal TotalCharge { get; set; }
        public string Label { get; set; }
    }
}

namespace dtP
{
    /// <summary>
    /// A rate request of one package.
    /// </summary>
    public class dtO
    {
        /// <summary>The request's own id.</summary>
        [XmlElement("Uid")] public string bBg { get; set; }
        [XmlElement("PickupZip")] public string cig { get; set; }
        [XmlElement("DeliveryZip")] public string dtV { get; set; }
        [XmlElement("Residential")] public bool dtY { get; set; }
        [XmlElement("SaturdayDelivery")] public bool cdf { get; set; }
        [XmlElement("Weight")] public double aQN { get; set; }
        [XmlElement("Length")] public int ZG { get; set; }
        [XmlElement("Width")] public int aHK { get; set; }
        [XmlElement("Height")] public int aHN { get; set; }
        /// <summary>The service asked for ("C": every service).</summary>
        [XmlElement("Service")] public string kw { get; set; }
        [XmlElement("ShipDate")] public DateTime Hj { get; set; }
    }
}

namespace dtF
{
    /// <summary>
    /// The carrier's web service for an external CAL account: requests go as XML to
    /// {CalOwsUrl}/{OWS account number}/{operation} (appSettings CalOwsUrl), with the account's
    /// OWS number and password as basic credentials.
    /// </summary>
    internal class dtG
    {
        private readonly CalAccountProperties properties;

        public dtG(CalAccountProperties properties)
        {
            this.properties = properties;
        }

        /// <summary>The rates of a package.</summary>
        public OnTracRateResponse aEs(dtP.dtO request)
        {
            return Post<OnTracRateResponse>("rates", request);
        }

        /// <summary>Ships a package.</summary>
        public ShipmentResponse Ship(ShipmentRequest request)
        {
            return Post<ShipmentResponse>("shipments", request);
        }

        private T Post<T>(string operation, object request)
        {
            string url = (ConfigurationManager.AppSettings["CalOwsUrl"] ?? string.Empty).TrimEnd('/') + "/" + Uri.EscapeDataString(properties.OwsAccountNumber ?? string.Empty) + "/" + operation;
            var http = (HttpWebRequest)WebRequest.Create(url);
            http.Method = "POST";
            http.ContentType = "text/xml";
            http.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(properties.OwsAccountNumber + ":" + properties.OwsAccountPassword));
            using (var stream = http.GetRequestStream())
            {
                new XmlSerializer(request.GetType()).Serialize(stream, request);
            }
            HttpWebResponse response;
            try
            {
                response = (HttpWebResponse)http.GetResponse();
            }
            catch (WebException e) when (e.Response != null)
            {
                response = (HttpWebResponse)e.Response;
            }
            using (response)
            using (var stream = response.GetResponseStream())
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }
    }
}

namespace drE
{
    /// <summary>
    /// The web service gave no rate.
    /// </summary>
    internal class dth : WeltaZo.Integration.Exceptions.CarrierModuleException
    {
        public dth(string message)
            : base(message)
        {
        }
    }
}
