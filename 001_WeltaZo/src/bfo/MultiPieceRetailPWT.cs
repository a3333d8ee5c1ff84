/*
 * Handles a package's trip through the PWT carrier: rating it, shipping it, storing its label,
 * voiding it and serving the label back for printing. PwtPackageShipper builds request objects
 * from the shipment, the site, the account properties and the package's accessorials, then calls
 * PwtClient.CallTransactionApi. It copies postage, tracking, zone and route onto the audit results
 * and saves any returned label bytes in ShippingDocumentTBL with an expiry date. PwtCancelHandler
 * calls PwtClient.CallCancelApi and deletes that stored label. PwtCarrierModule hands out these
 * classes and reads the stored label back, so all three rely on the same site, order, shipment and
 * package-number key.
 */
using at;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using NE;
using qg;
using System;
using System.Configuration;
using System.Linq;
using System.Text;
using EllaVel.Shipping.USPS.Pwt;

namespace bfo
{
    /// <summary>
    /// Derives its service and its accessorial lookup once, in the constructor. ContentType,
    /// MonetaryValue and SignatureOption read that lookup every time they are accessed.
    /// </summary>
    internal class PwtPackageShipper : WeltaZo.Core.Processing.PackageShipper
    {
        #region ■Field
        /// <summary>
        /// Set only in the constructor; GetRate and the transaction request read its service codes
        /// from it.
        /// </summary>
        protected readonly PwtServiceInfo PwtService;
        /// <summary>
        /// Built from the shipment's data and this package. Every accessorial-driven property below
        /// queries it by display name, such as "Insurance" or "Content - Hazmat".
        /// </summary>
        protected App.Shipping.Support.ShipmentReferenceLookup Accessorials;
        #endregion

        #region ●Constructor
        public PwtPackageShipper(WeltaZo.Core.Shipment shipment, Package package)
            : base(shipment, package)
        {
            // The service must exist before GetRate or ApplyCarrierResults run, because both read
            // its codes.
            PwtService = new PwtServiceInfo(Shipment.SiteName, GetServiceCode(Shipment));
            Accessorials = new App.Shipping.Support.ShipmentReferenceLookup(Shipment.ShipmentInfo, Package);
        }

        #endregion
        #region ●Overrides
        protected override PackageRate GetRate()
        {
            // The ounce-based weight calculator goes to the rater, which works out the package's
            // ship weight.
            OunceRoundedRater calculateShipWeightResults = new OunceRoundedRater(Shipment.SiteName, PwtService.SiteServiceCode, Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber);
            // Rates the package as a domestic shipment, whatever the destination country, from the
            // ship-to address, the dimensions, the actual weight and the ship date. It returns
            // whatever So.GetRate produces.
            return new So(Shipment.SiteName, PwtService.SiteServiceCode, PwtService.ServiceProvider, Shipment.ShipmentInfo.SiteAccount.SiteAccountName, Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, Shipment.ShipmentInfo.ShipToAddress.AddressLine1, Shipment.ShipmentInfo.ShipToAddress.City, Shipment.ShipmentInfo.ShipToAddress.State, Shipment.ShipmentInfo.ShipToAddress.PostalCode, Shipment.ShipmentInfo.ShipToAddress.CountryName, Shipment.ShipmentInfo.ShipFromAddress.CountryName, CountryIsoType.Domestic, Package.ActualWeight, Package.Length, Package.Width, Package.Height, Package.ShipDateTime.Date, calculateShipWeightResults).GetRate();
        }

