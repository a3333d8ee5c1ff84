using System;
using System.Linq;
using System.Collections.Generic;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Carriers.Asc.Api;

namespace AscShipping
{
    /// <summary>
    /// Builds and ships one package for the ASC carrier: assembles a PackageRequest from the
    /// shipment, its commodities and reference fields, sends it, stores the first returned label
    /// and records the barcode as the tracking number.
    /// </summary>
    internal class AscShipmentProcessor : CarrierShipperBase
    {
        protected readonly SiteCarrierInfo SiteCarrier;
        protected readonly ShipmentReferenceLookup ShipmentReferences;


        public AscShipmentProcessor(Shipment shipment, Package package)
            : base(shipment, package)
        {
            // The requested service is expected to be a SiteService; any other item type leaves ss
            // null and the next line throws a NullReferenceException.
            var ss = _shipment.ShipmentInfo.RequestedService.Item as SiteService;

            SiteCarrier = new SiteCarrierInfo(_shipment.SiteName, ss.CarrierAbbreviation, ss.SiteServiceCode);

            ShipmentReferences = new ShipmentReferenceLookup(_shipment.ShipmentInfo, _package);
        }

        /// <summary>
        /// Quotes through RateRequest with the origin country fixed to US, zero declared value and
        /// both trailing flags false, so only the ship-to address, account, weight, dimensions and
        /// ship date vary the quote.
        /// </summary>
        protected override PackageRate CalculateRate()
        {
            RateRequest rater = new RateRequest(_shipment.SiteName, SiteCarrier.Cra, SiteCarrier.Cs,
                                            _shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                                            _shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                                            _shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                                            _shipment.ShipmentInfo.ShipToAddress.City,
                                            _shipment.ShipmentInfo.ShipToAddress.State,
                                            _shipment.ShipmentInfo.ShipToAddress.PostalCode,
                                            _shipment.ShipmentInfo.ShipToAddress.CountryName,
                                            CountryIsoType.US,
                                            _package.ActualWeight,
                                            _package.Length,
                                            _package.Width,
                                            _package.Height,
                                            _package.ShipDateTime.Date,
                                            decimal.Zero,
                                            false,
                                            false);

            return rater.Rate();
        }

