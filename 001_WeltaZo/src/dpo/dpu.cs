/*
 * Builds ZPL thermal labels and pickup receipts for a delivery carrier, and plugs that carrier's
 * rating, voiding, validation and label hooks into the shipping framework. For a label,
 * DeliveryCarrierModule.GetPackageLabel creates a DeliveryLabel. Its constructor builds a
 * reference lookup from the shipment and package, then copies addresses, piece counts, signature
 * flags, dates and reference fields into a DeliveryLabelData. ToString then asks that data object
 * for the thermal ZPL text. Rating runs through DeliveryPackageRater and
 * DeliveryRateRequestFactory, which both build an NE.So from address, weight, dimension and date
 * values. A single package can be voided only while it has no tracking number.
 */
namespace dpo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;

    using WeltaZo.Integration.DataObjects.Shipping;
    using WeltaZo.Integration.Exceptions;

    #region Internal Classes

    /// <summary>
    /// Holds the values printed on one package label and renders them as ZPL. Text values are
    /// stored as given and only uppercased when read, so everything printed through these getters
    /// comes out in capitals. Dates and reference values are not uppercased.
    /// </summary>
    internal class DeliveryLabelData
    {
        #region member variables
        private string shipFromCompany;
        private string shipFromContact;
        private string shipFromAddress1;
        private string shipFromCity;
        private string shipFromState;
        private string shipFromPostalCode;
        private string shipFromPhone;
        private string shipToCompany;
        private string shipToContact;
        private string shipToAddress1;
        private string shipToAddress2;
        private string shipToAddress3;
        private string shipToCity;
        private string shipToState;
        private string shipToPostalCode;
        private string shipToCountry;
        private string shipToPhone;
        private string serviceName;
        private string packageCount;
        private string packageNumber;
        private string weight;
        private string serviceCode;
        private string trackingNumber;
        private string ref1Label;
        private string ref1Value;
        private string ref2Label;
        private string ref2Value;
        private string ref3Label;
        private string ref3Value;
        private SiteService service;
        private string shipDate;
        private string pickupDate;
        private string deliveryDate;
        private bool adultSignature;
        private bool directSignature;
        private bool indirectSignature;
        private bool noSignature;
        private bool pickupSignature;
        #endregion

        #region properties
        public SiteService Service { get => service; set => service = value; }
        /// <summary>
        /// ToUpper runs on each read of the backing field, so a null value set here is only met
        /// when the label is built, not when the value is assigned.
        /// </summary>
        public string ShipFromCompany { get => shipFromCompany.ToUpper(); set => shipFromCompany = value; }
        public string ShipFromContact { get => shipFromContact.ToUpper(); set => shipFromContact = value; }
        public string ShipFromAddress1 { get => shipFromAddress1.ToUpper(); set => shipFromAddress1 = value; }
        public string ShipFromCity { get => shipFromCity.ToUpper(); set => shipFromCity = value; }
        public string ShipFromState { get => shipFromState.ToUpper(); set => shipFromState = value; }
        public string ShipFromPostalCode { get => shipFromPostalCode.ToUpper(); set => shipFromPostalCode = value; }
        public string ShipFromPhone { get => shipFromPhone.ToUpper(); set => shipFromPhone = value; }
        public string ShipToCompany { get => shipToCompany.ToUpper(); set => shipToCompany = value; }
        public string ShipToContact { get => shipToContact.ToUpper(); set => shipToContact = value; }
        public string ShipToAddress1 { get => shipToAddress1.ToUpper(); set => shipToAddress1 = value; }
        public string ShipToAddress2 { get => shipToAddress2.ToUpper(); set => shipToAddress2 = value; }
        public string ShipToAddress3 { get => shipToAddress3.ToUpper(); set => shipToAddress3 = value; }
        public string ShipToCity { get => shipToCity.ToUpper(); set => shipToCity = value; }
        public string ShipToState { get => shipToState.ToUpper(); set => shipToState = value; }
        public string ShipToPostalCode { get => shipToPostalCode.ToUpper(); set => shipToPostalCode = value; }
        public string ShipToCountry { get => shipToCountry.ToUpper(); set => shipToCountry = value; }
        public string ShipToPhone { get => shipToPhone.ToUpper(); set => shipToPhone = value; }
        public string ServiceName { get => serviceName.ToUpper(); set => serviceName = value; }
        public string Weight { get => weight.ToUpper(); set => weight = value; }
        public string PackageNumber { get => packageNumber.ToUpper(); set => packageNumber = value; }
        public string PackageCount { get => packageCount.ToUpper(); set => packageCount = value; }
        public string ServiceCode { get => serviceCode.ToUpper(); set => serviceCode = value; }
        public string TrackingNumber { get => trackingNumber.ToUpper(); set => trackingNumber = value; }
        public string ShipDate { get => shipDate; set => shipDate = value; }
        public string PickupDate { get => pickupDate; set => pickupDate = value; }
        public string DeliveryDate { get => deliveryDate; set => deliveryDate = value; }
        /// <summary>
        /// An unset reference label falls back to a numbered default such as "REF 1:", and an unset
        /// value falls back to an empty string. The printed line then reads "REF 1: " instead of
        /// failing.
        /// </summary>
        public string Ref1Label { get => ref1Label ?? "REF 1:"; set => ref1Label = value; }
        public string Ref2Label { get => ref2Label ?? "REF 2:"; set => ref2Label = value; }
        public string Ref3Label { get => ref3Label ?? "REF 3:"; set => ref3Label = value; }
        public string Ref1Value { get => ref1Value ?? string.Empty; set => ref1Value = value; }
        public string Ref2Value { get => ref2Value ?? string.Empty; set => ref2Value = value; }
        public string Ref3Value { get => ref3Value ?? string.Empty; set => ref3Value = value; }
        public bool AdultSignature { get => adultSignature; set => adultSignature = value; }
        public bool DirectSignature { get => directSignature; set => directSignature = value; }
        public bool IndirectSignature { get => indirectSignature; set => indirectSignature = value; }
        public bool NoSignature { get => noSignature; set => noSignature = value; }
        public bool PickupSignature { get => pickupSignature; set => pickupSignature = value; }

        /// <summary>
        /// The checks run in a fixed order, and any of the three required flags wins over
        /// NoSignature. With AdultSignature and NoSignature both set, the result is "SIGNATURE
        /// REQUIRED". With no flag set, the result is empty.
        /// </summary>
        public string SignatureText
        {
            get
            {
                if (AdultSignature)
                {
                    return "SIGNATURE REQUIRED";
                }
                if (DirectSignature)
                {
                    return "SIGNATURE REQUIRED";
                }
                if (IndirectSignature)
                {
                    return "SIGNATURE REQUIRED";
                }
                if (NoSignature)
                {
                    return "NO SIGNATURE REQUIRED";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Independent of SignatureText, so a label can carry both a signature line and a pickup
        /// signature line.
        /// </summary>
        public string PickupSignatureText
        {
            get
            {
                if (PickupSignature)
                {
                    return "PICKUP SIGNATURE REQUIRED";
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Always has exactly two entries, because CompactLines keeps its input length. Non-empty
        /// texts move up. For example, with no signature flags but PickupSignature set, this gives
        /// ["PICKUP SIGNATURE REQUIRED", ""], so the pickup line prints in the first slot.
        /// BuildThermalLabel indexes [0] and [1] on this guarantee.
        /// </summary>
        public string[] SignatureLines => CompactLines(SignatureText, PickupSignatureText);

        /// <summary>
        /// Fixed text printed in a small font near the bottom-right corner of the thermal label.
        /// </summary>
        public string ModuleMark => "PELRETO V5.7 Z200dpi 10/20";


        #endregion

        #region Methods
        private string[] GetShipToLines(string contact, string phone, string name, string one, string two, string three)
        {
            // Printed order from top: contact, phone, company, address 3, address 2, address 1.
            List<string> lines = new List<string>(new string[] { contact, phone, name, three, two, one });
            List<string> filled = lines.Where(x => !string.IsNullOrEmpty(x)).ToList();
            // Example: contact "A", phone "", company "B", address3 and address2 empty, address1
            // "1 MAIN". Three values survive and three are missing, so the result is ["", "", "",
            // "A", "B", "1 MAIN"].
            int missing = lines.Count - filled.Count;
            if (missing > 0)
            {
                for (int i = 0; i < missing; i++)
                {
                    filled.Insert(0, string.Empty);
                }
            }
            return filled.ToArray();
        }

        /// <summary>
        /// Keeps the input length while moving non-empty strings to the front in their original
        /// order. Empty or null entries become trailing empty strings. A null params array gives an
        /// empty array.
        /// </summary>
        private string[] CompactLines(params string[] values)
        {
            List<string> lines = new List<string>();
            if (values != null)
            {
                lines = values.ToList();
            }

            List<string> filled = lines.Where(x => !string.IsNullOrEmpty(x)).ToList();
            int missing = lines.Count - filled.Count;
            if (missing > 0)
            {
                for (int i = 0; i < missing; i++)
                {
                    filled.Add(string.Empty);
                }
            }

            return filled.ToArray();
        }

        /// <summary>
        /// Builds a second, complete ZPL format (its own ^XA ... ^XZ) that prints as a separate
        /// receipt for pickup-signature shipments. It uses the same data as the label, but has no
        /// barcode, and it adds a blank driver signature line.
        /// </summary>
        private string BuildPickupReceipt()
        {
            StringBuilder builder = new StringBuilder();

            // Format Start
            builder.Append("^XA");

            // Header
            builder.Append("^FO060,040^A0N,40,40^FDDelivery Express Pickup Signature Receipt^FS");
            // A graphic box with zero height and a 40-dot border draws a solid black bar. The next
            // field uses ^FR so its text prints reversed (white) on that bar.
            builder.Append("^FT50,120^GB705,0,40^FS");
            builder.Append("^FT60,115^A0N,34,24^FR^FDTHIS IS NOT A SHIPPING LABEL.  PLEASE SAVE FOR YOUR RECORDS.^FS");
            builder.Append("^FO10,120^GB790,0,3^FS");

            // Ship From
            builder.Append("^FO45,150^A0N,24,24^FDSHIP FROM:^FS");
            // The five ship-from lines step down 30 dots each, from y=180 to y=300. They end above
            // the rule drawn at y=340.
            builder.AppendFormat("^FO90,180^A0N,23,28^FD{0}^FS", ShipFromContact);
            builder.AppendFormat("^FO90,210^A0N,23,28^FD{0}^FS", ShipFromCompany);
            builder.AppendFormat("^FO90,240^A0N,23,28^FD{0}^FS", ShipFromAddress1);
            builder.AppendFormat("^FO90,270^A0N,23,28^FD{0} {1} {2}^FS", ShipFromCity, ShipFromState, ShipFromPostalCode);
            builder.AppendFormat("^FO90,300^A0N,23,28^FD{0}^FS", ShipFromPhone);

            // Pickup Date
            builder.AppendFormat("^FO500,140^A0N,28,28^FDPICKUP DATE: {0}^FS", PickupDate);

            // Piece
            builder.AppendFormat("^FO500,180^A0N,28,28^FDPKG {0} of {1}^FS", PackageNumber, PackageCount);

            // Line
            builder.Append("^FO10,340^GB790,0,3^FS");

            // Ship To
            string[] shipTo = GetShipToLines(ShipToContact, ShipToPhone, ShipToCompany, ShipToAddress1, ShipToAddress2, ShipToAddress3);
            // The six lines from GetShipToLines are placed at fixed 35-dot steps from y=385.
            // Leading blanks keep the filled lines together just above the city line at y=595.
            builder.Append("^FO45,350^A0N,28,28^FDSHIP TO:^FS");
            builder.AppendFormat("^FO90,385^A0N,28,28^FD{0}^FS", shipTo[0]);
            builder.AppendFormat("^FO90,420^A0N,28,28^FD{0}^FS", shipTo[1]);
            builder.AppendFormat("^FO90,455^A0N,28,28^FD{0}^FS", shipTo[2]);
            builder.AppendFormat("^FO90,490^A0N,28,28^FD{0}^FS", shipTo[3]);
            builder.AppendFormat("^FO90,525^A0N,28,28^FD{0}^FS", shipTo[4]);
            builder.AppendFormat("^FO90,560^A0N,28,28^FD{0}^FS", shipTo[5]);
            // The receipt separates city, state and ZIP with commas, matching the label's ship-to
            // line. The ship-from line on this receipt uses spaces only.
            builder.AppendFormat("^FO90,595^A0N,28,28^FD{0}, {1}, {2}^FS", ShipToCity, ShipToState, ShipToPostalCode);

            // Tracking and Driver
            builder.AppendFormat("^FO45,700^A0N,40,40^FDTRACKING: {0}^FS", TrackingNumber);
            // The driver caption is followed by a horizontal rule drawn slightly lower, which
            // serves as the space to sign on.
            builder.AppendFormat("^FO045,860^A0N,28,28^FDDriver:^FS");
            builder.Append("^FO155,875^GB550,0,3^FS");

            // Ref 1
            builder.AppendFormat("^FO045,1000^A0N,28,28^FD{0} {1}^FS",Ref1Label, Ref1Value);

            // Ref 2
            builder.AppendFormat("^FO045,1030^A0N,28,28^FD{0} {1}^FS",Ref2Label, Ref2Value);

            // Ref 3
            builder.AppendFormat("^FO045,1060^A0N,28,28^FD{0} {1}^FS",Ref3Label, Ref3Value);

            // Footer
            builder.Append("^FO10,1100^GB790,0,3^FS");
            // The footer repeats the reversed "not a shipping label" banner from the header, 1020
            // dots further down.
            builder.Append("^FT50,1140^GB705,0,40^FS");
            builder.Append("^FT60,1135^A0N,34,24^FR^FDTHIS IS NOT A SHIPPING LABEL.  PLEASE SAVE FOR YOUR RECORDS.^FS");

            // Format End
            builder.Append("^XZ");

            return builder.ToString();
        }

        /// <summary>
        /// Produces the ZPL for one thermal shipping label. When PickupSignature is set, the pickup
        /// receipt's separate format is appended after this one's ^XZ, so one string sends two
        /// formats to the printer. This is the only public builder; BuildPickupReceipt is reached
        /// only through here.
        /// </summary>
        public string BuildThermalLabel()
        {
            // Computed once up front because the six ship-to slots are printed individually below.
            string[] shipTo = GetShipToLines(ShipToContact, ShipToPhone, ShipToCompany, ShipToAddress1, ShipToAddress2, ShipToAddress3);
            StringBuilder builder = new StringBuilder();

            // Format Start
            builder.Append("^XA^LH0000,000");

            // Header and Border
            builder.Append("^FO30,230^GB770,0,3^FS");
            // Together with the rule at y=230 this frames the carrier banner printed at y=245
            // between them.
            builder.Append("^FO30,280^GB770,0,3^FS");
            // The banner font is wider than it is tall (33 high, 52 wide), which stretches the
            // carrier name across the band.
            builder.Append("^FO155,245^A0N,33,52^FDDELIVERY EXPRESS^FS");

            // Ship From
            builder.AppendFormat("^FO160,50^A0N,23,28^FD{0}^FS", ShipFromContact);
            builder.AppendFormat("^FO160,80^A0N,23,28^FD{0}^FS", ShipFromCompany);
            builder.AppendFormat("^FO160,110^A0N,23,28^FD{0}^FS", ShipFromAddress1);
            builder.AppendFormat("^FO160,140^A0N,23,28^FD{0}, {1} {2}^FS", ShipFromCity, ShipFromState, ShipFromPostalCode);
            builder.AppendFormat("^FO160,170^A0N,23,28^FD{0}^FS", ShipFromPhone);

            // Ship To
            builder.AppendFormat("^FO045,300^A0N,28,28^FDSHIP TO:^FS");
            builder.AppendFormat("^FO160,320^A0N,28,28^FD{0}^FS", shipTo[0]);
            builder.AppendFormat("^FO160,350^A0N,28,28^FD{0}^FS", shipTo[1]);
            builder.AppendFormat("^FO160,380^A0N,28,28^FD{0}^FS", shipTo[2]);
            builder.AppendFormat("^FO160,410^A0N,28,28^FD{0}^FS", shipTo[3]);
            builder.AppendFormat("^FO160,440^A0N,28,28^FD{0}^FS", shipTo[4]);
            builder.AppendFormat("^FO160,470^A0N,28,28^FD{0}^FS", shipTo[5]);
            // The city/state/ZIP line always sits at y=500, directly below the sixth ship-to slot.
            builder.AppendFormat("^FO160,500^A0N,28,28^FD{0}, {1}, {2}^FS", ShipToCity, ShipToState, ShipToPostalCode);

            // Ship Date and Piece
            builder.AppendFormat("^FO530,300^A0N,28,28^FDSHIP DATE: {0}^FS",ShipDate);
            // Ship date and piece count sit in the right column at x=530, beside the ship-to
            // block.
            builder.AppendFormat("^FO530,340^A0N,28,28^FDPKG {0} of {1}^FS", PackageNumber, PackageCount);

            // Barcode
            builder.AppendFormat("{0}", BuildBarcode(TrackingNumber, 3, 2.0f, 400, 700));
            // The barcode is built with no human-readable line, so the tracking number is printed
            // here instead. It goes in an 800-dot-wide one-line field block justified C
            // (centered), just below the barcode's baseline at y=700.
            builder.AppendFormat("^FO0,0745^FB800,1,0,C,0^A0N,28,28^FD{0}^FS", TrackingNumber);

            // Ready And Deliver Dates
            builder.AppendFormat("^FO105,820^A0N,28,28^FB400,1,0,R,0^FDPICKUP DATE: {0}^FS", PickupDate);
            // Both date lines use a 400-dot right-justified block starting at x=105. Their text
            // therefore ends at the same right edge (x=505), whatever the lengths of the two
            // captions.
            builder.AppendFormat("^FO105,860^A0N,28,28^FB400,1,0,R,0^FDDELIVERY DATE: {0}^FS", DeliveryDate);

            // Signatures
            builder.AppendFormat("^FO045,900^A0N,28,28^FD{0}^FS", SignatureLines[0]);
            // Safe to index because SignatureLines always returns two entries. An empty entry
            // still emits an empty field.
            builder.AppendFormat("^FO045,940^A0N,28,28^FD{0}^FS", SignatureLines[1]);

            // Reference Fields
            builder.AppendFormat("^FO045,1090^A0N,28,28^FD{0} {1}^FS", Ref1Label, Ref1Value);
            // Reference lines are spaced 40 dots apart here, while the receipt spaces them 30
            // apart.
            builder.AppendFormat("^FO045,1130^A0N,28,28^FD{0} {1}^FS", Ref2Label, Ref2Value);
            builder.AppendFormat("^FO045,1170^A0N,28,28^FD{0} {1}^FS", Ref3Label, Ref3Value);

            // Module MARK
            builder.AppendFormat("^FO600,1200^ABN,11,07^FD{0}^FS", ModuleMark);

            // Format End
            builder.Append("^XZ");

            // Receipt
            if (PickupSignature)
            {
                // Appended after the label's ^XZ, so the receipt is a separate format and is not
                // nested inside the label.
                builder.AppendFormat(BuildPickupReceipt());
            }

            return builder.ToString();
        }

        /// <summary>
        /// Returns a Code 128 field centered horizontally on x. ^FT puts the barcode's baseline
        /// (its bottom edge) at y. Height is fixed at 150 dots, with no interpretation line above
        /// or below.
        /// </summary>
        protected string BuildBarcode(string trackingNumber, int moduleWidth, float wideToNarrowRatio, int x, int y)
        {
            // Estimates the printed width as 11 modules for each character plus three extra
            // 11-module symbols, times the module width in dots. Example: a 12-character number
            // with moduleWidth 3 gives (12+3)*11*3 = 495 dots.
            int barcodeWidth = (trackingNumber.Length + 3) * 11 * moduleWidth;
            // The left edge is x minus half the width, truncated to int. Continuing the example:
            // 400 - 247.5 = 152.5 becomes 152, so the bars span about 152 to 647 around the center
            // at 400.
            return string.Format("^FT{0},{1},0^BY{2},{3},^BCN,150,N,N^FD>:{4}^FS", (int)(x - (barcodeWidth / 2f)), y, moduleWidth, wideToNarrowRatio, trackingNumber);
        }
        #endregion
    }

    /// <summary>
    /// Builds the label text for one package of a shipment. All data is gathered in the
    /// constructor, and ToString only renders it. Derived classes can change the return-parcel
    /// test, the data mapping and the date rules through the virtual methods.
    /// </summary>
    internal class DeliveryLabel
    {
        #region member variables
        protected WeltaZo.Core.Shipment shipment;
        protected WeltaZo.Integration.DataObjects.Shipping.Package package;
        protected LabelType labelType;
        protected App.Shipping.Support.ShipmentReferenceLookup specialServices;
        protected DeliveryLabelData labelData = new DeliveryLabelData();
        #endregion


        #region constructors

        /// <summary>
        /// The lookup must be created before PopulateLabelData runs, because that method and both
        /// date helpers read specialServices. PopulateLabelData is virtual and called here, so an
        /// override in a derived class runs before the derived constructor body.
        /// </summary>
        public DeliveryLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, LabelType labelType)
        {
            this.shipment = shipment;
            this.package = package;
            this.labelType = labelType;
            specialServices = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
            PopulateLabelData();
        }
        #endregion


        #region methods

        /// <summary>
        /// Return parcels get an empty label, and that check comes first. A return parcel with an
        /// unsupported label type therefore yields an empty string instead of the exception. Every
        /// other type except Thermal throws CarrierModuleException.
        /// </summary>
        public override string ToString()
        {
            if (IsReturnParcel())
            {
                return string.Empty;
            }

            if (labelType == LabelType.Thermal)
            {
                return labelData.BuildThermalLabel();
            }

            throw new CarrierModuleException("Label Type not supported.");

        }

        /// <summary>
        /// Matches the service name case-insensitively, regardless of culture. With no lookup it
        /// reports false.
        /// </summary>
        protected virtual bool IsReturnParcel()
        {
            if (specialServices != null)
            {
                return specialServices.Any(x => x.ServiceName.Equals("Service Level - Return Parcel", StringComparison.InvariantCultureIgnoreCase));
            }

            return false;
        }

        protected virtual void PopulateLabelData()
        {
            // Ship From
            labelData.ShipFromCompany = shipment.ShipmentInfo.ShipFromAddress.CompanyName;
            labelData.ShipFromContact = shipment.ShipmentInfo.ShipFromAddress.ContactName;
            labelData.ShipFromAddress1 = shipment.ShipmentInfo.ShipFromAddress.AddressLine1;
            labelData.ShipFromCity = shipment.ShipmentInfo.ShipFromAddress.City;
            labelData.ShipFromState = shipment.ShipmentInfo.ShipFromAddress.State;
            labelData.ShipFromPostalCode = shipment.ShipmentInfo.ShipFromAddress.PostalCode;
            labelData.ShipFromPhone = shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;

            // Ship to
            labelData.ShipToCompany = shipment.ShipmentInfo.ShipToAddress.CompanyName;
            labelData.ShipToContact = shipment.ShipmentInfo.ShipToAddress.ContactName;
            labelData.ShipToAddress1 = shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            labelData.ShipToAddress2 = shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            labelData.ShipToAddress3 = shipment.ShipmentInfo.ShipToAddress.AddressLine3;
            labelData.ShipToCity = shipment.ShipmentInfo.ShipToAddress.City;
            labelData.ShipToState = shipment.ShipmentInfo.ShipToAddress.State;
            labelData.ShipToPostalCode = shipment.ShipmentInfo.ShipToAddress.PostalCode;
            // The phone is blanked on purpose here, so GetShipToLines always drops that slot and
            // the ship-to block has at least one leading blank line.
            labelData.ShipToPhone = string.Empty;

            // Piece
            labelData.PackageNumber = package.PackageIdentifier.PackageNumber.ToString();
            // The package number comes from the package and the count from the shipment, which
            // produces text such as "PKG 2 of 3".
            labelData.PackageCount = shipment.ShipmentInfo.PackageCountForLabels.ToString();
            labelData.Weight = package.ShipResult.ShipWeight.ToString();
            labelData.TrackingNumber = package.ShipResult.TrackingNumber;

            // Signatures
            labelData.AdultSignature = specialServices.ContainsName("Adult Signature Required");
            // Each flag is set only from whether the named entry exists in the lookup. Which text
            // is printed is decided by the precedence in DeliveryLabelData.SignatureText.
            labelData.DirectSignature = specialServices.ContainsName("Direct Signature Required");
            labelData.IndirectSignature = specialServices.ContainsName("Indirect Signature Required");
            labelData.NoSignature = specialServices.ContainsName("No Signature Required");
            labelData.PickupSignature = specialServices.ContainsName("Pickup Signature Required");

            // Ship Date
            labelData.ShipDate = package.ShipDateTime.Date.ToString("MM/dd/yyyy");
            // The pickup and delivery dates each fall back to the ship date's calendar day when no
            // usable service value exists.
            labelData.PickupDate = GetPickupDate(package.ShipDateTime.Date);
            labelData.DeliveryDate = GetDeliveryDate(package.ShipDateTime.Date);

            // Ref Fields
            var profile = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.DelAccountProperties;
            // The account properties are cast with "as", so a different properties type gives
            // null. All three reference fields then keep their defaults ("REF n:" with an empty
            // value). A profile whose label text is null also falls back to the default label.
            if (profile != null)
            {
                labelData.Ref1Label = profile.LabelRef1Text;
                labelData.Ref1Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, profile.LabelRef1Field);

                labelData.Ref2Label = profile.LabelRef2Text;
                labelData.Ref2Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, profile.LabelRef2Field);

                labelData.Ref3Label = profile.LabelRef3Text;
                labelData.Ref3Value = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, profile.LabelRef3Field);
            }
        }

        /// <summary>
        /// Uses the second value of the "Pickup Ready By Time" entry when DateTime.TryParse
        /// (current culture) can read it. Otherwise it returns the ship date. Only the date part is
        /// formatted, so any time of day is dropped.
        /// </summary>
        protected virtual string GetPickupDate(DateTime shipDate)
        {
            App.Shipping.Support.ReferenceValue option = specialServices.FindByName("Pickup Ready By Time");
            if (option != null && DateTime.TryParse(option.SecondValue, out DateTime pickupDate))
            {
                return pickupDate.ToString("MM/dd/yyyy");
            }

            return shipDate.ToString("MM/dd/yyyy");
        }

        /// <summary>
        /// Tries four sources in order and returns the first that applies: the "Delivery Time
        /// Window" entry, the "Shipment Result" entry, the carrier's delivery date on the package
        /// result, and finally the ship date.
        /// </summary>
        protected virtual string GetDeliveryDate(DateTime shipDate)
        {
            App.Shipping.Support.ReferenceValue dateTime = specialServices.FindByName("Delivery Time Window");

            if (dateTime != null && DateTime.TryParse(dateTime.SecondValue, out DateTime deliveryDate))
            {
                return deliveryDate.ToString("MM/dd/yyyy");
            }

            // Reached only when the delivery-window entry is absent or its second value does not
            // parse as a date.
            dateTime = specialServices.FindByName("Shipment Result");
            if (dateTime != null && DateTime.TryParse(dateTime.SecondValue, out DateTime resultDate))
            {
                return resultDate.ToString("MM/dd/yyyy");
            }

            if (package.ShipResult.DeliveryDateTime != null)
            {
                // A carrier delivery date earlier than the ship date is raised to the ship date.
                // Example: delivery 03/01/2024 with ship date 03/05/2024 prints 03/05/2024.
                if (package.ShipResult.DeliveryDateTime.Date.Date < shipDate.Date)
                {
                    return shipDate.Date.ToString("MM/dd/yyyy");
                }

                return package.ShipResult.DeliveryDateTime.Date.ToString("MM/dd/yyyy");
            }

            return shipDate.ToString("MM/dd/yyyy");
        }
        #endregion
    }

    /// <summary>
    /// Rates one package by passing the requested service and the shipment's address, account,
    /// weight, dimension and date values to NE.So.
    /// </summary>
    internal class DeliveryPackageRater : WeltaZo.Core.Processing.PackageShipper
    {
        #region member variables
        /// <summary>
        /// Site name, carrier abbreviation and site service code for the requested service. GetRate
        /// reads the service code and provider from here.
        /// </summary>
        protected readonly at.ShippingService serviceKey;
        #endregion


        #region constructors
        public DeliveryPackageRater(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package) : base(shipment, package)
        {
            // The requested service is expected to be a SiteService. Any other item type gives
            // null here, and the next line's member access then fails while the rater is being
            // constructed.
            SiteService service = Shipment.ShipmentInfo.RequestedService.Item as SiteService;
            serviceKey = new at.ShippingService(Shipment.SiteName, service.CarrierAbbreviation, service.SiteServiceCode);
        }
        #endregion


        #region methods

        protected override WeltaZo.Integration.DataObjects.Rating.PackageRate GetRate()
        {
            // The ship-from country is passed right after the ship-to country, and names are read
            // as ISO alpha-2 codes. The final argument is null. Package dimensions come from the
            // package, and only the date part of its ship time is used.
            return new NE.So(Shipment.SiteName, 
                                serviceKey.SiteServiceCode, 
                                serviceKey.ServiceProvider, 
                                Shipment.ShipmentInfo.SiteAccount.SiteAccountName,
                                Shipment.ShipmentInfo.SiteAccount.SiteAccountNumber,
                                Shipment.ShipmentInfo.ShipToAddress.AddressLine1,
                                Shipment.ShipmentInfo.ShipToAddress.City,
                                Shipment.ShipmentInfo.ShipToAddress.State,
                                Shipment.ShipmentInfo.ShipToAddress.PostalCode,
                                Shipment.ShipmentInfo.ShipToAddress.CountryName,
                                Shipment.ShipmentInfo.ShipFromAddress.CountryName,
                                WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Alpha2,
                                Package.ActualWeight,
                                Package.Length,
                                Package.Width,
                                Package.Height,
                                Package.ShipDateTime.Date, null).GetRate();
        }
        #endregion
    }

    /// <summary>
    /// Allows a single package to be voided only while it has no tracking number. Once one exists,
    /// a package-level void is refused with an exception.
    /// </summary>
    internal class DeliveryVoidHandler : WeltaZo.Core.Processing.PackageVoider
    {
        /// <summary>
        /// When the package is not found or has no ship result, nothing happens and no exception is
        /// raised.
        /// </summary>
        public override void Process(WeltaZo.Core.Shipment shipment, int packageNumber)
        {
            WeltaZo.Integration.DataObjects.Shipping.Package package = shipment.GetPackage(packageNumber);
            if (package != null && package.ShipResult != null)
            {
                // With no tracking number, the package goes through the base void processing.
                if (string.IsNullOrEmpty(package.ShipResult.TrackingNumber))
                {
                    base.Process(shipment, packageNumber);
                    return;
                }

                // The exception carries both the text and the number of the
                // PackageLevelVoidNotAllowed message.
                throw
                new WeltaZo.Integration.Exceptions.WeltaZoException(WeltaZo.Integration.Resources.MessageManager.GetMessage(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed), WeltaZo.Integration.Resources.MessageManager.GetMessageNumber(WeltaZo.Integration.Resources.MessageKeys.Exceptions.Shipping.PackageLevelVoidNotAllowed));
            }
        }

    }

    /// <summary>
    /// Factory that hands the framework this carrier's validator, account repository, rater, ship
    /// and void processors, and label builder. Each call returns a new instance.
    /// </summary>
    internal class DeliveryCarrierModule : ShippingServices.CarrierModule
    {
        #region methods

        /// <summary>
        /// Returns a new DelShipmentValidator built from the given context.
        /// </summary>
        public override qg.rh cT(qg.qZ context)
        {
            return new WeltaZo.Plugin.Carrier.Del.Validation.DelShipmentValidator(context);
        }

        public override App.Shipping.Support.AccountManagerBase GetAccountRepository()
        {
            return new DelAccountRepository();
        }

        public override ShippingServices.PackageShipper GetPackageShipper(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            return new DeliveryPackageRater(shipment, package);
        }

        public override ShippingServices.ShipmentShipper GetShipmentShipper(WeltaZo.Core.Shipment shipment)
        {
            return new WeltaZo.Plugin.Carrier.Del.Ship.DelShipProcessor(shipment);
        }

        /// <summary>
        /// DeliveryLabel gathers its data in its constructor, and ToString then renders it. For a
        /// return parcel the label text is empty, but a package label is still created for it.
        /// </summary>
        public override PackageLabel GetPackageLabel(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, LabelType labelType)
        {
            var labelModule = new DeliveryLabel(shipment, package, labelType);
            return CreatePackageLabel(package.PackageIdentifier, labelModule.ToString());
        }

        public override ShippingServices.PackageProcessor GetPackageProcessor()
        {
            return new DeliveryVoidHandler();
        }

        public override ShippingServices.ShipmentProcessor GetShipmentProcessor()
        {
            return new WeltaZo.Plugin.Carrier.Del.Ship.DelVoidProcessor();
        }

        #endregion
    }

    /// <summary>
    /// Supplies the rate calculator used for freight rating, built as the same NE.So type that
    /// DeliveryPackageRater uses.
    /// </summary>
    internal class DeliveryRateRequestFactory : Fz.DefaultRatingModule
    {
        #region methods

        /// <summary>
        /// Only the site, service, account, ship-to address, weight, dimension and date arguments
        /// are passed on. The freight class, company, discount, total weight, declared value,
        /// residential and Saturday-delivery arguments are not forwarded.
        /// </summary>
        public override WeltaZo.Carriers.Rating.Calculators.IPackageRateCalculator CreateFreightPackageRateCalculator(string siteName, string carrierAbbreviation, string siteServiceCode, string siteAccountName,
                                string siteAccountNumber, string shipToStreetAddress, string shipToCity, string shipToState,
                                string shipToZip, string shipToCountry, WeltaZo.Integration.DataObjects.Rating.CountryIsoType countryIsoType, decimal actualWeight,
                                int length, int width, int height, DateTime shipDate, string freightClass,
                                string freightCompany, decimal freightDiscount, decimal freightTotalWeight, decimal declaredValue,
                                bool isResidential, bool isSaturdayDelivery)
        {
            // shipToCountry is passed twice, once as the ship-to country and once in the ship-from
            // country position. The carrier abbreviation sits in the same slot that
            // DeliveryPackageRater fills with serviceKey.ServiceProvider.
            return new NE.So(siteName, siteServiceCode, carrierAbbreviation, siteAccountName, siteAccountNumber, shipToStreetAddress,
                            shipToCity, shipToState, shipToZip, shipToCountry,
                            shipToCountry, countryIsoType, actualWeight, length, width, height, shipDate, null);
        }

        #endregion
    }
    #endregion
}
