/*
 * Stores, fetches and deletes shipping label images across two document stores, maps printer names
 * to label formats, and rates one package through a carrier client. GetLabelImages decodes the
 * response images. StoreLabels sends a single image to ShippingDocumentTBL and several images to
 * ShippingDocumentStore as numbered pages. GetLabel reads the first store before the second, and
 * DeleteLabels clears both. EndRater fixes all of its address, package, account and service state
 * in its constructor, and GetRate and GetShipWeight only read that state.
 */
using at;
using zq;
using WeltaZo.Carriers.End.Proxy;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Resources;
using WeltaZo.Integration.Resources.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using Address = WeltaZo.Integration.DataObjects.Shipping.Address;
using AddressInfo = WeltaZo.Integration.DataObjects.Rating.AddressInfo;
using AccountIdentifier = WeltaZo.Integration.DataObjects.Rating.AccountIdentifier;
using Carrier = WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator;
using Country = WeltaZo.Integration.DataObjects.Rating.Country;
using CountryIsoType = WeltaZo.Integration.DataObjects.Rating.CountryIsoType;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;
using PackageInfo = WeltaZo.Integration.DataObjects.Rating.PackageInfo;
using PackageRate = WeltaZo.Integration.DataObjects.Rating.PackageRate;
using PackageWeight = WeltaZo.Integration.DataObjects.Rating.PackageWeight;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;
using RatingException = WeltaZo.Integration.Exceptions.RatingException;