        /// <summary>
        /// Throws PwtApiException before any result field is written, so a failed call leaves the
        /// audit data untouched. On success it fills in package and shipment results, may write
        /// back the permit holder name, and stores the label.
        /// </summary>
        protected override void ApplyCarrierResults(WeltaZo.Integration.ShipmentAuditData shipmentResults, WeltaZo.Integration.PackageAuditData packageResults)
        {
            // The getter does a lookup on each access, so it is read once here. The same instance
            // feeds the customer reference, the API call and the permit-holder comparison.
            PwtAccountProperties accountProperties = this.PwtProperties;
            WeltaZo.Integration.Managers.Site siteInfo = at.dD.dK.eA(Shipment.SiteName);

            string customerReference = this.GetCustomerReference(Shipment.ShipmentInfo, accountProperties);

            // The origin postal code comes from the site record, not from the ship-from address.
            // The constructor pads the code to five characters and cuts off anything longer.
            PwtRateRequest rateRequest = new PwtRateRequest(PwtService.ServiceCode, siteInfo.SiteAddress.PostalCode, Shipment.ShipmentInfo.ShipToAddress.PostalCode, SignatureOption, customerReference, ContentType, Package.ShipDateTime.Date);
            // A package with no Insurance accessorial passes a monetary value of zero rather than
            // null.
            PwtPackageDetails details = new PwtPackageDetails(PwtService.ServiceCode, Package.Length, Package.Width, Package.Height, Package.ActualWeight, this.MonetaryValue);
            PwtTransactionContents exportInfo = this.GetExportInfo();

            // The sender is the site or the company address, depending on the
            // PwtUseSiteAddressForSender setting. The site address is always sent as a separate
            // site-type address.
            Address shipFromAddress = this.GetShipFromAddress(siteInfo);
            Address siteAddress = this.GetSiteAddress(Shipment.ShipmentInfo, siteInfo);

            PwtTransactionResult pwtResponse = PwtClient.CallTransactionApi(shipFromAddress, siteAddress, Shipment.ShipmentInfo.ShipToAddress, rateRequest, details, accountProperties, Accessorials, exportInfo);
            if (!pwtResponse.IsSuccess)
            {
                throw new PwtApiException(pwtResponse.ErrorDescription);
            }

            // Ship weight comes from the base class's Rate, not from the carrier response.
            packageResults.ShipResult.ShipWeight = Rate.PackageWeight.ShipWeight;
            // The published and negotiated rates both get the same TotalPostage, so no discount
            // appears between them.
            packageResults.ShipResult.ShipPubRate = Convert.ToDecimal(pwtResponse.TotalPostage);
            packageResults.ShipResult.ShipNegRate = Convert.ToDecimal(pwtResponse.TotalPostage);
            packageResults.ShipResult.TrackingNumber = pwtResponse.TrackingNumber;

            shipmentResults.ShipResult.Zone = App.Shipping.Support.ShipmentHelpers.fr(pwtResponse.Zone);
            // Packs two values into one field, separated by a comma. For example, route "R002" and
            // permit "55" become "R002,55".
            shipmentResults.ShipResult.RouteCode = pwtResponse.CarrierRoute + "," + pwtResponse.PermitNumber;

            //--check to see if we need to update the PermitHolderName mapping
            if (pwtResponse.PermitHolderName != accountProperties.PermitHolderName)
            {
                // The cached account properties are updated too, so later comparisons in this run
                // match what the carrier returned.
                accountProperties.PermitHolderName = pwtResponse.PermitHolderName;
                AccountUtil.PwtAccountData.UpdatePermitHolderName(Shipment.ShipmentInfo.SiteAccount.SiteName, Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, pwtResponse.PermitHolderName);
            }

            //--process any labels that were returned
            if (pwtResponse.LabelBytes != null)
                SaveLabel(Package, pwtResponse.LabelBytes, pwtResponse.LabelContinuationBytes);
        }

        #endregion
        #region ●Members

        /// <summary>
        /// Returns the customer reference for the PWT request. For a <see cref="PwtTransactionType.Commercial"/> agreement this is the ship-to
        /// <see cref="Address.ReferenceNumber"/>, or the "OrderNumber" when none is set; otherwise it is the "SiteName".
        /// </summary>
        protected string GetCustomerReference(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment, PwtAccountProperties properties)
        {
            // When the properties are null or are not Commercial, the reference falls through to
            // the site name. An empty ship-to reference number also falls back to the order
            // number.
            if (properties != null && properties.TransactionType == PwtTransactionType.Commercial)
            {
                //--PWC reference number
                if (!string.IsNullOrEmpty(shipment.ShipToAddress.ReferenceNumber))
                    return shipment.ShipToAddress.ReferenceNumber;

                return shipment.ShipmentIdentifier.OrderNumber;
            }

            return shipment.ShipmentIdentifier.SiteName;
        }

        /// <summary>
        /// Combines both sources. Street, city, state, postal code, country, email and phone come
        /// from the site. Company name comes from the shipment's ship-from address, and the contact
        /// name comes from the ship-from address when one is set.
        /// </summary>
        protected Address GetSiteAddress(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment, WeltaZo.Integration.Managers.Site siteInfo)
        {
            return new Address()
            {
                AddressLine1 = siteInfo.SiteAddress.AddressLine1,
                AddressLine2 = siteInfo.SiteAddress.AddressLine2,
                AddressLine3 = siteInfo.SiteAddress.AddressLine3,
                AddressType = AddressType.Site,
                City = siteInfo.SiteAddress.City,
                CompanyName = shipment.ShipFromAddress.CompanyName,
                ContactName = this.GetContactName(shipment.ShipFromAddress.ContactName, siteInfo.SiteAddress.ContactName),
                CountryName = siteInfo.SiteAddress.CountryName,
                EmailAddress = siteInfo.SiteAddress.EmailAddress,
                PhoneNumber = siteInfo.SiteAddress.PhoneNumber,
                PostalCode = siteInfo.SiteAddress.PostalCode,
                State = siteInfo.SiteAddress.State
            };
        }

