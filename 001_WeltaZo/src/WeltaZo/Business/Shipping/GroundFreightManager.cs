using System;
using System.Configuration;
using System.Globalization;
using System.Linq;
using System.ServiceModel;
using WeltaZo.Carriers.Ggi.Proxy.Abol;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using Address = WeltaZo.Integration.DataObjects.Shipping.Address;
using SiteService = WeltaZo.Integration.DataObjects.Management.SiteService;

namespace WeltaZo.Business.Shipping
{
    /// <summary>
    /// The GGI client of one account: quotes and shipments through the ABOL service (appSettings
    /// GgiAbolUrl; the accounts' only transaction mode is production), signed with the account's
    /// login, password and API key.
    /// </summary>
    internal class GroundFreightManager : IDisposable
    {
        private readonly GgiAccountProperties account;
        private ChannelFactory<abolapiSoap> factory;

        public GroundFreightManager(GgiAccountProperties account)
        {
            this.account = account;
        }

        private abolapiSoap CreateChannel()
        {
            if (factory == null)
            {
                string url = ConfigurationManager.AppSettings["GgiAbolUrl"];
                var binding = new BasicHttpBinding(url != null && url.StartsWith("https", StringComparison.OrdinalIgnoreCase) ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None)
                {
                    MaxReceivedMessageSize = int.MaxValue
                };
                factory = new ChannelFactory<abolapiSoap>(binding, new EndpointAddress(url));
            }
            return factory.CreateChannel();
        }

        /// <summary>
        /// The quote of the site service's carrier service from the origin to the ship-to address.
        /// </summary>
        public CalculateRateResponseDetails GetRate(SiteService service, Address origin, AddressInfo shipTo, DateTime shipDate, PackageInfo package)
        {
            Simple_RateResult[] results = CreateChannel().AbolSimpleRate(new AbolSimpleRateRequest1(CreateRateRequest(service, origin, shipTo, shipDate, package))).AbolSimpleRateResponse1;
            Simple_RateResult result = results == null ? null : results.FirstOrDefault(x => string.Equals(x.ServiceCode, service.CarrierServiceCode, StringComparison.OrdinalIgnoreCase));
            if (result == null)
            {
                throw new PackageRateNotFoundRatingException();
            }
            if (!string.IsNullOrEmpty(result.Message))
            {
                throw new RatingException(string.Format("{0}(GGI)", result.Message), 903);
            }
            return new CalculateRateResponseDetails { Subtotal = result.Subtotal };
        }

        /// <summary>
        /// Ships the package: the shipment's ship-from address is the shipper, its ship-to address the
        /// consignee; the label comes in the given format (PNG, PDF, else EPL).
        /// </summary>
        public GroundFreightShipment CreateShipment(SiteService service, Shipment shipment, Package package, LabelType labelType)
        {
            AbolApiSimpleShipmentResponse response = CreateChannel().AbolSimpleShipment(new AbolSimpleShipmentRequest(CreateShipmentRequest(service, shipment, package, labelType))).AbolSimpleShipmentResponse1;
            if (response == null || string.IsNullOrEmpty(response.TrackingNumber))
            {
                throw new ShippingException(string.Format("{0}(GGI)", response == null || string.IsNullOrEmpty(response.Message) ? "No shipment was made." : response.Message), 903);
            }
            return new GroundFreightShipment
            {
                TrackingNumber = response.TrackingNumber,
                RouteCode = response.RouteCode,
                LabelImageBinary = response.LabelImage,
                FreightDetails = new GroundFreightDetails { LabelType = labelType }
            };
        }

