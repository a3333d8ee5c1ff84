using WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Carriers.Dalsalor.Label.SurePostLeg;
#endif
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Text;

namespace WeltaZo.Carriers.Dalsalor.Label
{
    [Obfuscation(ApplyToMembers = true)]
    class DalsalorSurePostUspsDeliveryLabelBuilder : ILabelBuilder
    {
        private readonly bool contentHazmat;

        public DalsalorSurePostUspsDeliveryLabelBuilder()
            : this(false)
        {
        }

        public DalsalorSurePostUspsDeliveryLabelBuilder(bool contentHazmat)
        {
            this.contentHazmat = contentHazmat;
        }

        public ILabelTemplate BuildLabelTemplate(Integration.DataObjects.Shipping.LabelType labelType)
        {
            // Only ZPL II output exists. Any other format is rejected here, before a template is
            // built.
            if (labelType != LabelType.Zpl2)
            {
                throw new NotSupportedException(string.Format("Label format {0} is not supported", labelType));
            }

            // The hazmat layout replaces the variable service icon, banner and mail class with a
            // fixed "H" and "USPS PARCEL SELECT".
            if (contentHazmat)
            {
                return new DalsalorSurePostUspsDeliveryHazmatZplLabelTemplate();
            }

            return new DalsalorSurePostUspsDeliveryZplLabelTemplate();
        }

        public string BuildPrintableLabelData(Shipment shipment, Package package, ILabelTemplate template)
        {
            var shippingLabel = new UspSurePostUspsDeliveryDalsalorShippingLabel(shipment, package, template);
            return shippingLabel.ToString();
        }
    }

