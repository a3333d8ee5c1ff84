using System;
using System.Globalization;
using System.Linq;
using WeltaZo.Carriers.Fim.Fims;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;

namespace cku
{
    /// <summary>
    /// A package's FIMS label: its tracking number, the FIMS parcel id (kept as the return tracking
    /// number) and the label image.
    /// </summary>
    internal class FimTrackingResult
    {
        public string TrackingNumber { get; set; }

        public string ReturnTrackingNumber { get; set; }

        public byte[] LabelData { get; set; }

        public LabelType LabelFormat { get; set; }
    }

    /// <summary>
    /// Asks FIMS for the label of a package of an account: the ship-from address is the shipper, the
    /// ship-to address the consignee, the package's size and commodities go with them, and the air
    /// waybill is the one the package shipper set on the package's AWB special service.
    /// </summary>
    internal class FimTrackingClient
    {
        private readonly FimAccountProperties properties;

        public FimTrackingClient(FimAccountProperties properties)
        {
            this.properties = properties;
        }

        public FimTrackingResult RequestLabel(WeltaZo.Core.Shipment shipment, Package package)
        {
            labelResponseType response = new FimsLabelService().RequestLabel(CreateRequest(shipment.ShipmentInfo, package));
            if (response.errors != null && response.errors.Length > 0)
            {
                throw new ckF(string.Join(Environment.NewLine, response.errors));
            }
            return new FimTrackingResult
            {
                TrackingNumber = response.trackingNo,
                ReturnTrackingNumber = response.parcelId,
                LabelData = response.attached_label,
                LabelFormat = LabelType.Pdf
            };
        }

        public labelRequest CreateRequest(Shipment shipment, Package package)
        {
            return new labelRequest
            {
                custCode = properties.CustCode,
                serviceId = properties.ServiceID,
                responseFormat = labelRequestTypeResponseFormat.PDF,
                airWaybill = GetAirWaybill(package),
                shipperReference = App.Shipping.Support.ShipmentHelpers.gg(shipment, package, properties.ShipperReferenceField),
                pkgWeight = Text(package.ActualWeight),
                pkgLength = Text(package.Length),
                pkgWidth = Text(package.Width),
                pkgHeight = Text(package.Height),
                shipper = CreateShipper(shipment.ShipFromAddress),
                consignee = CreateConsignee(shipment.ShipToAddress),
                commodities = package.PackageCommodityList == null ? null : package.PackageCommodityList.Select(CreateCommodity).ToArray()
            };
        }

        /// <summary>
        /// The air waybill: parameter Value2 of the package's AWB special service; empty without one.
        /// </summary>
        private static string GetAirWaybill(Package package)
        {
            var awb = package.SpecialServices == null ? null : package.SpecialServices.FirstOrDefault(x => x.SpecialServiceName == App.Shipping.Fim.SpecialServiceBuilder.RequiredAccessorialNames.AWB);
            var parameter = awb == null || awb.SpecialServiceOptions == null ? null : awb.SpecialServiceOptions.Where(x => x.SpecialServiceParameters != null).SelectMany(x => x.SpecialServiceParameters).FirstOrDefault(x => x.Name == "Value2");
            return parameter == null ? string.Empty : parameter.Value;
        }

        private static labelRequestTypeShipper CreateShipper(Address address)
        {
            return new labelRequestTypeShipper
            {
                name = address.ContactName,
                company = address.CompanyName,
                address1 = address.AddressLine1,
                address2 = address.AddressLine2,
                city = address.City,
                state = address.State,
                zipCode = address.PostalCode,
                country = RatingLookups.CountryLookup.ResolveCountry(address.CountryName).IsoAlpha2,
                phone = address.PhoneNumber,
                email = address.EmailAddress
            };
        }

        private static labelRequestTypeConsignee CreateConsignee(Address address)
        {
            return new labelRequestTypeConsignee
            {
                name = address.ContactName,
                company = address.CompanyName,
                address1 = address.AddressLine1,
                address2 = address.AddressLine2,
                city = address.City,
                state = address.State,
                zipCode = address.PostalCode,
                country = RatingLookups.CountryLookup.ResolveCountry(address.CountryName).IsoAlpha2,
                phone = address.PhoneNumber,
                email = address.EmailAddress
            };
        }

        private static labelRequestTypeCommodity CreateCommodity(PackageCommodity commodity)
        {
            return new labelRequestTypeCommodity
            {
                description = commodity.CommodityDesc,
                value = Text(commodity.CommodityValue),
                currency = commodity.CommodityCurrencyType,
                weight = Text(commodity.CommodityWeight),
                tariffNo = commodity.HarmonizedCode,
                originCountry = commodity.CountryOfManufacture
            };
        }

        private static string Text(decimal value)
        {
            return value.ToString(CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// FIMS refused a label request or did not answer.
    /// </summary>
    internal class ckF : WeltaZoFaultException
    {
        public ckF(string message)
            : base(string.Format("{0}(FIMS)", message), ErrorSource)
        {
        }

        public ckF(string message, Exception innerException)
            : base(string.Format("{0}(FIMS)", message), ErrorSource, innerException)
        {
        }

        private const int ErrorSource = 903;
    }
}

namespace WeltaZo.Carriers.Fim.Fims
{
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.shipfims.com/pkgFedex3/schemas/")]
    public enum labelRequestTypeResponseFormat
    {
        PDF,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.shipfims.com/pkgFedex3/schemas/")]
    public enum labelRequestTypeLabelSize
    {
        Standard,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.shipfims.com/pkgFedex3/schemas/")]
    public enum labelRequestTypeLabelType
    {
        Outbound,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.shipfims.com/pkgFedex3/schemas/")]
    public enum labelRequestTypeDeclaration
    {
        Merchandise,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.shipfims.com/pkgFedex3/schemas/")]
    public enum labelResponseTypeResponseFormat
    {
        PDF,
    }

    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "http://www.shipfims.com/pkgFedex3/schemas/")]
    public enum labelResponseTypeLabelSize
    {
        Standard,
    }
}