        /// <summary>
        /// Never returns null. An empty fromContact defers to siteContact, and a null siteContact
        /// becomes an empty string.
        /// </summary>
        protected string GetContactName(string fromContact, string siteContact)
        {
            if (!string.IsNullOrEmpty(fromContact))
                return fromContact;

            return siteContact ?? string.Empty;
        }

        protected bool UseSiteAddressForSender
        {
            get
            {
                // Read from app settings on every access. A missing, empty or non-boolean value
                // gives false. bool.TryParse ignores case, so "TRUE" counts as true.
                string _configValue = ConfigurationManager.AppSettings["PwtUseSiteAddressForSender"];
                if (!string.IsNullOrEmpty(_configValue))
                {
                    if (bool.TryParse(_configValue, out bool _value))
                        return _value;
                }
                return false;
            }
        }

        /// <summary>
        /// Both branches mark the result as a Shipper address, unlike the Site-typed address from
        /// GetSiteAddress.
        /// </summary>
        protected Address GetShipFromAddress(WeltaZo.Integration.Managers.Site siteInfo)
        {
            if (this.UseSiteAddressForSender)
            {
                //--use site address
                return new Address()
                {
                    AddressLine1 = siteInfo.SiteAddress.AddressLine1,
                    AddressLine2 = siteInfo.SiteAddress.AddressLine2,
                    AddressLine3 = siteInfo.SiteAddress.AddressLine3,
                    AddressType = AddressType.Shipper,
                    City = siteInfo.SiteAddress.City,
                    CompanyName = siteInfo.SiteAddress.CompanyName,
                    ContactName = siteInfo.SiteAddress.ContactName,
                    CountryName = siteInfo.SiteAddress.CountryName,
                    EmailAddress = siteInfo.SiteAddress.EmailAddress,
                    PhoneNumber = siteInfo.SiteAddress.PhoneNumber,
                    PostalCode = siteInfo.SiteAddress.PostalCode,
                    State = siteInfo.SiteAddress.State
                };
            }
            else
            {
                //--use company address
                Company company = WeltaZo.Management.ManagementApi.GetCompanyFromDatabase();

                var value = new Address()
                {
                    AddressLine1 = company.AddressLine1,
                    AddressLine2 = company.AddressLine2,
                    AddressLine3 = company.AddressLine3,
                    AddressType = AddressType.Shipper,
                    City = company.City,
                    CompanyName = company.Name,
                    ContactName = company.ContactName,
                    CountryName = company.CountryName,
                    EmailAddress = company.EmailAddress,
                    PhoneNumber = company.PhoneNumber,
                    PostalCode = company.PostalCode,
                    State = company.State
                };

                // A non-empty email or contact on the site replaces the company's value. All other
                // fields stay as the company's.
                if (!string.IsNullOrEmpty(siteInfo.SiteAddress.EmailAddress))
                    value.EmailAddress = siteInfo.SiteAddress.EmailAddress;

                if (!string.IsNullOrEmpty(siteInfo.SiteAddress.ContactName))
                    value.ContactName = siteInfo.SiteAddress.ContactName;

                return value;
            }
        }

        /// <summary>
        /// Export contents are sent only when the shipment has export data and the package has at
        /// least one commodity. Otherwise null is passed to the transaction call.
        /// </summary>
        protected PwtTransactionContents GetExportInfo()
        {
            if (Shipment.ShipmentInfo.ShipmentExport != null && Package.PackageCommodityList != null && Package.PackageCommodityList.Length != 0)
                return new PwtTransactionContents(Shipment.ShipmentInfo.ShipmentExport, Package.PackageCommodityList);

            return null;
        }

        protected string ContentType
        {
            get
            {
                // The checks run in priority order, so a package tagged both Hazmat and
                // Pharmaceuticals reports "HAZMAT". No matching accessorial gives an empty string.
                if (Accessorials.ContainsName("Content - Hazmat"))
                    return "HAZMAT";

                if (Accessorials.ContainsName("Content - Pharmaceuticals"))
                    return "Pharmaceuticals";

                if (Accessorials.ContainsName("Content - Medical Supplies"))
                    return "MedicalSupplies";

                return string.Empty;
            }
        }