    [Obfuscation(ApplyToMembers = true)]
    class DalsalorSurePostUspsDeliveryZplLabelTemplate : ILabelTemplate
    {
        /// <summary>
        /// Tokens in braces are filled from the label's properties of the same name. {CN22} comes
        /// after ^XZ, so a customs form prints as a separate label.
        /// </summary>
        public string ShippingLabel { get; set; } = "^XA\r\n"
            + "^FO020,025^A0N,22,22^FD{ShipFromAddress1}^FS\r\n"
            + "^FO020,050^A0N,22,22^FD{ShipFromAddress2}^FS\r\n"
            + "^FO020,075^A0N,22,22^FD{ShipFromAddress3}^FS\r\n"
            + "^FO175,100^ARN^FDSHIP^FS\r\n"
            + "^FO175,130^ARN^FDTO:^FS\r\n"
            + "^FO270,98^A0N,24,24^FD{ShipToAddress1}^FS\r\n"
            + "^FO270,123^A0N,24,24^FD{ShipToAddress2}^FS\r\n"
            + "^FO270,145^ASN^FD{ShipToAddress3}^FS\r\n"
            + "^FT686,58^A0N,39,30^FH^FD{Number} OF {Count}^FS\r\n"
            + "^FT431,58^A0N,39,38^FH^FD{Weight}^FS\r\n"
            + "^FT20,405^BY3,2^BD2,1,1\r\n"
            + "^FH^FD{Maxicode}^FS\r\n"
            + "^FO10,185^GB785,3,3^FS\r\n"
            + "^FO245,185^GB3,250,3^FS\r\n"
            + "^FO10,420^GB785,,24^FS\r\n"
            + "^FT265,265^A0N,95,75^FH^FD{RouteCode}^FS\r\n"
            + "^FT350,395^BY3,2.0^BCN,110,N,N\r\n"
            + "^FD{PostalBarCode}^FS\r\n"
            + "^FT20,485^A0N,38,28^FH^FDUPS SUREPOST^FS\r\n"
            + "^FT20,528^A0N,34,28^FDTRACKING #: {TrackingNumber}^FS\r\n"
            + "^FO10,545^GB785,3,3^FS\r\n"
            + "^FO675,425^GB,,120^FS\r\n"
            + "^FT55,705^BY3,2.0^BCN,150,N,N^FD{TrackingNumberBarCode}^FS\r\n"
            + "{TestLabel}\r\n"
            + "^FO10,715^GB785,,13^FS\r\n"
            + "{UspsServiceIcon}\r\n"
            + "^FT140,790^A0N,38,32^FH^FD{ServiceBanner}^FS\r\n"
            + "^FO90,725^GB3,110,3^FS\r\n"
            + "^FO540,730^GB250,100,3^FS\r\n"
            + "^FT510,754^FB310,,,C,^A0,20,20^FD{MailClass}\\&^FS\r\n"
            + "^FT510,777^FB310,,,C,^A0,20,20^FDUS POSTAGE PAID\\&^FS\r\n"
            + "^FT510,800^FB310,,,C,^A0,20,20^FDUPS\\&^FS\r\n"
            + "^FT510,823^FB310,,,C,^A0,20,20^FDeVS\\&^FS\r\n"
            + "^FO10,835^GB785,,3^FS\r\n"
            + "^FO20,865^BXN,4,200,20,20,6,_^FD_1{MachineBarcodeI}_1{MachineBarcodeII}^FS\r\n"
            + "^FT440,890^FB340,,,R,^A0N,24,24^FH^FD{Endorsement}^FS\r\n"
            + "^FT440,920^FB340,,,R,^A0N,24,24^FH^FD^FS\r\n"
            + "^FT120,863^A0N,24,24^FH^FDUSPS DELIVER TO:^FS\r\n"
            + "^FT120,889^A0N,22,22^FH^FD{ConsigneeAddress1}^FS\r\n"
            + "^FT120,913^A0N,22,22^FH^FD{ConsigneeAddress2}^FS\r\n"
            + "^FT120,937^A0N,22,22^FH^FD{ConsigneeAddress3}^FS\r\n"
            + "^FT120,961^A0N,22,22^FH^FD{ConsigneeAddress4}^FS\r\n"
            + "^FO10,967^GB785,,6^FS\r\n"
            + "^FO180,977^A0N,36,38^FDUSPS TRACKING # - eVS^FS\r\n"
            + "^FO040,1017^BY3,2.0^BCN,146,N,N,N^FD>;>8{MachineBarcodeI}>8{MachineBarcodeII}^FS\r\n"
            + "^FO185,1173^A0N,32,32^FD{DeliveryConfirmationNumber}^FS\r\n"
            + "^FO10,1205^GB785,,6^FS\r\n"
            + "^XZ\r\n{CN22}\r\n";

        public string BlackBox => string.Empty;

        public string ServiceIcon => string.Empty;

        public string RefrigerationIndicator => string.Empty;

        public string MaxiCodePlaceHolder => string.Empty;

        public string HeavyweightOverrideMaxicode => string.Empty;

        public string WarsawAgreement => string.Empty;

        public string SecondPageWarsawAgreement => string.Empty;

        public string SecondPageAccessPointLabel => string.Empty;

        public string Paperless => string.Empty;

        public string WorldEaseOverLabel => string.Empty;

        public string PaperlessInvoiceContent => string.Empty;

        public string AccessPointContent => string.Empty;

        /// <summary>
        /// The MaxiCode text is used as given, with no extra formatting.
        /// </summary>
        public string FormatMaxiCode(string maxiCode) => maxiCode;
    }