        /// <summary>
        /// Order matters: the barcode is built before the request because it is sent as PackageID
        /// and later becomes the tracking number. The tracking number is set only after the label
        /// is saved, so any failure leaves it unset.
        /// </summary>
        protected override void ProcessShipment(ShipmentResults shipmentResults, PackageResults packageResults)
        {
            var account = AccountManager.Instance.ForSite(_shipment.SiteName).Get(SiteCarrier.Cra, _shipment.ShipmentInfo.SiteAccount.SiteAccountName, _shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            // A null cast result means the account holds no ASC properties, and the reads of props
            // below then throw.
            AscAccountProperties props = account.AccountProperties.Item as AscAccountProperties;

            string barcode = new TrackingNumberBuilder(_shipment, _package).PackageBarcode();

            AscShipClient carrierTransaction = new AscShipClient(props.TransactionMode);
            PackageRequest request = BuildPackageRequest(props, barcode);
            PackageResponse response = carrierTransaction.GetPackage(request);

            if (response == null || response.ResponseStatus == null)
            {
                throw new AscShipException("Ship package failed. Response form ASC is not valid");
            }

            // Any status outside 200 to 299 is treated as a failure, and the carrier's message is
            // carried into the exception.
            if (response.ResponseStatus.ResponseStatusCode < 200 || response.ResponseStatus.ResponseStatusCode > 299)
            {
                throw new AscShipException("Ship package failed  " + response.ResponseStatus.ResponseStatusMessage);
            }

            if (response.PackageLabel == null || response.PackageLabel.Labels == null || response.PackageLabel.Labels.Count == 0)
            {
                throw new AscShipException("No label returned from ASC");
            }

            // Only the first label is kept even when several are returned. Content must be valid
            // Base64, otherwise FromBase64String throws a FormatException.
            byte[] imageBytes = Convert.FromBase64String(response.PackageLabel.Labels.ElementAt(0).Content);

            SaveImage(_package, imageBytes);

            packageResults.PackageIdentifier.TrackingNumber = barcode;

        }
        

        /// <summary>
        /// Stores the label bytes keyed by site, order, shipment and package number, expiring 14
        /// days after the ship date, for example shipped on the 1st, expiring on the 15th. Null or
        /// empty bytes are skipped silently.
        /// </summary>
        static void SaveImage(Package p, byte[] label)
        {
            if (label == null || label.Length == 0) return;

            using (LabelStore images = new LabelStore())
            {
                var expirationDate = p.ShipDateTime.Date.AddDays(14);
                images.Commit(p.PackageIdentifier.SiteName,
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
        /// Dimensions are always sent in inches and weight in pounds, and the return country is
        /// always US. The recipient country code comes from a lookup by country name, so an unknown
        /// name fails here before anything is sent.
        /// </summary>
        protected PackageRequest BuildPackageRequest(AscAccountProperties props, string pkgId)
        {
            ContactInfo recipientCi = GetRecipientContact();
            ContactInfo shipperCi = GetReturnContact();
            PackageRequest request = new PackageRequest
            {
                AccountNumber = props.ShipperNumber,
                ContentType = GetContentType(),
                CurrencyType = GetCurrencyType(),
                CustomerReferenceNumber1 = ShipmentHelpers.ReferenceFieldsValue(_shipment.ShipmentInfo, _package, props.CustomerRef1Field),
                CustomerReferenceNumber2 = ShipmentHelpers.ReferenceFieldsValue(_shipment.ShipmentInfo, _package, props.CustomerRef2Field),
                CustomerReferenceNumber3 = ShipmentHelpers.ReferenceFieldsValue(_shipment.ShipmentInfo, _package, props.CustomerRef3Field),
                DimHeight = _package.Height,
                DimLength = _package.Length,
                DimUnit = "IN",
                DimWidth = _package.Width,
                DispatchNumber = GetDispatchNumber(props.DispatchNumRef),
                IncludeRate = true,
                Items = BuildItems().ToList(),
                LabelType = "ZPL",
                OrderNumber = _shipment.OrderNumber,
                PackageContentDescription = GetPackageDescription(),
                PackageID = pkgId,
                ProcessingLocation = props.ProcessingLocation,
                ProductCode = GetProductCode(), //Different per service
                RecipientAddressLine1 = _shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                RecipientAddressLine2 = _shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                RecipientAddressLine3 = _shipment.ShipmentInfo.ShipToAddress.AddressLine3,
                RecipientBusinessName = _shipment.ShipmentInfo.ShipToAddress.CompanyName,
                RecipientCity = _shipment.ShipmentInfo.ShipToAddress.City,
                RecipientCountryCode = CountryLookup.ByCountryName(_shipment.ShipmentInfo.ShipToAddress.CountryName).IsoAlpha2,
                RecipientEmail = GetRecipientEmail(),
                RecipientFirstName = recipientCi.FirstName,
                RecipientLastName = recipientCi.LastName,
                RecipientPhone = _shipment.ShipmentInfo.ShipToAddress.PhoneNumber,
                RecipientPostalCode = _shipment.ShipmentInfo.ShipToAddress.PostalCode,
                RecipientProvince = _shipment.ShipmentInfo.ShipToAddress.State,
                RecipientTaxID = recipientCi.Number,
                ReturnAddressLine1 = _shipment.ShipmentInfo.ShipFromAddress.AddressLine1,
                ReturnAddressLine2 = _shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                ReturnAddressLine3 = _shipment.ShipmentInfo.ShipFromAddress.AddressLine3,
                ReturnCity = _shipment.ShipmentInfo.ShipFromAddress.City,
                ReturnCompanyName = _shipment.ShipmentInfo.ShipFromAddress.CompanyName,
                ReturnCountryCode = "US",
                ReturnEmail = GetReturnEmail(),
                ReturnFirstName = shipperCi.FirstName,
                ReturnLastName = shipperCi.LastName,
                ReturnPhone = shipperCi.Number,
                ReturnPostalCode = _shipment.ShipmentInfo.ShipFromAddress.PostalCode,
                ReturnProvince = _shipment.ShipmentInfo.ShipFromAddress.State,
                SubAccountNumber = props.SubaccountNumber,
                TotalPackageValue = GetTotalPackageValue(),
                TotalPackageWeight = _package.ActualWeight,
                VatNumber = GetVatNumber(),
                WeightUnit = "Lb"
            };
            return request;
        }

        /// <summary>
        /// Both email getters turn an empty string into null, so a blank address goes out as absent
        /// rather than as an empty value.
        /// </summary>
        protected string GetRecipientEmail()
        {
            if (!string.IsNullOrEmpty(_shipment.ShipmentInfo.ShipToAddress.EmailAddress))
            {
                return _shipment.ShipmentInfo.ShipToAddress.EmailAddress;
            }
            return null;
        }

        protected string GetReturnEmail()
        {
            if (!string.IsNullOrEmpty(_shipment.ShipmentInfo.ShipFromAddress.EmailAddress))
            {
                return _shipment.ShipmentInfo.ShipFromAddress.EmailAddress;
            }
            return null;
        }

        /// <summary>
        /// Falls back to USD whenever there is no export data or its currency is blank.
        /// </summary>
        protected string GetCurrencyType()
        {
            if (_shipment.ShipmentInfo.ShipmentExport != null && !string.IsNullOrEmpty(_shipment.ShipmentInfo.ShipmentExport.CurrencyType)) 
            {
                return _shipment.ShipmentInfo.ShipmentExport.CurrencyType;
            }
            return "USD";
        }

        /// <summary>
        /// Content type is D for documents-only, G when the export reason is Gift or G
        /// (case-insensitive), and M otherwise, including when no export data exists. A null
        /// ReasonForExport on non-document exports throws here.
        /// </summary>
        protected string GetContentType()
        {
            if (_shipment.ShipmentInfo.ShipmentExport == null) return "M";
            if (_shipment.ShipmentInfo.ShipmentExport.IsDocumentsOnly) return "D";
            if (_shipment.ShipmentInfo.ShipmentExport.ReasonForExport.Equals("Gift", StringComparison.OrdinalIgnoreCase) ||
                _shipment.ShipmentInfo.ShipmentExport.ReasonForExport.Equals("G", StringComparison.OrdinalIgnoreCase))
            {
                return "G";
            }
            return "M";
        }

        /// <summary>
        /// With export data its DescriptionOfGoods is used even if empty. Without it the first
        /// commodity's description is used, and First throws when the package has no commodities.
        /// </summary>
        protected string GetPackageDescription()
        {
            if (_shipment.ShipmentInfo.ShipmentExport != null)
            {
                return _shipment.ShipmentInfo.ShipmentExport.DescriptionOfGoods;
            }

            return _package.PackageCommodityList.First().CommodityDesc;
        }

        /// <summary>
        /// Value is the sum of unit value times quantity, unrounded, for example 2 × 10.00 + 1 ×
        /// 5.50 = 25.50. This can differ slightly from a total built from the rounded UnitPrice
        /// sent per item.
        /// </summary>
        protected decimal GetTotalPackageValue()
        {
            return _package.PackageCommodityList.Sum(x => x.CommodityValue * x.CommodityQuantity);
        }

        protected IEnumerable<Item> BuildItems()
        {
            List<Item> items = new List<Item>();

            foreach (PackageCommodity commodity in _package.PackageCommodityList)
            {
                Item item = new Item
                {
                    CountryOfOrigin = CountryLookup.ByCountryName(commodity.CountryOfManufacture).IsoAlpha2,
                    HtsNumber = ShipmentHelpers.HarmonizedCodewithDecimalPoints(commodity.HarmonizedCode),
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

        protected string GetProductCode()
        {
            // Product code is the site service code prefixed with A, for example service code 12
            // gives A12.
            return "A" + SiteCarrier.ServiceCode;
        }

        /// <summary>
        /// Lookup order: a non-empty "Dispatch Number" reference comes first, then the configured
        /// account reference field, then the literal "0", so the value is never null or empty.
        /// </summary>
        protected string GetDispatchNumber(string referenceField)
        {
            ReferenceValue altfield = ShipmentReferences.Fetch("Dispatch Number");
            if (altfield != null && !string.IsNullOrEmpty(altfield.Value))
            {
                return altfield.Value;
            }

            string referenceValue = ShipmentHelpers.ReferenceFieldsValue(_shipment.ShipmentInfo, _package, referenceField);

            if (!string.IsNullOrEmpty(referenceValue))
            {
                return referenceValue;
            }

            return "0";
        }

        /// <summary>
        /// Unlike the dispatch lookup, an existing "IOSS/VAT Number" reference is returned even
        /// when its value is null or empty. Only a missing reference yields an empty string.
        /// </summary>
        protected string GetVatNumber()
        {
            ReferenceValue altfield = ShipmentReferences.Fetch("IOSS/VAT Number");
            if (altfield != null)
            {
                return altfield.Value;
            }

            return string.Empty;
        }

        /// <summary>
        /// Names given on the "Recipient Info" reference take precedence over splitting the ship-to
        /// contact name. The reference value becomes the recipient tax ID, otherwise an empty
        /// string.
        /// </summary>
        protected ContactInfo GetRecipientContact()
        {
            ReferenceValue field = ShipmentReferences.Fetch("Recipient Info");

            if (field != null)
            {
                string fn, ln;
                SplitContactName(_shipment.ShipmentInfo.ShipToAddress.ContactName, field.FirstName, field.LastName, out fn, out ln);
                return new ContactInfo {Number = field.Value, FirstName = fn, LastName = ln};
            }
            else
            {
                string fn, ln;
                SplitContactName(_shipment.ShipmentInfo.ShipToAddress.ContactName, null, null, out fn, out ln);
                return new ContactInfo {Number = string.Empty, FirstName = fn, LastName = ln};
            }
        }

        /// <summary>
        /// The phone comes from the "From Contact Info" reference value when it is non-empty,
        /// otherwise from the ship-from address.
        /// </summary>
        protected ContactInfo GetReturnContact()
        {
            ReferenceValue field = ShipmentReferences.Fetch("From Contact Info");

            if (field != null)
            {
                string fn, ln;
                SplitContactName(_shipment.ShipmentInfo.ShipFromAddress.ContactName, field.FirstName, field.LastName, out fn, out ln);
                var number = !string.IsNullOrEmpty(field.Value) ? field.Value : _shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;
                return new ContactInfo {Number = number, FirstName = fn, LastName = ln};
            }
            else
            {
                string fn, ln;
                SplitContactName(_shipment.ShipmentInfo.ShipFromAddress.ContactName, null, null, out fn, out ln);
                return new ContactInfo {Number = _shipment.ShipmentInfo.ShipFromAddress.PhoneNumber, FirstName = fn, LastName = ln};
            }
        }

        /// <summary>
        /// Explicit first or last names win, even if only one is set, in which case the other comes
        /// back as it was passed. Otherwise the contact name is split at the last space, for
        /// example "Mary Ann Lee" gives "Mary Ann" and "Lee". A name with no space returns false
        /// with both outputs empty, and callers ignore that result. Consecutive spaces yield empty
        /// parts.
        /// </summary>
        protected bool SplitContactName(string contactName, string firstName, string lastName, out string fn, out string ln)
        {
            fn = string.Empty;
            ln = string.Empty;

            if (string.IsNullOrEmpty(firstName) && string.IsNullOrEmpty(lastName))
            {
                if (string.IsNullOrEmpty(contactName) || contactName.IndexOf(' ') <= -1) return false;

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

        protected class ContactInfo
        {
            public string Number { get; set; }

            public string FirstName { get; set; }

            public string LastName { get; set; }
        }
    }
}
