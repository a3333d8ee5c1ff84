/*
 * Fills a thermal label template from one shipment and one of its packages, then renders it in the
 * printer language that was asked for. BuildLabel picks the template from the account settings.
 * ConvertAsLabelRequestV1 then copies addresses, counts, weights, service, references and
 * accessorial texts onto it. The render call turns the filled template into the returned string.
 * The account settings are read lazily and are shared by the template choice, the reference fields
 * and the QR fallback. Each Parcel helper searches the same two accessorial lookups, package first
 * and then shipment, so a package-level option wins over the same option on the shipment.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using WeltaZo.Integration.Exceptions;
using App.Shipping.Support;
using Shipment = WeltaZo.Core.Shipment;

namespace cbO
{
    internal class GenericLabelBuilder
    {
        private readonly Shipment labelShipment;
        private readonly Package labelPackage;
        private readonly LabelType requestedLabelType;
        /// <summary>
        /// Set on the first read of AccountSettings when the account stores its own properties;
        /// null until then.
        /// </summary>
        private GenAccountProperties accountSettings;

        /// <summary>
        /// Only keeps the inputs; nothing is read from them until BuildLabel runs.
        /// </summary>
        public GenericLabelBuilder(Shipment shipment, Package package, LabelType labelType)
        {
            labelShipment = shipment;
            labelPackage = package;
            requestedLabelType = labelType;
        }

        public string BuildLabel()
        {
            // AccountSettings is read here first, so the account lookup happens before any field
            // is copied. The account's template option decides which template the fields below are
            // written to.
            var label = ThermalLabels.LabelTemplateFactory.Create(AccountSettings.LabelTemplateOption);

            ConvertAsLabelRequestV1(label);

            // Only three printer types render: Eltron gives EPL, Zebra gives ZPL and Datamax goes
            // through BuildOtherLabel. Any other value, including the data label types, ends in
            // CarrierModuleException after the template has already been filled.
            if (requestedLabelType == LabelType.Eltron)
            {
                return label.BuildEplLabel();
            }
            if (requestedLabelType == LabelType.Zebra)
            {
                return label.BuildZplLabel();
            }
            if (requestedLabelType == LabelType.Datamax)
            {
                return label.BuildOtherLabel();
            }
            throw new CarrierModuleException("Label Type not supported.");
        }

        public GenAccountProperties AccountSettings
        {
            get
            {
                // The account is fetched for the shipment's site and site account. When it carries
                // no stored properties, GenAccountDataAccess supplies them. Otherwise the stored
                // item is cast, and that cast gives null if the item is of another type.
                if (accountSettings == null)
                {
                    var account = at.dD.dK
                        .eA(labelShipment.ShipmentInfo.ShipmentIdentifier.SiteName)
                        .GetAccount(labelShipment.ShipmentInfo.SiteAccount);
                    if (account.AccountProperties == null || account.AccountProperties.Item == null)
                    {
                        return WeltaZo.Management.GenAccountDataAccess.GetProperties(account);
                    }
                    accountSettings = account.AccountProperties.Item as GenAccountProperties;
                }
                return accountSettings;
            }
        }

        private void ConvertAsLabelRequestV1(ThermalLabels.LabelTemplateFactory.ThermalLabelTemplate label)
        {
            // Two lookups over the accessorials, one built from the shipment info and one from the
            // package; every Parcel helper below receives both.
            var shipmentAccessorials = new App.Shipping.Support.ShipmentReferenceLookup(labelShipment.ShipmentInfo);
            var packageAccessorials = new App.Shipping.Support.ShipmentReferenceLookup(labelPackage);
            // The shipper and consignee addresses come from ParcelReturnAddress and ParcelAddress,
            // which swap them for a return service, so the shipper block may carry the ship-to
            // address.
            var xShipFromAddress = ParcelReturnAddress(shipmentAccessorials, packageAccessorials);
            var xShipToAddress = ParcelAddress(shipmentAccessorials, packageAccessorials);

            label.OrderNumber = labelShipment.ShipmentInfo.ShipmentIdentifier.OrderNumber;
            label.AccountNumber = labelShipment.ShipmentInfo.SiteAccount.SiteAccountNumber;

            label.ShipperName = xShipFromAddress.CompanyName;
            label.ShipperContact = xShipFromAddress.ContactName;
            label.ShipperAddress = xShipFromAddress.AddressLine1;
            label.ShipperCity = xShipFromAddress.City;
            label.ShipperState = xShipFromAddress.State;
            label.ShipperZip = xShipFromAddress.PostalCode;
            label.ShipperPhone = xShipFromAddress.PhoneNumber;

            label.ConsigneeCompany = xShipToAddress.CompanyName;
            label.ConsigneeName = xShipToAddress.ContactName;
            label.ConsigneeAddress1 = xShipToAddress.AddressLine1;
            label.ConsigneeAddress2 = xShipToAddress.AddressLine2;
            label.ConsigneeAddress3 = xShipToAddress.AddressLine3;
            label.ConsigneeCity = xShipToAddress.City;
            label.ConsigneeState = xShipToAddress.State;
            label.ConsigneeZip = xShipToAddress.PostalCode;
            // The country name is resolved through the country lookup. When that gives null, or a
            // result with a null name, the name on the address is printed as it stands.
            label.ConsigneeCountry = RatingLookups.CountryLookup.ResolveCountry(xShipToAddress.CountryName)?.CountryName ?? xShipToAddress.CountryName;
            label.ConsigneePhone = xShipToAddress.PhoneNumber;
            label.PurchaseOrder = xShipToAddress.ReferenceNumber;

            // Piece number and piece count are written as text, so the third package of five reads
            // as 3 and 5.
            label.PieceNumber = labelPackage.PackageIdentifier.PackageNumber.ToString();
            label.PieceCount = labelShipment.ShipmentInfo.PackageCountForLabels.ToString();
            label.ShipWeight = labelPackage.ShipResult.ShipWeight;
            label.ActualWeight = labelPackage.ActualWeight;
            label.RouteCode = labelShipment.ShipmentInfo.ShipResult.RouteCode;
            label.ShippingService = labelShipment.ShipmentInfo.ShipResult.ShippingService;
            label.ProNumber = labelPackage.ShipResult.TrackingNumber;
            // Only the date part is kept, written as two-digit month, two-digit day and four-digit
            // year. In a .NET custom format the slash becomes the current culture's date
            // separator.
            label.ShipDate = labelPackage.ShipDateTime.Date.ToString("MM/dd/yyyy");
            // Built from the shipment's site name plus the carrier abbreviation and site service
            // code of its service. Its CarrierName and Name fill the carrier abbreviation and
            // service site fields.
            var sortInfo = new at.ShippingService(labelShipment.SiteName, labelShipment.ShipmentInfo.ShipResult.ShippingService.CarrierAbbreviation, labelShipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode);
            label.CarrierAbbreviation = sortInfo.CarrierName;
            label.ServiceSite = sortInfo.Name;
            label.ServiceDescription = labelShipment.ShipmentInfo.ShipResult.ShippingService.CarrierServiceDescription;

            // Each of the three reference pairs takes its caption from the account settings. Its
            // value comes from whichever shipment or package field the account names for that
            // slot.
            label.Reference1Label = AccountSettings.LabelRef1Text;
            label.Reference1Value = ShipmentHelpers.GetFieldValue(labelShipment.ShipmentInfo, labelPackage, AccountSettings.LabelRef1Field);
            label.Reference2Label = AccountSettings.LabelRef2Text;
            label.Reference2Value = ShipmentHelpers.GetFieldValue(labelShipment.ShipmentInfo, labelPackage, AccountSettings.LabelRef2Field);
            label.Reference3Label = AccountSettings.LabelRef3Text;
            label.Reference3Value = ShipmentHelpers.GetFieldValue(labelShipment.ShipmentInfo, labelPackage, AccountSettings.LabelRef3Field);

            var xQrReference = ParcelQrReference(shipmentAccessorials, packageAccessorials);
            // A QR Code accessorial text wins when it is non-empty. When it is missing, null or
            // empty, the field named by the account's QRReferenceField is encoded instead.
            label.QrCodeData = (!string.IsNullOrEmpty(xQrReference)
                ? xQrReference
                : ShipmentHelpers.GetFieldValue(labelShipment.ShipmentInfo, labelPackage, AccountSettings.QRReferenceField));

            // Each of these texts is empty when the matching accessorial is absent at both levels.
            label.CodText = ParcelCodLabel(shipmentAccessorials, packageAccessorials);
            label.SpecialServices1 = ParcelSpecialServices1(shipmentAccessorials, packageAccessorials);
            label.SpecialServices2 = ParcelSpecialServices2(shipmentAccessorials, packageAccessorials);
            label.ShippingInstructions = ParcelShippingInstructions(shipmentAccessorials, packageAccessorials);
            label.RoutingInstructions = ParcelRoutingInstructions(shipmentAccessorials, packageAccessorials);
        }

        /// <summary>
        /// A Return Service accessorial on either the shipment or the package makes the consignee
        /// the original ship-from address. ParcelReturnAddress uses the same test, so the two
        /// always return opposite addresses of the pair.
        /// </summary>
        protected Address ParcelAddress(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            if (shipmentAccessorials.ContainsName("Return Service") || packageAccessorials.ContainsName("Return Service"))
            {
                return labelShipment.ShipmentInfo.ShipFromAddress;
            }
            return labelShipment.ShipmentInfo.ShipToAddress;
        }

        /// <summary>
        /// Mirror of ParcelAddress: with Return Service present the shipper block gets the ship-to
        /// address, otherwise the ship-from address.
        /// </summary>
        protected Address ParcelReturnAddress(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            if (shipmentAccessorials.ContainsName("Return Service") || packageAccessorials.ContainsName("Return Service"))
            {
                return labelShipment.ShipmentInfo.ShipToAddress;
            }
            return labelShipment.ShipmentInfo.ShipFromAddress;
        }

        /// <summary>
        /// Returns the first match in this order: Adult Signature Required on the package, then on
        /// the shipment, then Signature Required on the package, then on the shipment. A Signature
        /// Required option whose OptionValue is A prints as adult signature. For example, a package
        /// with Signature Required and a blank option, plus a shipment with Adult Signature
        /// Required, yields Adult Signature Required. This is because the shipment's adult option
        /// is checked before the package's plain one.
        /// </summary>
        private string ParcelSpecialServices1(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            if (packageAccessorials.ContainsName("Adult Signature Required"))
            {
                return "Adult Signature Required";
            }

            if (shipmentAccessorials.ContainsName("Adult Signature Required"))
            {
                return "Adult Signature Required";
            }

            var x = packageAccessorials.FindByName("Signature Required");
            if (x != null)
            {
                if (!string.IsNullOrEmpty(x.OptionValue) && x.OptionValue == "A")
                {
                    return "Adult Signature Required";
                }
                return "Signature Required";
            }

            var y = shipmentAccessorials.FindByName("Signature Required");
            if (y != null)
            {
                if (!string.IsNullOrEmpty(y.OptionValue) && y.OptionValue == "A")
                {
                    return "Adult Signature Required";
                }
                return "Signature Required";
            }
            return string.Empty;
        }

        /// <summary>
        /// Saturday Delivery at either level prints the same text; the package is checked first,
        /// but both checks give the same result.
        /// </summary>
        private string ParcelSpecialServices2(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            if (packageAccessorials.ContainsName("Saturday Delivery"))
            {
                return "Saturday Delivery";
            }
            if (shipmentAccessorials.ContainsName("Saturday Delivery"))
            {
                return "Saturday Delivery";
            }
            return string.Empty;
        }

        /// <summary>
        /// The package's Collect On Delivery wins over the shipment's. OptionValue M adds Secured
        /// to the text, and any other value gives plain COD. The amount passes through
        /// ShipmentHelpers.ft and then the c format specifier, which writes a numeric value as
        /// currency in the current culture.
        /// </summary>
        private string ParcelCodLabel(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            var x = packageAccessorials.FindByName("Collect On Delivery");
            if (x != null)
            {
                if (x.OptionValue == "M")
                {
                    return string.Format("COD Secured {0:c}", ShipmentHelpers.ft(x.Amount));
                }
                return string.Format("COD {0:c}", ShipmentHelpers.ft(x.Amount));
            }
            var y = shipmentAccessorials.FindByName("Collect On Delivery");
            if (y != null)
            {
                if (y.OptionValue == "M")
                {
                    return string.Format("COD Secured {0:c}", ShipmentHelpers.ft(y.Amount));
                }
                return string.Format("COD {0:c}", ShipmentHelpers.ft(y.Amount));
            }
            return string.Empty;
        }

        /// <summary>
        /// The text is the ThirdValue of the first Shipping Instructions accessorial found, package
        /// before shipment. A found option with a null ThirdValue returns null rather than an empty
        /// string.
        /// </summary>
        private string ParcelShippingInstructions(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            var x = packageAccessorials.FindByName("Shipping Instructions");
            if (x != null)
            {
                return x.ThirdValue;
            }
            var y = shipmentAccessorials.FindByName("Shipping Instructions");
            if (y != null)
            {
                return y.ThirdValue;
            }
            return string.Empty;
        }

        /// <summary>
        /// Same package-then-shipment search for QR Code; the caller falls back to the account
        /// field when this returns null or empty.
        /// </summary>
        private string ParcelQrReference(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            var x = packageAccessorials.FindByName("QR Code");
            if (x != null)
            {
                return x.ThirdValue;
            }
            var y = shipmentAccessorials.FindByName("QR Code");
            if (y != null)
            {
                return y.ThirdValue;
            }
            return string.Empty;
        }

        /// <summary>
        /// Routing Instructions follow the same order and also come from ThirdValue.
        /// </summary>
        private string ParcelRoutingInstructions(App.Shipping.Support.ShipmentReferenceLookup shipmentAccessorials, App.Shipping.Support.ShipmentReferenceLookup packageAccessorials)
        {
            var x = packageAccessorials.FindByName("Routing Instructions");
            if (x != null)
            {
                return x.ThirdValue;
            }
            var y = shipmentAccessorials.FindByName("Routing Instructions");
            if (y != null)
            {
                return y.ThirdValue;
            }
            return string.Empty;
        }
    }
}