    [Obfuscation(ApplyToMembers = true)]
    class DalsalorSurePostUspsDeliveryHazmatZplLabelTemplate : ILabelTemplate
    {
        /// <summary>
        /// This layout matches the standard one except for the fixed hazmat block. The lower
        /// sections sit about 20 dots higher, and the USPS tracking heading reads HAZMAT instead of
        /// eVS.
        /// </summary>
        public string ShippingLabel { get; set; } = "^XA\r\n"
            + "^FO020,025^A0N,22,22^FD{ShipFromAddress1}^FS\r\n"
            + "^FO020,050^A0N,22,22^FD{ShipFromAddress2}^FS\r\n"
            + "^FO020,075^A0N,22,22^FD{ShipFromAddress3}^FS\r\n"
            + "^FO175,100^ARN^FDSHIP^FS\r\n"
            + "^FO175,130^ARN^FDTO:^FS\r\n"
            + "^FO270,98^A0N,24,24^FD{ShipToAddress1}^FS\r\n"
            + "^FO270,123^A0N,24,24^FD{ShipToAddress2}^FS\r\n"
            + "^FO270,145^ASN^FD{ShipToAddress3}^FS\r\n"
            + "^FT686,58^A0N,39,30^FH^FD{Number} OF {Count}^FS\r\n"
            + "^FT431,58^A0N,39,38^FH^FD{Weight}^FS\r\n"
            + "^FT20,405^BY3,2^BD2,1,1\r\n"
            + "^FH^FD{Maxicode}^FS\r\n"
            + "^FO10,185^GB785,3,3^FS\r\n"
            + "^FO245,185^GB3,250,3^FS\r\n"
            + "^FO10,420^GB785,,24^FS\r\n"
            + "^FT265,265^A0N,95,75^FH^FD{RouteCode}^FS\r\n"
            + "^FT350,395^BY3,2.0^BCN,110,N,N\r\n"
            + "^FD{PostalBarCode}^FS\r\n"
            + "^FT20,485^A0N,38,28^FH^FDUPS SUREPOST^FS\r\n"
            + "^FT20,528^A0N,34,28^FDTRACKING #: {TrackingNumber}^FS\r\n"
            + "^FO10,545^GB785,3,3^FS\r\n"
            + "^FO675,425^GB,,120^FS\r\n"
            + "^FT100,705^BY3,2.0^BCN,150,N,N^FD{TrackingNumberBarCode}^FS\r\n"
            + "{TestLabel}\r\n"
            + "^FO10,715^GB785,,13^FS\r\n"
            + "^FT30,805^A0N,88,75^FH^FDH^FS\r\n"
            + "^FT140,790^A0N,38,32^FH^FDUSPS PARCEL SELECT^FS\r\n"
            + "^FO90,725^GB3,87,3^FS\r\n"
            + "^FO560,730^GB200,80,3^FS\r\n"
            + "^FT510,754^FB310,,,C,^A0,20,20^FDUS POSTAGE PAID\\&^FS\r\n"
            + "^FT510,777^FB310,,,C,^A0,20,20^FDUPS\\&^FS\r\n"
            + "^FT510,801^FB310,,,C,^A0,20,20^FDeVS\\&^FS\r\n"
            + "^FO10,812^GB785,,3^FS\r\n"
            + "^FO20,845^BXN,4,200,20,20,6,_^FD_1{MachineBarcodeI}_1{MachineBarcodeII}^FS\r\n"
            + "^FT440,870^FB340,,,R,^A0N,24,24^FH^FD{Endorsement}^FS\r\n"
            + "^FT440,900^FB340,,,R,^A0N,24,24^FH^FD^FS\r\n"
            + "^FT120,843^A0N,24,24^FH^FDUSPS DELIVER TO:^FS\r\n"
            + "^FT120,869^A0N,22,22^FH^FD{ConsigneeAddress1}^FS\r\n"
            + "^FT120,893^A0N,22,22^FH^FD{ConsigneeAddress2}^FS\r\n"
            + "^FT120,917^A0N,22,22^FH^FD{ConsigneeAddress3}^FS\r\n"
            + "^FT120,941^A0N,22,22^FH^FD{ConsigneeAddress4}^FS\r\n"
            + "^FO10,947^GB785,,8^FS\r\n"
            + "^FO180,967^A0N,36,38^FDUSPS TRACKING # - HAZMAT^FS\r\n"
            + "^FO040,1010^BY3,2.0^BCN,146,N,N,N^FD>;>8{MachineBarcodeI}>8{MachineBarcodeII}^FS\r\n"
            + "^FO185,1170^A0N,32,32^FD{DeliveryConfirmationNumber}^FS\r\n"
            + "^FO10,1205^GB785,,8^FS\r\n"
            + "^XZ\r\n{CN22}\r\n";