namespace cUD
{
    internal class EndLabelRepository
    {
        /// <summary>
        /// Picks the store by image count. Exactly one image goes to ShippingDocumentTBL with no
        /// page number or ship date. Two or more go to ShippingDocumentStore, one row per page,
        /// stamped with the ship date. With zero images nothing is written and no error is raised.
        /// </summary>
        public void StoreLabels(WeltaZo.Integration.PackageAuditData request, LabelRequestResponse response, LabelType labelType)
        {
            try
            {
                // GetLabelImages returns a List, so the repeated Count() and ElementAt calls below
                // read it directly rather than re-enumerating it. ZPL results have already been
                // merged to at most one element, so ZPL labels always take the single-image
                // branch.
                var labels = GetLabelImages(response, labelType);
                if (labels.Count() == 1)
                {
                    using (var storeLabels = new zq.ShippingDocumentTBL())
                    {
                        storeLabels.SaveDocument(request.PackageIdentifier.SiteName, request.PackageIdentifier.OrderNumber, request.PackageIdentifier.ShipmentNumber, request.PackageIdentifier.PackageNumber,
                                                       labels.First(), labelType);
                    }

                    // Returning here keeps a single label out of the multi-page store as well.
                    return;
                }

                if (labels.Count() > 1)
                {
                    using (var storeLabels = new WeltaZo.Integration.DataAccess.ShippingDocumentStore())
                    {
                        // Pages are numbered from 0, which matches the page 0 that GetLabel reads
                        // back.
                        for (var pageNumber = 0; pageNumber < labels.Count(); pageNumber++)
                        {
                            storeLabels.SaveDocument(request.PackageIdentifier.SiteName, request.PackageIdentifier.OrderNumber, request.PackageIdentifier.ShipmentNumber, request.PackageIdentifier.PackageNumber,
                                                 pageNumber, labels.ElementAt(pageNumber), labelType, request.ShipResult.ShipDateTime.Date);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, in decoding or in either store, is logged before it leaves the
                // method.
                new SimpleLogging().Log(ex);
                // A bare throw rethrows the same exception with its original stack trace.
                throw;
            }
        }

        /// <summary>
        /// Adds Base64LabelImage first, then each Label.Image entry in order. A null response gives
        /// an empty list. Example: Base64LabelImage set plus two Image entries gives three decoded
        /// arrays; for Zpl they become one concatenated array, for Pdf they stay three pages.
        /// Malformed base64 makes Convert.FromBase64String throw a FormatException.
        /// </summary>
        public static IEnumerable<byte[]> GetLabelImages(LabelRequestResponse response, LabelType labelType)
        {
            var labels = new List<byte[]>();
            if (response != null)
            {
                if (!string.IsNullOrEmpty(response.Base64LabelImage))
                {
                    labels.Add(Convert.FromBase64String(response.Base64LabelImage));
                }

                if (response.Label != null && response.Label.Image != null && response.Label.Image.Length != 0)
                {
                    foreach (var image in response.Label.Image)
                    {
                        labels.Add(Convert.FromBase64String(image.Value));
                    }

                    // The merge check sits inside the Image block, so a lone Base64LabelImage is
                    // returned as it is.
                    if (labels.Count > 1 && labelType == LabelType.Zpl)
                    {
                        // ToArray materializes the lazy byte sequence into one buffer whose length
                        // is the sum of the parts.
                        var merged = Concatenate(labels.ToArray()).ToArray();
                        return new List<byte[]> { merged };
                    }
                }
            }

            return labels;
        }

        /// <summary>
        /// Yields the bytes of each array in argument order, lazily, without allocating until the
        /// caller enumerates.
        /// </summary>
        private static IEnumerable<byte> Concatenate(params byte[][] arrays)
        {
            foreach (var array in arrays)
            {
                foreach (var b in array)
                {
                    yield return b;
                }
            }
        }
        /// <summary>
        /// Looks in ShippingDocumentTBL first and falls back to page 0 of ShippingDocumentStore.
        /// For multi-page labels only the first page comes back. When neither store has the label
        /// it returns an empty array rather than null, so callers can test Length.
        /// </summary>
        public byte[] GetLabel(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
        {
            using (var reader = new zq.ShippingDocumentTBL())
            {
                // The as cast gives null if RequestedService.Item is not a SiteService.
                var siteService = shipment.ShipmentInfo.RequestedService.Item as SiteService;
                new at.ShippingService(shipment.ShipmentInfo.ShipmentIdentifier.SiteName, siteService.CarrierAbbreviation, siteService.SiteServiceCode);
                byte[] label = reader.getDocument(shipment.ShipmentInfo.ShipmentIdentifier.SiteName,
                                                              shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber,
                                                              shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber,
                                                              package.PackageIdentifier.PackageNumber);
                // Returning inside the using block still disposes the reader before the caller
                // gets the label.
                if (label != null)
                {
                    return label;
                }
            }

            using (var worker = new WeltaZo.Integration.DataAccess.ShippingDocumentStore())
            {
                var label = worker.GetDocument(shipment.ShipmentInfo.ShipmentIdentifier.SiteName,
                                                                shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber,
                                                                shipment.ShipmentInfo.ShipmentIdentifier.ShipmentNumber,
                                                                package.PackageIdentifier.PackageNumber,
                                                                0);
                // Page 0 is the first page that StoreLabels writes for multi-image labels.
                if (label != null)
                {
                    return label;
                }
            }

            return new byte[0];
        }

        /// <summary>
        /// Deletes from both stores, because StoreLabels may have written a package's labels to
        /// either one depending on the image count.
        /// </summary>
        public void DeleteLabels(string siteName, string orderNumber, string shipmentNumber, int packageNumber)
        {
            using (var reader = new zq.ShippingDocumentTBL())
            {
                reader.RemoveDocument(siteName, orderNumber, shipmentNumber, packageNumber);
            }
            using (var reader = new WeltaZo.Integration.DataAccess.ShippingDocumentStore())
            {
                reader.DeleteDocuments(siteName, orderNumber, shipmentNumber, packageNumber);
            }
        }

        /// <summary>
        /// Reads the expiry time from ShippingDocumentTBL only, the store that StoreLabels uses for
        /// single-image labels.
        /// </summary>
        public DateTime? GetLabelDate(PackageIdentifier packageIndentifier)
        {
            using (var reader = new zq.ShippingDocumentTBL())
            {
                return reader.getDocumentExpiresAtTime(packageIndentifier.SiteName, packageIndentifier.OrderNumber,
                                                   packageIndentifier.ShipmentNumber, packageIndentifier.PackageNumber);
            }
        }
    }

    /// <summary>
    /// Private instance constructor and static members only, so the class is used purely as a set
    /// of lookups.
    /// </summary>
    internal sealed class EndLabelFormat
    {
        static EndLabelFormat() { }
        private EndLabelFormat() { }

        /// <summary>
        /// Matches the whole name without regard to case. Null, empty and unknown names all fall
        /// back to Zpl. Examples: "eltron200DPI" gives Epl2, "PDF" gives Pdf, and "Zebra300dpi"
        /// gives Zpl.
        /// </summary>
        public static LabelType GetLabelType(string peripheralName)
        {
            if (string.IsNullOrEmpty(peripheralName))
            {
                return LabelType.Zpl;
            }

            if (peripheralName.Equals("Zebra200dpi", StringComparison.InvariantCultureIgnoreCase))
            {
                return LabelType.Zpl;
            }
            else if (peripheralName.Equals("Zebra200dpi Epl", StringComparison.InvariantCultureIgnoreCase))
            {
                return LabelType.Epl2;
            }
            else if (peripheralName.Equals("Eltron200dpi", StringComparison.InvariantCultureIgnoreCase))
            {
                return LabelType.Epl2;
            }
            else if (peripheralName.Equals("Png", StringComparison.InvariantCultureIgnoreCase))
            {
                return LabelType.Png;
            }
            else if (peripheralName.Equals("Pdf", StringComparison.InvariantCultureIgnoreCase))
            {
                return LabelType.Pdf;
            }

            return LabelType.Zpl;
        }

        /// <summary>
        /// Turns a LabelType into the format string; Zpl and any unlisted value both give "ZPLII".
        /// </summary>
        public static string GetImageFormat(LabelType labelType)
        {
            switch (labelType)
            {
                case LabelType.Epl2:
                    return "EPL2";

                case LabelType.Pdf:
                    return "PDF";

                case LabelType.Png:
                    return "PNG";

                case LabelType.Zpl:
                default:
                    return "ZPLII";
            }
        }

        /// <summary>
        /// Pdf maps to base64, Png to PNG and Zpl to Zpl. Epl2 and every other value fall through
        /// to PostScript.
        /// </summary>
        public static LabelEncoding GetLabelEncoding(LabelType label)
        {
            if (label == LabelType.Pdf)
            {
                return LabelEncoding.base64;
            }

            if (label == LabelType.Png)
            {
                return LabelEncoding.PNG;
            }

            if (label == LabelType.Zpl)
            {
                return LabelEncoding.Zpl;
            }

            return LabelEncoding.PostScript;
        }
    }

    /// <summary>
    /// Every field is readonly and set once in the constructor. GetRate and GetShipWeight only read
    /// them, so a new instance is needed for any change of input.
    /// </summary>
    internal class EndRater : Carrier
    {
        protected readonly Address shipFromAddress;
        protected readonly DateTime shipDate;
        protected readonly AddressInfo shipTo;
        protected readonly Country destinationCountry;
        protected readonly SiteService service;
        protected readonly PackageInfo packageInfo;
        protected readonly AccountIdentifier accountIdentifier;
        protected readonly EndAccountProperties accountProperties;
        private readonly cVI serviceType;
        private readonly WeltaZo.Carriers.Rating.Weights.IShipWeightCalculator weightCalculator;

        /// <summary>
        /// Takes the ship-from address from the SiteAddress of the object that at.dD.dK.eA returns
        /// for siteName, then delegates to the full constructor.
        /// </summary>
        public EndRater(string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber,
            string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry,
            string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate,
            decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
            : this(at.dD.dK.eA(siteName).SiteAddress, siteName, siteServiceCode, carrierAbbreviation, siteAccountName,
                   siteAccountNumber, shipToStreetAddress, shipToCity, shipToState, shipToZip, shipToCountry, originCountry,
                   countryIsoType, actualWeight, length, width, height, shipDate, declaredValue, isResidential, isSaturdayDelivery)
        {
        }

        public EndRater(Address shipFromAddress, string siteName, string siteServiceCode, string carrierAbbreviation, string siteAccountName, string siteAccountNumber,
            string shipToStreetAddress, string shipToCity, string shipToState, string shipToZip, string shipToCountry,
            string originCountry, CountryIsoType countryIsoType, decimal actualWeight, int length, int width, int height, DateTime shipDate, decimal declaredValue, bool isResidential, bool isSaturdayDelivery)
        {
            this.shipFromAddress = shipFromAddress;
            this.shipDate = shipDate;

            // Resolves the destination country under the given ISO type. shipTo then always stores
            // it as alpha-2, whatever form the caller used.
            this.destinationCountry = RatingLookups.CountryLookup.ResolveCountry(shipToCountry, countryIsoType);

            this.shipTo = new AddressInfo
            {
                City = shipToCity,
                State = shipToState,
                Zip = shipToZip,
                Country = destinationCountry.IsoAlpha2,
                CountryIsoType = CountryIsoType.Alpha2,
                IsResidential = isResidential,
                IsSaturdayDelivery = isSaturdayDelivery
            };
            this.packageInfo = new PackageInfo
            {
                ActualWeight = actualWeight,
                DimHeight = height,
                DimLength = length,
                DimWidth = width,
                DeclaredValue = Math.Round(declaredValue, 2)
            };
            // GetShipWeight and CreatePackageRate both compute ship weight through this
            // calculator.
            weightCalculator = new ActualWeightOnlyCalculator(siteName, siteServiceCode, siteAccountNumber);

            var cache = at.dD.dK.eA(siteName);
            var siteService = cache.FindWSService(siteServiceCode);
            // A missing site service stops construction before any account lookup is made.
            if (siteService == null)
            {
                throw App.Shipping.Support.ShipmentHelpers.CreateException(MessageKeys.Exceptions.NotFound, "Site Service");
            }
            this.service = App.Shipping.Support.ShipmentHelpers.fW(siteService);

            var account = cache.GetAccountByIdentifier(carrierAbbreviation, siteAccountName, siteAccountNumber);
            this.accountIdentifier = new AccountIdentifier
            {
                SiteName = siteName,
                CarrierAbbreviation = account.CarrierAbbreviation,
                SiteAccountName = account.AccountName,
                SiteAccountNumber = account.AccountNumber
            };
            // The as cast gives null when the account carries a different properties type. That
            // case is then reported as a missing required parameter through a RatingException.
            this.accountProperties = account.AccountProperties.Item as EndAccountProperties;
            if (accountProperties == null)
            {
                throw new RatingException(MessageManager.GetMessage(MessageKeys.Exceptions.Parameters.Required, "Account.AccountProperties.EndAccountProperties"),
                    MessageManager.GetMessageNumber(MessageKeys.Exceptions.Parameters.Required));
            }
            // Must run last, because GetServiceType reads this.service, which is assigned above.
            this.serviceType = GetServiceType();
        }

        /// <summary>
        /// Opens a new cUR client for each call and disposes it afterwards. Origin is given only by
        /// the ship-from postal code, and a null declared value is sent as 0.
        /// </summary>
        public PackageRate GetRate()
        {
            using (var client = new cUR(accountProperties))
            {
                var result = client.cUY(serviceType, shipFromAddress.PostalCode, shipTo.City, shipTo.State, shipTo.Zip, shipTo.Country, shipDate,
                                                          packageInfo.ActualWeight, packageInfo.DimLength, packageInfo.DimWidth, packageInfo.DimHeight, packageInfo.DeclaredValue.GetValueOrDefault());

                return CreatePackageRate(accountIdentifier, service, packageInfo, result);
            }
        }

        public PackageWeight GetShipWeight()
        {
            // Uses the stored ship date and dimensions with the calculator built in the
            // constructor, so repeated calls return the same weight for the same instance.
            return weightCalculator.CalculateShipWeight(
                shipDate,
                packageInfo.ActualWeight,
                packageInfo.DimLength,
                packageInfo.DimWidth,
                packageInfo.DimHeight,
                0,
                packageInfo.IsUnboxed);
        }

        /// <summary>
        /// Both PubRate and NegRate take the first PostagePrice TotalAmount. A null Zone becomes
        /// zone 0, but a non-numeric Zone or ServiceLevel string makes int.Parse throw. ShipWeight
        /// is computed again here instead of being taken from the response, and the account
        /// identifier is copied into a new object.
        /// </summary>
        private PackageRate CreatePackageRate(AccountIdentifier identifier, SiteService requestedService, PackageInfo packageInfo, PostageRateResponse result)
        {
            return new PackageRate
            {
                PubRate = result.PostagePrice[0].TotalAmount,
                NegRate = result.PostagePrice[0].TotalAmount,
                CarrierAbbreviation = requestedService.CarrierAbbreviation,
                CarrierServiceCode = requestedService.CarrierServiceCode,
                CarrierServiceDescription = requestedService.CarrierServiceDescription,
                SiteServiceCode = requestedService.SiteServiceCode,
                SiteServiceDescription = requestedService.SiteServiceDescription,
                SiteName = identifier.SiteName,
                ShipDate = shipDate,
                ServiceLevel = Int32.Parse(requestedService.ServiceLevel),
                Zone = new Zone { ZoneNumber = int.Parse(result.Zone ?? "0") },
                RouteCode = string.Empty,
                PackageWeight = new PackageWeight
                {
                    ActualWeight = packageInfo.ActualWeight,
                    DimHeight = packageInfo.DimHeight,
                    DimLength = packageInfo.DimLength,
                    DimWidth = packageInfo.DimWidth,
                    ShipWeight = GetShipWeight().ShipWeight
                },
                AccountIdentifier = new AccountIdentifier
                {
                    SiteName = identifier.SiteName,
                    CarrierAbbreviation = identifier.CarrierAbbreviation,
                    SiteAccountNumber = identifier.SiteAccountNumber,
                    SiteAccountName = identifier.SiteAccountName
                }
            };
        }

        /// <summary>
        /// Asks CacheAccessor.GetOrLoad for the entry under a ServiceMapKey built from the carrier
        /// service code, with LoadServiceType as the loader.
        /// </summary>
        private cVI GetServiceType()
        {
            return App.Shipping.Support.CacheAccessor.GetOrLoad<cVI>(new ServiceMapKey(service.CarrierServiceCode), LoadServiceType);
        }

        /// <summary>
        /// Accepts only ServiceMapKey keys and throws for any other CacheKey. It then reads the map
        /// for the key's service code from ServiceMapRepository.
        /// </summary>
        private cVI LoadServiceType(App.Shipping.Support.CacheKey key)
        {
            var serviceKey = key as ServiceMapKey;
            if (!(key is ServiceMapKey))
            {
                throw new Exception("Invalid cache key for Endicia service map");
            }
            return
              WeltaZo.End.Persistence.ServiceMapRepository.GetServiceMap(serviceKey.ServiceCode);
        }

        /// <summary>
        /// The base key parts are the service code plus a fixed tag, so each carrier service code
        /// gets its own entry. The code is also kept in a field so the loader can read it back.
        /// </summary>
        private class ServiceMapKey : App.Shipping.Support.CacheKey
        {
            private readonly string serviceCode;

            public ServiceMapKey(string serviceCode)
                : base(new string[] { serviceCode, "end.servicemap" })
            {
                this.serviceCode = serviceCode;
            }

            public string ServiceCode { get { return this.serviceCode; } }
        }
    }
}