        public AbolSimpleRate CreateRateRequest(SiteService service, Address origin, AddressInfo shipTo, DateTime shipDate, PackageInfo package)
        {
            return new AbolSimpleRate
            {
                LoginName = account.GgiLoginName,
                Password = account.GgiPassword,
                ApiKey = account.GgiApiKey,
                AccountNumber = account.BillingAccountNumber,
                ServiceCode = service.CarrierServiceCode,
                ShipDate = shipDate.Date,
                OriginZip = origin.PostalCode,
                OriginCountry = RatingLookups.CountryLookup.ResolveCountry(origin.CountryName).IsoAlpha2,
                DestinationZip = shipTo.Zip,
                DestinationCountry = shipTo.Country,
                Residential = shipTo.IsResidential ?? false,
                Weight = package.ActualWeight,
                Length = package.DimLength,
                Width = package.DimWidth,
                Height = package.DimHeight,
                DeclaredValue = package.DeclaredValue ?? 0m
            };
        }

        public AbolApiSimpleShipment CreateShipmentRequest(SiteService service, Shipment shipment, Package package, LabelType labelType)
        {
            return new AbolApiSimpleShipment
            {
                LoginName = account.GgiLoginName,
                Password = account.GgiPassword,
                ApiKey = account.GgiApiKey,
                AccountNumber = account.BillingAccountNumber,
                AccountZip = account.BillingAccountZipCode,
                BillType = account.BillType,
                ServiceCode = service.CarrierServiceCode,
                ShipDate = package.ShipDateTime == null ? DateTime.Today : package.ShipDateTime.Date.Date,
                LabelFormat = labelType == LabelType.Png ? "PNG" : labelType == LabelType.Pdf ? "PDF" : "EPL",
                Reference = shipment.ShipmentIdentifier.OrderNumber,
                Shipper = CreateAddress(shipment.ShipFromAddress),
                Consignee = CreateAddress(shipment.ShipToAddress),
                Weight = package.ActualWeight,
                Length = package.Length,
                Width = package.Width,
                Height = package.Height
            };
        }

        private static AbolAddress CreateAddress(Address address)
        {
            return new AbolAddress
            {
                Name = address.ContactName,
                Company = address.CompanyName,
                Address1 = address.AddressLine1,
                Address2 = address.AddressLine2,
                City = address.City,
                State = address.State,
                Zip = address.PostalCode,
                Country = RatingLookups.CountryLookup.ResolveCountry(address.CountryName).IsoAlpha2,
                Phone = address.PhoneNumber
            };
        }

        public void Dispose()
        {
            if (factory == null)
            {
                return;
            }
            try
            {
                factory.Close();
            }
            catch (CommunicationException)
            {
                factory.Abort();
            }
            catch (TimeoutException)
            {
                factory.Abort();
            }
        }
    }

    /// <summary>
    /// A GGI quote: its subtotal.
    /// </summary>
    internal class CalculateRateResponseDetails
    {
        public decimal Subtotal { get; set; }
    }

    /// <summary>
    /// A GGI shipment made: its tracking number, route code, label image and the label's details.
    /// </summary>
    internal class GroundFreightShipment
    {
        public string TrackingNumber { get; set; }

        public string RouteCode { get; set; }

        public byte[] LabelImageBinary { get; set; }

        public GroundFreightDetails FreightDetails { get; set; }
    }

    /// <summary>
    /// The details a GGI label is kept with: its format.
    /// </summary>
    internal class GroundFreightDetails
    {
        public LabelType LabelType { get; set; }
    }

    /// <summary>
    /// Keeps a GGI label as the package's shipping document, which the GGI module's label gives back.
    /// </summary>
    internal class GroundFreightLabelWriter
    {
        public void ApplyLabel(WeltaZo.Integration.PackageAuditData packageResults, byte[] label, GroundFreightDetails details)
        {
            if (label == null || label.Length == 0)
            {
                return;
            }
            PackageIdentifier identifier = packageResults.PackageIdentifier;
            using (var store = new zq.ShippingDocumentTBL())
            {
                store.SaveDocument(identifier.SiteName, identifier.OrderNumber, identifier.ShipmentNumber, identifier.PackageNumber, label, details.LabelType);
            }
        }
    }
}