        public string BlackBox => string.Empty;

        public string ServiceIcon => string.Empty;

        public string RefrigerationIndicator => string.Empty;

        public string MaxiCodePlaceHolder => string.Empty;

        public string HeavyweightOverrideMaxicode => string.Empty;

        public string WarsawAgreement => string.Empty;

        public string SecondPageWarsawAgreement => string.Empty;

        public string SecondPageAccessPointLabel => string.Empty;

        public string Paperless => string.Empty;

        public string WorldEaseOverLabel => string.Empty;

        public string PaperlessInvoiceContent => string.Empty;

        public string AccessPointContent => string.Empty;

        public string FormatMaxiCode(string maxiCode) => maxiCode;
    }

    /// <summary>
    /// Leg data comes from the shipment's return tracking number, which is used here as the USPS
    /// IMpb number.
    /// </summary>
    [Obfuscation(ApplyToMembers = true)]
    class UspSurePostUspsDeliveryDalsalorShippingLabel : DalsalorShippingLabel
    {
        protected readonly bool accountWasTestModeField;
        protected readonly string uspsTrackingNumber;
        protected readonly string usps_stc;

        protected Address theConsigneeAddress;
        protected List<string> consigneeAddressLines = new List<string>();

        public UspSurePostUspsDeliveryDalsalorShippingLabel(Shipment shipment, Package package, ILabelTemplate template)
            : base(shipment, package, template)
        {
            uspsTrackingNumber = Package.ShipResult.ReturnTrackingNumber;
            // Throws if ReturnTrackingNumber is null. TrimEnd removes every trailing 'T', not just
            // one.
            if (uspsTrackingNumber.EndsWith("T"))
            {
                // A trailing "T" marks a tracking number issued in test mode; it is stripped off.
                accountWasTestModeField = true;
                uspsTrackingNumber = uspsTrackingNumber.TrimEnd('T');
            }

            // Must run after the test-mode suffix is removed, so the code is read from the real
            // number.
            this.usps_stc = this.SelectUspsStcFromImpb(uspsTrackingNumber);
        }
        
        protected override void BuildAddresses()
        {
            theFromAddress = Shipment.ShipFromAddress;
            FormatSelectedFromAddress();
            // theConsigneeAddress must be set before SelectFinalMileDeliveryAddress runs, because
            // that method looks up the office by the consignee's postal code.
            theConsigneeAddress = Shipment.ShipToAddress;
            FormatConsigneeAddressLines();
            // Ship To on this label is the local post office for the consignee's postal code, not
            // the consignee. The consignee appears only in the USPS DELIVER TO block.
            theShipToAddress = SelectFinalMileDeliveryAddress();
            shipToAddressLines = new List<string>()
            {
                theShipToAddress.CompanyName.ToUpper(),
                theShipToAddress.AddressLine1.ToUpper(),
                string.Format("{0} {1} {2}", theShipToAddress.City.ToUpper(), theShipToAddress.State.ToUpper(), theShipToAddress.PostalCode)
            };
        }

        protected override void FormatSelectedFromAddress()
        {
            // Falls back to the contact name when there is no company name, so the first sender
            // line is never taken from an empty company name alone.
            string fromLine = !string.IsNullOrEmpty(theFromAddress.CompanyName) ? theFromAddress.CompanyName : theFromAddress.ContactName;
            shipFromAddressLines.Add(FormatForFromCompanyOrContact(fromLine).ToUpper());
            shipFromAddressLines.Add(FormatForAddress(theFromAddress.AddressLine1).ToUpper());
            shipFromAddressLines.Add(string.Format("{0} {1} {2}",
                FormatForAddress(theFromAddress.City).ToUpper(),
                FormatForAddress(theFromAddress.State).ToUpper(),
                FormatForAddress(theFromAddress.PostalCode).ToUpper()));
        }