        protected decimal MonetaryValue
        {
            get
            {
                App.Shipping.Support.ReferenceValue acc = Accessorials.FindByName("Insurance");
                // Returns zero when there is no Insurance accessorial. Otherwise it returns what
                // ShipmentHelpers.ft yields for the accessorial's amount.
                if (acc == null)
                    return decimal.Zero;
                return App.Shipping.Support.ShipmentHelpers.ft(acc.Amount);
            }
        }

        protected PwtSignatureOption SignatureOption
        {
            get
            {
                // If both signature accessorials are present, plain Signature Confirmation wins
                // because it is checked first.
                if (Accessorials.ContainsName("Signature Confirmation"))
                    return PwtSignatureOption.Signature;

                if (Accessorials.ContainsName("Adult Signature Required"))
                    return PwtSignatureOption.AdultSignature;

                return PwtSignatureOption.None;
            }
        }

        protected virtual PwtAccountProperties PwtProperties
        {
            get
            {
                // Fetches the account on every access. When no properties are attached, they are
                // loaded through AccountUtil. The "as" cast yields null if the attached item is
                // some other type.
                Account value = at.dD.dK.eA(Shipment.SiteName).GetAccount(Shipment.ShipmentInfo.SiteAccount);
                if (value.AccountProperties == null || value.AccountProperties.Item == null)
                    return AccountUtil.PwtAccountData.LoadAccountProperties(value);
                return value.AccountProperties.Item as PwtAccountProperties;
            }
        }
        #endregion
        #region ●Helper Members

        private static void SaveLabel(Package p, byte[] label, byte[] continuationPage)
        {
            // Nothing is stored for a null or zero-length label.
            if (label == null || label.Length == 0)
                return;

            byte[] bytes = CombineLabels(label, continuationPage);
            using (zq.ShippingDocumentTBL dal = new zq.ShippingDocumentTBL())
            {
                // The expiry is the ship date at midnight plus the configured days. With the
                // default of 7, a package shipped on the 10th expires at 00:00 on the 17th. The
                // value is built from a non-null date, so .Value below always succeeds.
                DateTime? expiresOn = p.ShipDateTime.Date.AddDays(ExpireAfterDays);
                // The combined bytes are stored as an EPL label under the package identifier's
                // four-part key. GetPackageLabel reads it back and PwtCancelHandler removes it
                // using the same key.
                dal.SaveDocument(p.PackageIdentifier.SiteName, p.PackageIdentifier.OrderNumber, p.PackageIdentifier.ShipmentNumber, p.PackageIdentifier.PackageNumber, bytes, WeltaZo.Integration.DataObjects.Shipping.LabelType.EPL, expiresOn.Value);
            }
        }

        private static int ExpireAfterDays
        {
            get
            {
                // Any integer the setting holds, including zero or a negative number, is used as
                // given. A missing, empty or non-numeric value falls back to 7 days.
                string _configValue = ConfigurationManager.AppSettings["PwtExpireAfterDays"];
                if (!string.IsNullOrEmpty(_configValue))
                {
                    if (int.TryParse(_configValue, out int _value))
                        return _value;
                }
                return 7;
            }
        }

        private static byte[] CombineLabels(byte[] x, byte[] y)
        {
            // With no continuation page, the original label array itself is returned, not a copy.
            if (y == null || y.Length == 0)
                return x;

            // The continuation page is appended directly after the label. For example, a 100-byte
            // label and a 40-byte page give 140 bytes, with the page starting at index 100.
            var data = new byte[x.Length + y.Length];
            Buffer.BlockCopy(x, 0, data, 0, x.Length);
            Buffer.BlockCopy(y, 0, data, x.Length, y.Length);
            return data;
        }
        #endregion
    }

    internal class PwtCancelHandler : WeltaZo.Core.Processing.PackageVoider
    {

        public PwtCancelHandler()
        { }

