/*
 * Ships one package through the ASC carrier API as a PackageShipper. The constructor resolves the
 * requested site service and a reference lookup for the package. GetRate passes the address,
 * weight and dimensions to a dug.duq rater. ApplyCarrierResults loads the account's
 * AscAccountProperties, builds a pro number and assembles a PackageRequest from shipment, package
 * and reference data. It sends the request through an AscShipClient chosen by TransactionMode,
 * checks the response, stores the first label and records the pro number as the tracking number.
 * Each protected helper computes one request field, falling back to values such as USD, M or 0
 * when data is missing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Asc.Api;
using Shipment = WeltaZo.Core.Shipment;
using PackageRequest = WeltaZo.Carriers.Asc.Api.PackageRequest;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace AscShipping
{
    /// <summary>
    /// Each instance serves one shipment and package; SiteCarrier and ShipmentReferences are fixed
    /// at construction and read by the helpers.
    /// </summary>
    internal class AscShipmentProcessor : WeltaZo.Core.Processing.PackageShipper
    {
        protected readonly at.ShippingService SiteCarrier;
        protected readonly App.Shipping.Support.ShipmentReferenceLookup ShipmentReferences;


        public AscShipmentProcessor(Shipment shipment, Package package)
            : base(shipment, package)
        {
            // RequestedService.Item must be a SiteService; for any other type ss is null and the
            // next line throws NullReferenceException.
            var ss = Shipment.ShipmentInfo.RequestedService.Item as SiteService;

            SiteCarrier = new at.ShippingService(Shipment.SiteName, ss.CarrierAbbreviation, ss.SiteServiceCode);

            // Looked up later by name for the Dispatch Number, IOSS/VAT Number, Recipient Info and
            // From Contact Info entries.
            ShipmentReferences = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo, Package);
        }

        /// <summary>
        /// Rates from the ship-to address, the actual weight, the dimensions and the date part of
        /// the ship time. The country argument is always CountryIsoType.US whatever the ship-to
        /// country name is, and the last three arguments are zero and two false flags.
        /// </summary>
        protected override PackageRate GetRate()
        {
            dug.duq rater = new dug.duq(Shipment.SiteName, SiteCarrier.ServiceProvider, SiteCarrier.SiteServiceCode,
                                            Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                                            Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                                            Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                                            Shipment.ShipmentInfo.ShipToAddress.City,
                                            Shipment.ShipmentInfo.ShipToAddress.State,
                                            Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                                            Shipment.ShipmentInfo.ShipToAddress.CountryName,
                                            CountryIsoType.US,
                                            Package.ActualWeight,
                                            Package.Length,
                                            Package.Width,
                                            Package.Height,
                                            Package.ShipDateTime.Date,
                                            decimal.Zero,
                                            false,
                                            false);

            return rater.GetRate();
        }

        /// <summary>
        /// The account is found by service provider plus site account name and number. props is
        /// used without a null check, so the account must carry AscAccountProperties or building
        /// the client throws NullReferenceException.
        /// </summary>
        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
            var account = at.dD.dK.eA(Shipment.SiteName).GetAccountByIdentifier(SiteCarrier.ServiceProvider, Shipment.ShipmentInfo.SiteAccount.SiteAccountName, Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            AscAccountProperties props = account.AccountProperties.Item as AscAccountProperties;

            // The same pro number is sent as PackageID and is written as the tracking number only
            // after every response check passes.
            string barcode = new ShippingIntegration.NextDailySequenceProvider(Shipment, Package).BuildProNumber();

            AscShipClient carrierTransaction = new AscShipClient(props.TransactionMode);
            PackageRequest request = BuildPackageRequest(props, barcode);
            PackageResponse response = carrierTransaction.GetPackage(request);

            // Three checks run in order: a missing response or status, a status code outside
            // 200–299 (201 passes; 404 or 500 throws), and no labels. Each throws
            // ShipperFaultException before anything is saved.
            if (response == null || response.ResponseStatus == null)
            {
                throw new ShippingIntegration.ShipperFaultException("Ship package failed. Response form ASC is not valid");
            }

            if (response.ResponseStatus.ResponseStatusCode < 200 || response.ResponseStatus.ResponseStatusCode > 299)
            {
                throw new ShippingIntegration.ShipperFaultException("Ship package failed  " + response.ResponseStatus.ResponseStatusMessage);
            }

            if (response.PackageLabel == null || response.PackageLabel.Labels == null || response.PackageLabel.Labels.Count == 0)
            {
                throw new ShippingIntegration.ShipperFaultException("No label returned from ASC");
            }

            // Only the first label is kept. Its Content must be Base64 text, otherwise
            // Convert.FromBase64String throws FormatException and no tracking number is set.
            byte[] imageBytes = Convert.FromBase64String(response.PackageLabel.Labels.ElementAt(0).Content);

            SaveImage(Package, imageBytes);

            packageResults.ShipResult.TrackingNumber = barcode;

        }
        

        /// <summary>
        /// Stores the label bytes under the package's site, order, shipment and package numbers;
        /// null or empty bytes are skipped without storing anything.
        /// </summary>
        static void SaveImage(Package p, byte[] label)
        {
            if (label == null || label.Length == 0) return;

            using (zq.ShippingDocumentTBL images = new zq.ShippingDocumentTBL())
            {
                // Expiry counts from midnight of the ship date, so any ship time on a given day
                // gives an expiry at the start of the fourteenth day after it.
                var expirationDate = p.ShipDateTime.Date.AddDays(14);
                images.StoreDocument(p.PackageIdentifier.SiteName,
                              p.PackageIdentifier.OrderNumber,
                              p.PackageIdentifier.ShipmentNumber,
                              p.PackageIdentifier.PackageNumber,
                              label,
                              LabelType.Default,
                              expirationDate
                              );
            }
        }

        /// <summary>
        /// Maps shipment, package and account settings onto one PackageRequest, with fixed units
        /// and formats: inches, pounds, ZPL labels, return country US and IncludeRate set. Both
        /// contact helpers run first because they supply the names, the recipient tax id and the
        /// return phone.
        /// </summary>
        protected PackageRequest BuildPackageRequest(AscAccountProperties props, string pkgId)
        {
            ContactInfo recipientCi = GetRecipientContact();
            ContactInfo shipperCi = GetReturnContact();
            // CustomerReferenceNumber1–3 hold the shipment or package values named by the
            // account's CustomerRef fields. RecipientTaxID reads the recipient contact's Number,
            // which is the Recipient Info reference's third value, not a phone number.
            PackageRequest request = new PackageRequest
            {
                AccountNumber = props.ShipperNumber,
                ContentType = GetContentType(),
                CurrencyType = GetCurrencyType(),
                CustomerReferenceNumber1 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(Shipment.ShipmentInfo, Package, props.CustomerRef1Field),
                CustomerReferenceNumber2 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(Shipment.ShipmentInfo, Package, props.CustomerRef2Field),
                CustomerReferenceNumber3 = App.Shipping.Support.ShipmentHelpers.GetFieldValue(Shipment.ShipmentInfo, Package, props.CustomerRef3Field),
                DimHeight = Package.Height,
                DimLength = Package.Length,
                DimUnit = "IN",
                DimWidth = Package.Width,
                DispatchNumber = GetDispatchNumber(props.DispatchNumRef),
                IncludeRate = true,
                Items = BuildItems().ToList(),
                LabelType = "ZPL",
                OrderNumber = Shipment.OrderNumber,
                PackageContentDescription = GetPackageDescription(),
                PackageID = pkgId,
                ProcessingLocation = props.ProcessingLocation,
                ProductCode = GetProductCode(), //Different per service
                RecipientAddressLine1 = Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                RecipientAddressLine2 = Shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                RecipientAddressLine3 = Shipment.ShipmentInfo.ShipToAddress.AddressLine3,
                RecipientBusinessName = Shipment.ShipmentInfo.ShipToAddress.CompanyName,
                RecipientCity = Shipment.ShipmentInfo.ShipToAddress.City,
                RecipientCountryCode = RatingLookups.CountryLookup.ResolveCountry(Shipment.ShipmentInfo.ShipToAddress.CountryName).IsoAlpha2,
                RecipientEmail = GetRecipientEmail(),
                RecipientFirstName = recipientCi.FirstName,
                RecipientLastName = recipientCi.LastName,
                RecipientPhone = Shipment.ShipmentInfo.ShipToAddress.PhoneNumber,
                RecipientPostalCode = Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                RecipientProvince = Shipment.ShipmentInfo.ShipToAddress.State,
                RecipientTaxID = recipientCi.Number,
                ReturnAddressLine1 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
                ReturnAddressLine2 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                ReturnAddressLine3 = Shipment.ShipmentInfo.ShipFromAddress.AddressLine3,
                ReturnCity = Shipment.ShipmentInfo.ShipFromAddress.City,
                ReturnCompanyName = Shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                ReturnCountryCode = "US",
                ReturnEmail = GetReturnEmail(),
                ReturnFirstName = shipperCi.FirstName,
                ReturnLastName = shipperCi.LastName,
                ReturnPhone = shipperCi.Number,
                ReturnPostalCode = Shipment.ShipmentInfo.ShipFromAddress.PostalCode,
                ReturnProvince = Shipment.ShipmentInfo.ShipFromAddress.State,
                SubAccountNumber = props.SubaccountNumber,
                TotalPackageValue = GetTotalPackageValue(),
                TotalPackageWeight = Package.ActualWeight,
                VatNumber = GetVatNumber(),
                WeightUnit = "Lb"
            };
            return request;
        }

        /// <summary>
        /// An empty ship-to email and a null one both come back as null.
        /// </summary>
        protected string GetRecipientEmail()
        {
            if (!string.IsNullOrEmpty(Shipment.ShipmentInfo.ShipToAddress.EmailAddress))
            {
                return Shipment.ShipmentInfo.ShipToAddress.EmailAddress;
            }
            return null;
        }

        /// <summary>
        /// Same rule for the ship-from email.
        /// </summary>
        protected string GetReturnEmail()
        {
            if (!string.IsNullOrEmpty(Shipment.ShipmentInfo.ShipFromAddress.EmailAddress))
            {
                return Shipment.ShipmentInfo.ShipFromAddress.EmailAddress;
            }
            return null;
        }

        /// <summary>
        /// Uses the export currency when export data exists and names one; otherwise USD.
        /// </summary>
        protected string GetCurrencyType()
        {
            if (Shipment.ShipmentInfo.ShipmentExport != null && !string.IsNullOrEmpty(Shipment.ShipmentInfo.ShipmentExport.CurrencyType)) 
            {
                return Shipment.ShipmentInfo.ShipmentExport.CurrencyType;
            }
            return "USD";
        }

        /// <summary>
        /// Returns M with no export data and D for documents-only exports. A ReasonForExport of
        /// Gift or G, in any letter case, gives G; anything else gives M. Past the documents-only
        /// test ReasonForExport is dereferenced, so a null reason throws NullReferenceException.
        /// </summary>
        protected string GetContentType()
        {
            if (Shipment.ShipmentInfo.ShipmentExport == null) return "M";
            if (Shipment.ShipmentInfo.ShipmentExport.IsDocumentsOnly) return "D";
            if (Shipment.ShipmentInfo.ShipmentExport.ReasonForExport.Equals("Gift", StringComparison.OrdinalIgnoreCase) ||
                Shipment.ShipmentInfo.ShipmentExport.ReasonForExport.Equals("G", StringComparison.OrdinalIgnoreCase))
            {
                return "G";
            }
            return "M";
        }

        /// <summary>
        /// Whenever export data exists, its description is used, even when null or empty. Without
        /// export data the first commodity's description is used, and First throws
        /// InvalidOperationException on an empty commodity list.
        /// </summary>
        protected string GetPackageDescription()
        {
            if (Shipment.ShipmentInfo.ShipmentExport != null)
            {
                return Shipment.ShipmentInfo.ShipmentExport.DescriptionOfGoods;
            }

            return Package.PackageCommodityList.First().CommodityDesc;
        }

        /// <summary>
        /// Sums value times quantity without rounding, for example 10.00×2 plus 5.50×1 gives 25.50;
        /// an empty list gives 0.
        /// </summary>
        protected decimal GetTotalPackageValue()
        {
            return Package.PackageCommodityList.Sum(x => x.CommodityValue * x.CommodityQuantity);
        }

        /// <summary>
        /// Builds one Item per commodity, in list order.
        /// </summary>
        protected IEnumerable<Item> BuildItems()
        {
            List<Item> items = new List<Item>();

            foreach (PackageCommodity commodity in Package.PackageCommodityList)
            {
                // UnitPrice rounds to two places with midpoints away from zero, so 2.345 becomes
                // 2.35 and 2.344 becomes 2.34, while TotalPackageValue uses unrounded values. The
                // country of manufacture is resolved to an ISO alpha-2 code.
                Item item = new Item
                {
                    CountryOfOrigin = RatingLookups.CountryLookup.ResolveCountry(commodity.CountryOfManufacture).IsoAlpha2,
                    HtsNumber = App.Shipping.Support.ShipmentHelpers.HarmonizedCodewithDecimalPoints(commodity.HarmonizedCode),
                    ItemDescription = commodity.CommodityDesc,
                    Quantity = commodity.CommodityQuantity,
                    Sku = commodity.PartNumber,
                    UnitPrice = Math.Round(commodity.CommodityValue, 2, MidpointRounding.AwayFromZero),
                    UnitWeight = commodity.CommodityWeight
                };
                items.Add(item);
            }

            return items;
        }

        /// <summary>
        /// Prefixes the site service's ServiceCode with A, so a code of 12 gives A12.
        /// </summary>
        protected string GetProductCode()
        {
            return "A" + SiteCarrier.ServiceCode;
        }

        /// <summary>
        /// Takes the first non-empty value of three: the Dispatch Number reference's third value,
        /// then the field named by the account's DispatchNumRef, then the literal 0.
        /// </summary>
        protected string GetDispatchNumber(string referenceField)
        {
            App.Shipping.Support.ReferenceValue altfield = ShipmentReferences.FindByName("Dispatch Number");
            if (altfield != null && !string.IsNullOrEmpty(altfield.ThirdValue))
            {
                return altfield.ThirdValue;
            }

            string referenceValue = App.Shipping.Support.ShipmentHelpers.GetFieldValue(Shipment.ShipmentInfo, Package, referenceField);

            if (!string.IsNullOrEmpty(referenceValue))
            {
                return referenceValue;
            }

            return "0";
        }

        /// <summary>
        /// A present IOSS/VAT Number reference returns its third value as is, even when null or
        /// empty; only a missing reference gives string.Empty.
        /// </summary>
        protected string GetVatNumber()
        {
            App.Shipping.Support.ReferenceValue altfield = ShipmentReferences.FindByName("IOSS/VAT Number");
            if (altfield != null)
            {
                return altfield.ThirdValue;
            }

            return string.Empty;
        }

        /// <summary>
        /// With a Recipient Info reference, its first and second values supply the names and its
        /// third value the Number. Without the reference, the ship-to contact name is split and
        /// Number is empty.
        /// </summary>
        protected ContactInfo GetRecipientContact()
        {
            App.Shipping.Support.ReferenceValue field = ShipmentReferences.FindByName("Recipient Info");

            if (field != null)
            {
                string fn, ln;
                SplitContactName(Shipment.ShipmentInfo.ShipToAddress.ContactName, field.FirstValue, field.SecondValue, out fn, out ln);
                return new ContactInfo {Number = field.ThirdValue, FirstName = fn, LastName = ln};
            }
            else
            {
                string fn, ln;
                SplitContactName(Shipment.ShipmentInfo.ShipToAddress.ContactName, null, null, out fn, out ln);
                return new ContactInfo {Number = string.Empty, FirstName = fn, LastName = ln};
            }
        }

        /// <summary>
        /// Mirrors GetRecipientContact with From Contact Info and the ship-from address. Number
        /// falls back to the ship-from phone when the reference is missing or its third value is
        /// empty.
        /// </summary>
        protected ContactInfo GetReturnContact()
        {
            App.Shipping.Support.ReferenceValue field = ShipmentReferences.FindByName("From Contact Info");

            if (field != null)
            {
                string fn, ln;
                SplitContactName(Shipment.ShipmentInfo.ShipFromAddress.ContactName, field.FirstValue, field.SecondValue, out fn, out ln);
                var number = !string.IsNullOrEmpty(field.ThirdValue) ? field.ThirdValue : Shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;
                return new ContactInfo {Number = number, FirstName = fn, LastName = ln};
            }
            else
            {
                string fn, ln;
                SplitContactName(Shipment.ShipmentInfo.ShipFromAddress.ContactName, null, null, out fn, out ln);
                return new ContactInfo {Number = Shipment.ShipmentInfo.ShipFromAddress.PhoneNumber, FirstName = fn, LastName = ln};
            }
        }

        /// <summary>
        /// Explicit names win when either one is non-empty; both are then copied as given, so one
        /// side may stay null or empty. Otherwise the contact name is split on single spaces: the
        /// last piece becomes the last name and the rest, rejoined with spaces, the first name. A
        /// null or empty name, or one with no space, returns false with both outputs empty.
        /// </summary>
        protected bool SplitContactName(string contactName, string firstName, string lastName, out string fn, out string ln)
        {
            fn = string.Empty;
            ln = string.Empty;

            if (string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(lastName))
            {
                if (string.IsNullOrEmpty(contactName) || contactName.IndexOf(' ') <= -1) return false;

                // Split keeps empty pieces. "A B" gives A and B, and "A B C" gives "A B" and C. "A
                // B" with two spaces gives "A " and B, and "A " with a trailing space gives A and
                // an empty last name.
                var names = contactName.Split(' ');
                if (names.Length == 2)
                {
                    fn = names[0];
                    ln = names[1];
                }
                else
                {
                    fn = String.Join(" ", names.Take(names.Length - 1));
                    ln = names.Last();
                }
            }
            else
            {
                fn = firstName;
                ln = lastName;
            }

            return true;
        }

        /// <summary>
        /// Number holds a tax id for the recipient but a phone number for the return contact.
        /// </summary>
        protected class ContactInfo
        {
            public string Number { get; set; }

            public string FirstName { get; set; }

            public string LastName { get; set; }
        }
    }
}