        protected override string GetRouteCode()
        {
            // Whatever the name says, the route code is the value returned by this lookup for the
            // post office address and ship date, followed by a suffix.
            string destinationFirstThreeZipCode = Routing.DalsalorRoutes.GetDalsalorRouteCode(
                theShipToAddress.CountryName, theShipToAddress.PostalCode, GetShipDate());

            // Non-machinable parcels and the two sub-classification services get the "X" suffix.
            // Only machinable parcels with neither service get "C".
            if (Zd.DimensionalRestrictions.IsNonMachinableService(service.Abbreviation))
            {
                return string.Format("{0} X", destinationFirstThreeZipCode);
            }

            if (HasSpecialService("Sub-classification Machinable"))
            {
                return string.Format("{0} X", destinationFirstThreeZipCode);
            }

            if (HasSpecialService("Sub-classification Irregular"))
            {
                return string.Format("{0} X", destinationFirstThreeZipCode);
            }

            return string.Format("{0} C", destinationFirstThreeZipCode);
        }

        private Address SelectFinalMileDeliveryAddress()
        {
            var deliveryOffice = Gateways.SurePostFinalMileRepository.GetOptionsByOtherOptions(theConsigneeAddress.PostalCode);
            return new Address()
            {
                AddressType = AddressType.ResidentialAddress,
                CompanyName = string.Format("USPS {0}", deliveryOffice.FacilityType),
                AddressLine1 = deliveryOffice.Address,
                City = deliveryOffice.City,
                State = deliveryOffice.State,
                PostalCode = this.FormatZipCodeForAddressLine(deliveryOffice.PostalCode2),
            };
        }

        private string FormatZipCodeForAddressLine(string zip)
        {
            if (!string.IsNullOrEmpty(zip))
            {
                var justDigits = App.Shipping.Support.ShipmentHelpers.fe(zip);
                // Only a 9-digit ZIP+4 is rewritten, for example "123456789" becomes "12345-6789".
                // Other values are returned as given, including non-digit characters.
                if (justDigits.Length == 9)
                {
                    // Insert the '-' after the 5th character.
                    return justDigits.Insert(5, "-");
                }
            }

            return zip;
        }

        private void FormatConsigneeAddressLines()
        {
            consigneeAddressLines.Add(FormatForAddress(GetConsigneeAddressLine1()));
            consigneeAddressLines.Add(FormatForAddress(theConsigneeAddress.AddressLine1));

            // Exactly one of AddressLine2 or AddressLine3 is added: line 3 only when line 2 is
            // empty. This keeps the block within the four consignee slots.
            if (!string.IsNullOrEmpty(theConsigneeAddress.AddressLine2))
            {
                consigneeAddressLines.Add(FormatForAddress(theConsigneeAddress.AddressLine2));
            }

            // Reaching this line means AddressLine2 was empty, so AddressLine3 fills that slot.
            if (string.IsNullOrEmpty(theConsigneeAddress.AddressLine2))
            {
                consigneeAddressLines.Add(FormatForAddress(theConsigneeAddress.AddressLine3));
            }

            consigneeAddressLines.Add(string.Format("{0} {1} {2}", theConsigneeAddress.City.ToUpper(), theConsigneeAddress.State.ToUpper(), theConsigneeAddress.PostalCode.ToUpper()));
            // Empty lines are dropped so the later ConsigneeAddressN slots move up with no blank
            // lines. Slots beyond the list length print as empty.
            consigneeAddressLines.RemoveAll(x => string.IsNullOrEmpty(x));
        }