        /// <summary>
        /// The base Process call sits in finally, so it runs whether the cancel succeeds, fails or
        /// throws. Any exception still propagates after it.
        /// </summary>
        public override void Process(WeltaZo.Core.Shipment shipment, int packageNumber)
        {
            try
            {
                var package = shipment.GetPackage(packageNumber);
                // The carrier is not contacted when the package is missing, has no ship result or
                // has no tracking number.
                if (package != null && package.ShipResult != null && !string.IsNullOrEmpty(package.ShipResult.TrackingNumber))
                {
                    var cancelResponse = PwtClient.CallCancelApi(package.ShipResult.TrackingNumber, GetPwtProperties(shipment));
                    // A failed cancel throws code 900 with the carrier's error wrapped inside. The
                    // stored label is then kept, because removal happens only after success.
                    if (!cancelResponse.IsSuccess)
                        throw new WeltaZoInstructionException("Cancel request was not completed.", 900, new PwtApiException(cancelResponse.ErrorDescription));

                    // --if PWT; release the package label
                    if (PwtServiceInfo.IsPwtShipment(shipment.ShipmentInfo))
                    {
                        // Removal uses the same four-part package key that SaveLabel wrote under.
                        using (zq.ShippingDocumentTBL dal = new zq.ShippingDocumentTBL())
                        {
                            dal.RemoveDocument(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                        }
                    }
                }
            }
            finally
            {
                base.Process(shipment, packageNumber);
            }
        }

        /// <summary>
        /// Does the same account lookup as the shipper's PwtProperties. It is virtual so subclasses
        /// can supply properties another way.
        /// </summary>
        protected virtual PwtAccountProperties GetPwtProperties(WeltaZo.Core.Shipment shipment)
        {
            Account account = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount);
            if (account.AccountProperties == null || account.AccountProperties.Item == null)
                return AccountUtil.PwtAccountData.LoadAccountProperties(account);

            return account.AccountProperties.Item as PwtAccountProperties;
        }
    }

    internal class PwtCarrierModule : ShippingServices.CarrierModule
    {
        #region ●Overrides
        /// <summary>
        /// Each factory method returns a new instance on every call.
        /// </summary>
        public override ShippingServices.CloseProcessor GetCloseProcessor()
        {
            return new ManifestCloseProvider();
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor()
        {
            // The package processor this module provides is the cancel handler.
            return new PwtCancelHandler();
        }

        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new ManifestAccountPropertiesProvider();
        }

        public override ShippingServices.CloseTransmitter GetCloseTransmitter()
        {
            return new ScanFormCloser(CarrierName);
        }

        public override ShippingServices.CloseDocumentProvider GetCloseDocumentProvider()
        {
            return new ManifestClosingProvider();
        }

        public override ShippingServices.PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, Package package)
        {
            return new PwtPackageShipper(shipment, package);
        }

        public override PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
        {
            // PWT shipments are served from the stored label. Any other shipment gets a label
            // built by ShipSats.
            if (PwtServiceInfo.IsPwtShipment(shipment.ShipmentInfo))
            {
                //--retrieve the label from the local database
                using (zq.ShippingDocumentTBL dao = new zq.ShippingDocumentTBL())
                {
                    // The label lookup takes site, order and shipment from the shipment. The
                    // expiry lookup below takes all four parts from the package identifier.
                    byte[] label = dao.getDocument(shipment.SiteName, shipment.OrderNumber, shipment.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                    if (label == null || label.Length == 0)
                    {
                        DateTime? expiresOn = dao.getDocumentExpiresAtTime(package.PackageIdentifier.SiteName, package.PackageIdentifier.OrderNumber, package.PackageIdentifier.ShipmentNumber, package.PackageIdentifier.PackageNumber);
                        // An expiry time is compared to the local clock. Expiry at 00:00 on the
                        // 17th, checked at 09:00 that day, gives -540 minutes and the "expired"
                        // error. No expiry, or one still in the future, falls through to "not
                        // found".
                        if (expiresOn.HasValue)
                        {
                            DateTime expirationDate = expiresOn.Value;
                            TimeSpan span = expirationDate.Subtract(DateTime.Now);
                            if (span.TotalMinutes <= 0)
                                throw new CarrierModuleException($"No label available. Package label expired at {expiresOn.Value}");
                        }

                        throw new CarrierModuleException("No label available. Package label not found");
                    }

                    //--return the label for printing
                    return new PackageLabel()
                    {
                        Encoding = LabelEncoding.Base64,
                        Label = label,
                        LabelType = LabelType.EPL,
                        Package = package,
                        PackageIdentifier = package.PackageIdentifier
                    };
                }
            }
            else
            {
                ShipSats label = new ShipSats(shipment, package, labelType);
                return CreatePackageLabel(package.PackageIdentifier, label.ToString());
            }
        }

        /// <summary>
        /// Passes the given context to a new UspsRuleSet.
        /// </summary>
        public override rh cT(qZ context)
        {
            return new UspsTransactions.UspsRuleSet(context);
        }
        #endregion
    }
}