        private string GetConsigneeAddressLine1()
        {
            // The consignee line prefers the person's name over the company, which is the reverse
            // of the sender line.
            if (!string.IsNullOrEmpty(theConsigneeAddress.ContactName))
            {
                return theConsigneeAddress.ContactName;
            }
            else
            {
                return theConsigneeAddress.CompanyName;
            }
        }

        private bool AccountStatusWasTest => accountWasTestModeField;

        private bool ConfigInTestMode
        {
            get
            {
                // Only a value equal to "True", in any letter case, turns test mode on. A missing
                // or other value leaves it off.
                var testMode = ConfigurationManager.AppSettings["DalsalorSurePostTestMode"];
                if (string.IsNullOrEmpty(testMode))
                {
                    return false;
                }

                return testMode.Equals(bool.TrueString, StringComparison.InvariantCultureIgnoreCase);
            }
        }

        /// <summary>
        /// Either the config switch or a tracking number marked as test is enough to print the TEST
        /// overlay.
        /// </summary>
        private bool PrintLabelTestMode => this.ConfigInTestMode || this.AccountStatusWasTest;

        #region Lines
        /// <summary>
        /// ^LRN turns label reverse off for this field only. The text sits above the tracking
        /// barcode, at the {TestLabel} slot.
        /// </summary>
        public string TestLabel => this.PrintLabelTestMode ? "^LRN^FT225,690^A0N,136,136^FDTEST^FS" : string.Empty;

        public override string CN22
        {
            get
            {
                // A customs form is added only for states this check accepts. PR and VI are
                // excluded even when it accepts them.
                if (RatingLookups.CountryLookup.RegionCodes.UsStateCodes.IsMilitaryOrTerritory(theConsigneeAddress.State))
                {
                    if (theConsigneeAddress.State.Equals("PR", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return string.Empty;
                    }

                    if (theConsigneeAddress.State.Equals("VI", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return string.Empty;
                    }

                    return new SurepostCn22(Shipment, Package, theConsigneeAddress, theFromAddress).ZPLBuildCn22FormLabel();
                }

                return string.Empty;
            }
        }

        public string ConsigneeAddress1 => consigneeAddressLines.Count < 1 ? string.Empty : consigneeAddressLines.ElementAt(0);

        public string ConsigneeAddress2 => consigneeAddressLines.Count < 2 ? string.Empty : consigneeAddressLines.ElementAt(1);

        public string ConsigneeAddress3 => consigneeAddressLines.Count < 3 ? string.Empty : consigneeAddressLines.ElementAt(2);

        public string ConsigneeAddress4 => consigneeAddressLines.Count < 4 ? string.Empty : consigneeAddressLines.ElementAt(3);

        public string Endorsement
        {
            get
            {
                // The first accessorial in the fixed order that the shipment has wins. The default
                // endorsement applies when none is present.
                foreach (var accessorial in Zd.DimensionalRestrictions.GetEndorsements())
                {
                    if (HasSpecialService(accessorial))
                    {
                        return accessorial;
                    }
                }

                return Zd.DimensionalRestrictions.RequiredAccessorialNames.DefaultEndorsement;
            }
        }

        public string MailClass
        {
            get
            {
                if (this.usps_stc == "001")
                {
                    return "USPS GROUND ADVANTAGE";
                }

                if (this.usps_stc == "346")
                {
                    return "USPS GROUND ADVANTAGE";
                }

                if (service.IsUspsMediaMail)
                {
                    return "PRSRT MEDIA MAIL";
                }

                if (service.IsUspsBoundPrintedMatter)
                {
                    return "PRSRT BPM";
                }

                // Codes other than "001" and "346", and other services, leave the mail-class line
                // blank in the indicia box.
                return "";
            }
        }

        public string UspsServiceIcon
        {
            get
            {
                // For code "346" the left box shows a large "G". Otherwise the box is filled with
                // a solid block of the same size.
                if (this.usps_stc == "346")
                {
                    return "^FO10,745^FB80,10,0,C^A0N,90,100^FDG\\&^FS";
                }

                return "^FO10,725^GB,,110^FS";
            }
        }

        public string ServiceBanner
        {
            get
            {
                if (this.usps_stc == "001")
                {
                    return "USPS GROUND ADVANTAGE";
                }

                if (this.usps_stc == "346")
                {
                    return "USPS GROUND ADVANTAGE";
                }

                if (service.IsUspsMediaMail)
                {
                    return "USPS PRST MEDIA MAIL";
                }

                if (service.IsUspsBoundPrintedMatter)
                {
                    return "USPS PRESORTED BPM";
                }

                // Both branches give the same banner, so Parcel Select is the fallback whether or
                // not the parcel is machinable.
                if (!Zd.DimensionalRestrictions.IsNonMachinableService(service.Abbreviation))
                {
                    return "USPS PARCEL SELECT";
                }

                return "USPS PARCEL SELECT";
            }
        }

        /// <summary>
        /// Throws if the tracking number has fewer than 8 characters. The two halves feed the
        /// DataMatrix and Code 128 fields, which each put an FNC1 or &gt;8 marker before their
        /// half.
        /// </summary>
        public string MachineBarcodeI => uspsTrackingNumber.Substring(0, 8);

        public string MachineBarcodeII => uspsTrackingNumber.Substring(8, uspsTrackingNumber.Length - 8);

        public string DeliveryConfirmationNumber
        {
            get
            {
                // A null or empty tracking number is passed through unchanged.
                if (string.IsNullOrEmpty(this.uspsTrackingNumber))
                {
                    return this.uspsTrackingNumber;
                }

                var dcn = " ";
                // Skips the first 8 characters and groups the rest in fours. Each insert shifts
                // the later positions by one, so the indexes step by 5 (4, 9, 14, ...). Example: a
                // 22-character rest becomes "XXXX XXXX XXXX XXXX XXXX XX". InsertAt stops grouping
                // once the text is shorter than the index.
                var builder = new StringBuilder(this.uspsTrackingNumber.Substring(8));               
                InsertAt(builder, 4, dcn);
                InsertAt(builder, 9, dcn);
                InsertAt(builder, 14, dcn);
                InsertAt(builder, 19, dcn);
                InsertAt(builder, 24, dcn);
                InsertAt(builder, 29, dcn);
                return builder.ToString();
            }
        }

        private static void InsertAt(StringBuilder buffer, int index, string value)
        {
            if (buffer == null)
                return;
            // Does nothing when the index is past the end, so shorter numbers simply get fewer
            // spaces.
            if (buffer.Length < index)
                return;
            buffer.Insert(index, value);
        }

        private static string PadCenterUnevenLeft(string s, int width, char c)
        {
            // Adds half of the padding on the right (rounded down) and the rest on the left.
            // Example: "AB" at width 5 gives one fill char on the right and two on the left.
            if ((s == null) || (width <= s.Length)) return s;
            int num1 = width - s.Length;
            return s.PadRight(s.Length + (num1 / 2), c).PadLeft(width, c);
        }

        private string SelectUspsStcFromImpb(string impbTrackingNumber)
        {
            if (!string.IsNullOrEmpty(impbTrackingNumber))
            {
                // Reads 3 characters starting at index 10, so a tracking number needs at least 13
                // characters. The check demands 14 or more, and anything shorter gives an empty
                // code. Example: "9205590XXX346..." yields "346".
                if (this.uspsTrackingNumber.Length > 13)
                {
                    // The value feeds MailClass, ServiceBanner and UspsServiceIcon, which compare
                    // it to "001" and "346".
                    return uspsTrackingNumber.Substring(Convert.ToInt32(10), Convert.ToInt32(3));
                }
            }

            return string.Empty;
        }

        #endregion
    }
}
