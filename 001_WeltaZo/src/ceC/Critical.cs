/*
 * Builds a label-printer command string for one package of a shipment. The constructor reads the
 * package, its shipment, the package's site and that site's account properties once. It turns null
 * text into empty strings, upper-cases it and stores everything in public properties. ApplyFormat
 * then lays those properties out at fixed dot positions between ^XA and ^XZ. Helper methods turn
 * accessorial entries into billing, signature and delivery-estimate text, format ten-digit phone
 * numbers, pad address blocks to five lines and decide which numbered references print.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ceC
{
    /// <summary>
    /// ZPL label for FedEx EU same-day city shipments
    /// </summary>
    class Critical
    {
        #region Constructors

        /// <summary>
        /// Every value is read once here. ApplyFormat uses only the stored properties, so a caller
        /// may adjust them in between. Null address parts become empty strings so the upper-case
        /// calls and the later empty-line filtering need no null checks.
        /// </summary>
        public Critical(WeltaZo.Core.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package)
        {
            // The billing, signature and delivery-estimate helpers below all read this one lookup
            // object, so it is built before any of them run.
            App.Shipping.Support.ShipmentReferenceLookup accessorials = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
            // The site object fetched here is used twice: for the origin address and phone, and
            // later to find the account whose properties choose the reference fields.
            WeltaZo.Integration.Managers.Site location = at.dD.dK.eA(package.PackageIdentifier.SiteName);

            // Origin
            FromPhoneNumber = FormatPhoneNumber(location.SiteAddress.PhoneNumber);
            FromContactName = (location.SiteAddress.ContactName ?? string.Empty).ToUpper();
            FromCompanyName = (location.SiteAddress.CompanyName ?? string.Empty).ToUpper();
            FromAddressLine1 = (location.SiteAddress.AddressLine1 ?? string.Empty).ToUpper();
            FromAddressLine2 = (location.SiteAddress.AddressLine2 ?? string.Empty).ToUpper();
            FromCity = (location.SiteAddress.City ?? string.Empty).ToUpper();
            FromState = (location.SiteAddress.State ?? string.Empty).ToUpper();
            FromPostalCode = (location.SiteAddress.PostalCode ?? string.Empty).ToUpper();
            // .Date drops the time of day. Only the day, month abbreviation and two-digit year are
            // printed.
            ShipDate = package.ShipDateTime.Date;
            ActualWeight = package.ActualWeight;
            PackageLength = package.Length;
            PackageWidth = package.Width;
            PackageHeight = package.Height;

            // Service \ Bill Options
            FirstFormText = GetBillingOption(accessorials);
            
            // Destination
            ToContactName = (shipment.ShipmentInfo.ShipToAddress.ContactName ?? string.Empty).ToUpper();
            ToCompanyName = (shipment.ShipmentInfo.ShipToAddress.CompanyName ?? string.Empty).ToUpper();
            ToAddressLine1 = (shipment.ShipmentInfo.ShipToAddress.AddressLine1 ?? string.Empty).ToUpper();
            ToAddressLine2 = (shipment.ShipmentInfo.ShipToAddress.AddressLine2 ?? string.Empty).ToUpper();
            ToCity = (shipment.ShipmentInfo.ShipToAddress.City ?? string.Empty).ToUpper();
            ToState = (shipment.ShipmentInfo.ShipToAddress.State ?? string.Empty).ToUpper();
            ToPostalCode = (shipment.ShipmentInfo.ShipToAddress.PostalCode ?? string.Empty).ToUpper();
            // The country name is resolved to its two-letter ISO code. ApplyFormat prints it after
            // the state, as STATE-CC, near the bottom right.
            ToCountry = RatingLookups.CountryLookup.ResolveCountry(shipment.ShipmentInfo.ShipToAddress.CountryName, WeltaZo.Integration.DataObjects.Rating.CountryIsoType.Code).IsoAlpha2;
            ToPhoneNumber = FormatPhoneNumber(shipment.ShipmentInfo.ShipToAddress.PhoneNumber);

            // Barcode Info
            ReturnTrackingNumber = package.ShipResult.ReturnTrackingNumber;
            PackageTrackingNumber = package.ShipResult.TrackingNumber;
            MasterTrackingNumber = shipment.ShipmentInfo.ShipResult.MasterTrackingNumber;

            // Numbering
            PackageNumber = package.PackageIdentifier.PackageNumber;
            // This shipment-level count is the second number in the "n of m" line.
            PackageCount = shipment.ShipmentInfo.PackageCountForLabels;

            // Right Column \ Riders
            SignatureOption = GetSignatureOption(accessorials);
            // The estimate text goes through the ServiceEstimates setter, which parses it into a
            // DateTime. Text that does not parse becomes today at midnight.
            ServiceEstimates = GetExpectedDelivery(accessorials);

            // References
            WeltaZo.Integration.DataObjects.Management.Account site = location.GetAccountByIdentifier(shipment.ShipmentInfo.SiteAccount);
            // Reference properties are assigned only when the account exists and its properties
            // are FsdAccountProperties. Otherwise they keep default KeyValuePair values (key 0,
            // null value), and the footer entries then print nothing.
            if (site != null)
            {
                WeltaZo.Integration.DataObjects.Management.FsdAccountProperties props = site.AccountProperties.Item as WeltaZo.Integration.DataObjects.Management.FsdAccountProperties;
                if (props != null)
                {
                    // The integer keys 1 to 5 are the slot numbers GetReferenceString compares
                    // with its running index. They must match the REF-n order that ApplyFormat
                    // walks from 5 down to 1.
                    ClientReference1 = new KeyValuePair<int, string>(1, App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, props.ReferenceField1));
                    ClientReference2 = new KeyValuePair<int, string>(2, App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, props.ReferenceField2));
                    ClientReference3 = new KeyValuePair<int, string>(3, App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, props.ReferenceField3));
                    ClientReference4 = new KeyValuePair<int, string>(4, App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, props.ReferenceField4));
                    FedExReference = new KeyValuePair<int, string>(5, App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, props.ReferenceField5));
                    // Each footer entry pairs a caption from the account properties with the
                    // resolved field value. GetReferenceString skips the entry when the value is
                    // empty.
                    FooterReference1 = new KeyValuePair<string, string>(props.LabelRef1Text, App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, props.LabelRef1Field));
                    FooterReference2 = new KeyValuePair<string, string>(props.LabelRef2Text, App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, props.LabelRef2Field));
                    FooterReference3 = new KeyValuePair<string, string>(props.LabelRef3Text, App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, props.LabelRef3Field));
                }
            }

            // Station
            Station = shipment.ShipmentInfo.ShipResult.RouteCode;
        }

        #endregion

        /// <summary>
        /// Positions are absolute dots from the top left, so the order of appends does not change
        /// the layout. The one exception is the reference calls, which share refIndex and must stay
        /// in sequence.
        /// </summary>
        public string ApplyFormat()
        {
            StringBuilder sb = new StringBuilder();

            // Sender lines are compacted upward: empty parts are dropped and blanks appended, so
            // the first non-empty part lands on the top row at y=68. The combined city line always
            // contains ", ", so it is never dropped, even when city, state and postal code are all
            // empty.
            string[] fromAddress = FilteredStringArray(new string[] { FromContactName, FromCompanyName, FromAddressLine1, FromAddressLine2, string.Format("{0}, {1} {2}", FromCity, FromState, FromPostalCode) });
            string[] toAddress = BeginningPaddedStringArray(ToContactName, ToCompanyName, ToAddressLine1, ToAddressLine2, string.Format("{0}, {1} {2}", ToCity, ToState, ToPostalCode));

            // All Begin with a Header
            sb.Append("^XA");

            // FROM ADDRESS
            sb.AppendFormat("^FO32,50^AdN,0,0^FWN^FH^FDFROM:  {0}^FS", FromPhoneNumber);
            sb.AppendFormat("^FO32,68^AdN,0,0^FWN^FH^FD{0}^FS", fromAddress[0]);
            sb.AppendFormat("^FO32,86^AdN,0,0^FWN^FH^FD{0}^FS", fromAddress[1]);
            sb.AppendFormat("^FO32,104^AdN,0,0^FWN^FH^FD{0}^FS", fromAddress[2]);
            sb.AppendFormat("^FO32,122^AdN,0,0^FWN^FH^FD{0}^FS", fromAddress[3]);
            sb.AppendFormat("^FO32,140^AdN,0,0^FWN^FH^FD{0}^FS", fromAddress[4]);
            // This horizontal rule separates the sender block from the recipient block. The
            // vertical box at x=464 below splits the top band into an address column and a parcel
            // column.
            sb.Append("^FO12,179^GB753,2,2^FS");

            // Parcel Information
            sb.Append("^FO464,48^GB2,130,2^FS");
            // The month abbreviation follows the current culture and is upper-cased after
            // formatting.
            sb.AppendFormat("^FO478,50^AdN,0,0^FWN^FH^FDSHIP DATE: {0}^FS", ShipDate.ToString("ddMMMyy").ToUpper());
            // Weight and dimensions use default ToString formatting, so the decimal weight keeps
            // whatever scale it was stored with, and no units are printed.
            sb.AppendFormat("^FO478,68^AdN,0,0^FWN^FH^FDACTWGT: {0}^FS", ActualWeight.ToString());
            sb.AppendFormat("^FO478,86^AdN,0,0^FWN^FH^FDDIMS: {0} * {1} * {2}^FS", PackageLength.ToString(), PackageWidth.ToString(), PackageHeight.ToString());
            sb.AppendFormat("^FO478,115^AdN,0,0^FWN^FH^FD{0}^FS", FirstFormText);

            // TO ADDRESS
            sb.Append("^FO8,191^A0N,21,21^FWN^FH^FDTO^FS");
            sb.AppendFormat("^FO37,189^A0N,38,38^FWN^FH^FD{0}^FS", toAddress[0]);
            sb.AppendFormat("^FO37,231^A0N,38,38^FWN^FH^FD{0}^FS", toAddress[1]);
            sb.AppendFormat("^FO37,273^A0N,38,38^FWN^FH^FD{0}^FS", toAddress[2]);
            sb.AppendFormat("^FO37,315^A0N,38,38^FWN^FH^FD{0}^FS", toAddress[3]);
            sb.AppendFormat("^FO37,357^A0N,43,40^FWN^FH^FD{0}^FS", toAddress[4]);
            sb.AppendFormat("^FO37,399^A0N,21,21^FWN^FH^FD{0}^FS", ToPhoneNumber);

            // Footer Reference Info
            int refIndex = 5;
            // The five calls run top to bottom, so references are evaluated 5, 4, 3, 2, 1 as
            // GetReferenceString requires. On the label, slot 5 prints on the upper line, and the
            // other slots alternate between the right column at x=428 and the left column at x=37.
            sb.AppendFormat("^FO328,404^AbN,11,7^FWN^FH^FD{0}^FS", GetReferenceString(FedExReference, refIndex, out refIndex));
            sb.AppendFormat("^FO428,418^AbN,11,7^FWN^FH^FD{0}^FS", GetReferenceString(ClientReference4, refIndex, out refIndex));
            sb.AppendFormat("^FO37,418^AbN,11,7^FWN^FH^FD{0}^FS", GetReferenceString(ClientReference3, refIndex, out refIndex));
            sb.AppendFormat("^FO428,432^AbN,11,7^FWN^FH^FD{0}^FS", GetReferenceString(ClientReference2, refIndex, out refIndex));
            sb.AppendFormat("^FO37,432^AbN,11,7^FWN^FH^FD{0}^FS", GetReferenceString(ClientReference1, refIndex, out refIndex));
            sb.Append("^FO12,445^GB777,2,2^FS");

            // Barcode
            sb.AppendFormat("^FO37,480^BQ,2,6^FDQM,A{0}^FS", ReturnTrackingNumber);
            // The return tracking number encoded in the QR code above is repeated here as readable
            // text.
            sb.AppendFormat("^FO37,700^A0N,24,24^FWN^FH^FD{0}^FS", ReturnTrackingNumber);

            // Right Label
            sb.Append("^FO652,489^A0N,43,58^FWN^FH^FDFedEx^FS");
            sb.Append("^FO708,528^A0N,19,26^FWN^FH^FDOffice^FS");

            // A large letter O inside the thick-bordered box drawn next forms the mark in the
            // right column.
            sb.Append("^FO678,569^A0N,128,137^FWN^FH^FDO^FS");
            sb.Append("^FO662,551^GB110,132,10^FS");

            // System ID Stuff
            sb.Append("^FO12,734^GB777,2,2^FS");
            // The 0000 format pads both numbers to four digits, so package 3 of 12 prints as 0003
            // of 0012.
            sb.AppendFormat("^FO100,760^A0N,24,24^FWN^FH^FD{0:0000} of {1:0000}^FS", PackageNumber, PackageCount);
            sb.Append("^FO30,791^A0N,24,24^FWN^FH^FDTRK#^FS");
            sb.AppendFormat("^FO95,791^A0N,40,40^FWN^FH^FD{0}^FS", PackageTrackingNumber);
            sb.AppendFormat("^FO30,865^A0N,30,30^FWN^FH^FDMstr# {0}^FS", MasterTrackingNumber);

            // This block is 550 dots wide from x=230, and the blocks below are 400 dots wide from
            // x=380. All are right-justified and end at x=780, so their right edges line up.
            sb.AppendFormat("^FO230,750^A0N,40,40^FWN^FH^FB550,,,R,^FD{0}^FS", ServiceEstimates);
            sb.Append("^FO380,800^A0N,40,40^FWN^FH^FB400,,,R,^FDSAMEDAY CITY^FS");
            sb.AppendFormat("^FO380,850^A0N,40,40^FWN^FH^FB400,,,R,^FD{0}^FS", SignatureOption);
            sb.AppendFormat("^FO380,900^A0N,46,46^FWN^FH^FB400,,,R,^FD{0}^FS", ToPostalCode);
            // Prints as STATE-CC; for example, state AB with country DE gives AB-DE. An empty
            // state leaves a leading dash.
            sb.AppendFormat("^FO550,960^A0N,24,24^FWN^FH^FD{0}-{1}^FS", ToState, ToCountry);

            // Reference Info
            sb.AppendFormat("^FO37,1100^A0N,24,24^FWN^FH^FD{0}^FS", GetReferenceString(FooterReference1));
            // Footer references sit on fixed 24-dot rows from y=1100. An empty value leaves its
            // row blank rather than moving the next one up.
            sb.AppendFormat("^FO37,1124^A0N,24,24^FWN^FH^FD{0}^FS", GetReferenceString(FooterReference2));
            sb.AppendFormat("^FO37,1148^A0N,24,24^FWN^FH^FD{0}^FS", GetReferenceString(FooterReference3));
            sb.Append("^FO553,1042^GB220,132,10^FS");
            // The route code is centred in a 260-dot block placed over the 220-dot box drawn just
            // before it.
            sb.AppendFormat("^FO553,1060^A0N,128,137^FWN^FH^FB260,,,C,^FD{0}^FS", Station);

            // End of the Label
            sb.Append("^XZ");

            return sb.ToString();
        }

        /// <summary>
        /// Returns "caption value", or empty when the value is missing. A null caption prints as
        /// nothing and leaves a leading space. Example: caption PO: with value 1234 gives "PO:
        /// 1234".
        /// </summary>
        protected string GetReferenceString(KeyValuePair<string, string> pair)
        {
            if (string.IsNullOrEmpty(pair.Value))
            {
                return string.Empty;
            }

            return string.Format("{0} {1}", pair.Key, pair.Value);
        }

        /// <summary>
        /// Calls must run in the order 5, 4, 3, 2, 1, whatever their position on the label. While
        /// every reference seen so far is empty, the index drops to one below the empty key and
        /// that slot prints nothing. Once a reference has a value, the index stops moving, so later
        /// empty references still print their label. Example: 5 empty gives 4, 4 empty gives 3, 3 =
        /// "SOLMEREN" prints "REF-3:SOLMEREN" and keeps 3, then 2 empty prints "REF-2:".
        /// </summary>
        protected string GetReferenceString(KeyValuePair<int, string> pair, int currentRef, out int newRef)
        {
            // They start at 5 and go down to '1'.
            if (currentRef <= pair.Key && string.IsNullOrEmpty(pair.Value))
            {
                newRef = pair.Key - 1;
                return string.Empty;
            }
            newRef = currentRef;
            return string.Format("REF-{0}:{1}", pair.Key, pair.Value);
        }

        /// <summary>
        /// Returns the third value of the "Service Estimates" accessorial. Without that entry it
        /// falls back to today's date as text, which the ServiceEstimates setter parses back to
        /// today at midnight.
        /// </summary>
        public string GetExpectedDelivery(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            App.Shipping.Support.ReferenceValue acc = accessorials.FindByName("Service Estimates");
            if (acc != null)
            {
                return acc.ThirdValue;
            }

            return DateTime.Today.ToString();
        }

        /// <summary>
        /// Only the option values R and T, compared case-insensitively, change the text. Any other
        /// value, or no "Billing Options" entry at all, gives BILL SENDER.
        /// </summary>
        public string GetBillingOption(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            App.Shipping.Support.ReferenceValue billing = accessorials.FindByName("Billing Options");
            if (billing != null)
            {
                if (billing.OptionValue.Equals("R", StringComparison.InvariantCultureIgnoreCase))
                {
                    return "BILL RECIPIENT";
                }
                else if (billing.OptionValue.Equals("T", StringComparison.InvariantCultureIgnoreCase))
                {
                    return "BILL THIRD PARTY";
                }
            }

            return "BILL SENDER";
        }

        /// <summary>
        /// The checks run in a fixed priority order and the first name found wins. A shipment
        /// carrying both "No Signature Required" and "Adult Signature Required" gets the first
        /// result. With none of the four names present, it returns the same value as the
        /// no-signature case.
        /// </summary>
        public string GetSignatureOption(App.Shipping.Support.ShipmentReferenceLookup accessorials)
        {
            if (accessorials.ContainsName("No Signature Required"))
            {
                return WeltaZo.Carriers.Fsd.RecipientTypes.Sender;
            }

            if (accessorials.ContainsName("Adult Signature Required"))
            {
                return WeltaZo.Carriers.Fsd.RecipientTypes.AccountManager;
            }

            if (accessorials.ContainsName("Indirect Signature Required"))
            {
                return WeltaZo.Carriers.Fsd.RecipientTypes.ImmediateSupervisor;
            }

            if (accessorials.ContainsName("Direct Signature Required"))
            {
                return WeltaZo.Carriers.Fsd.RecipientTypes.DepartmentSupervisor;
            }

            return WeltaZo.Carriers.Fsd.RecipientTypes.Sender;
        }

        /// <summary>
        /// Reformats only input that is exactly ten characters long once spaces, dots and dashes
        /// are removed. Anything else comes back unchanged, and null or empty becomes empty.
        /// </summary>
        protected string FormatPhoneNumber(string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber))
            {
                return string.Empty;
            }

            // only apply formatting if phone might be a phone number
            if (!string.IsNullOrEmpty(phoneNumber) && phoneNumber.Length > 9 && new System.Text.RegularExpressions.Regex(@"[0-9 .-]+").IsMatch(phoneNumber))
            {
                // get rid of separator characters
                string numberOnly = phoneNumber.Replace(" ", string.Empty).Replace(".", string.Empty).Replace("-", string.Empty);
                
                // Example: 012.345.6789 strips to 0123456789, gets a dash at index 6 (012345-6789)
                // and then at index 3, giving 012-345-6789. Inserting at 6 first leaves index 3
                // where it was; the reverse order would shift the second dash.
                if (numberOnly.Length == 10)
                {
                    // insert the needed dashes to format the string
                    return numberOnly.Insert(6, "-").Insert(3, "-");
                }
            }

            // The regex is not anchored, so any string containing a digit, space, dot or dash
            // passes it. Input such as (012) 345-6789 keeps its parentheses after stripping, so
            // its length is 12 and it is returned as given.
            return phoneNumber;
        }

        private string[] BeginningPaddedStringArray(string contact, string company, string one, string two, string citystatezip)
        {
            List<string> rawValues = new List<string>
            {
                contact,
                company,
                one,
                two,
                citystatezip,
            };

            List<string> filteredValues = rawValues.Where(x => !string.IsNullOrEmpty(x)).ToList();
            // pads is the number of entries dropped. Inserting that many blanks at index 0
            // restores the length of five that ApplyFormat indexes up to [4].
            int pads = rawValues.Count - filteredValues.Count;
            if (pads > 0)
            {
                for (int i = 0; i < pads; i++)
                {
                    filteredValues.Insert(0, string.Empty);
                }
            }
            return filteredValues.ToArray();
        }

        /// <summary>
        /// Filters the same way as BeginningPaddedStringArray but appends the blanks at the end, so
        /// the result keeps the input length. A null argument yields an empty array.
        /// </summary>
        private string[] FilteredStringArray(params string[] values)
        {
            List<string> rawValues = new List<string>();
            if (values != null)
            {
                rawValues = values.ToList();
            }
            List<string> filteredValues = rawValues.Where(x => !string.IsNullOrEmpty(x)).ToList();
            int pads = rawValues.Count - filteredValues.Count;
            if (pads > 0)
            {
                for (int i = 0; i < pads; i++)
                {
                    filteredValues.Add(string.Empty);
                }
            }
            return filteredValues.ToArray();
        }

        #region Public Properties

        public string FromPhoneNumber { get; set; }
        public string FromContactName { get; set; }
        public string FromCompanyName { get; set; }
        public string FromAddressLine1 { get; set; }
        public string FromAddressLine2 { get; set; }
        public string FromCity { get; set; }
        public string FromState { get; set; }
        public string FromPostalCode { get; set; }
        public DateTime ShipDate { get; set; }

        public decimal ActualWeight { get; set; }
        public int PackageLength { get; set; }
        public int PackageWidth { get; set; }
        public int PackageHeight { get; set; }

        public string FirstFormText { get; set; }
        
        public string ToContactName { get; set; }
        public string ToCompanyName { get; set; }
        public string ToAddressLine1 { get; set; }
        public string ToAddressLine2 { get; set; }
        public string ToCity { get; set; }
        public string ToState { get; set; }
        public string ToPostalCode { get; set; }
        public string ToCountry { get; set; }
        public string ToPhoneNumber { get; set; }

        /// <summary>
        /// The integer key is the slot number GetReferenceString compares with the running index;
        /// the value is the resolved field text.
        /// </summary>
        public KeyValuePair<int, string> ClientReference1 { get; set; }
        public KeyValuePair<int, string> ClientReference2 { get; set; }
        public KeyValuePair<int, string> ClientReference3 { get; set; }
        public KeyValuePair<int, string> ClientReference4 { get; set; }

        public KeyValuePair<int, string> FedExReference { get; set; }

        /// <summary>
        /// The key is the caption printed before the value. An empty value leaves the footer row
        /// blank.
        /// </summary>
        public KeyValuePair<string, string> FooterReference1 { get; set; }
        public KeyValuePair<string, string> FooterReference2 { get; set; }
        public KeyValuePair<string, string> FooterReference3 { get; set; }

        public string ReturnTrackingNumber { get; set; }
        public string Station { get; set; }

        public int PackageNumber { get; set; }
        public int PackageCount { get; set; }

        public string PackageTrackingNumber { get; set; }
        public string MasterTrackingNumber { get; set; }

        public string SignatureOption { get; set; }

        /// <summary>
        /// Stores a parsed DateTime, not the text it was given. The setter parses with the current
        /// culture and falls back to today at midnight on null or unparseable input. The getter
        /// re-renders the value as upper-case weekday, day, month abbreviation and 12-hour time, so
        /// the fallback ends in 12:00 AM.
        /// </summary>
        public string ServiceEstimates
        {
            get
            {
                return DeliveryTimestamp.ToString("ddd - dd MMM h:mm tt").ToUpper();
            }
            set
            {
                DateTime parsed;
                if (value == null || !DateTime.TryParse(value, out parsed))
                {
                    parsed = DateTime.Today;
                }
                DeliveryTimestamp = parsed;
            }
        }

        /// <summary>
        /// Backing value for ServiceEstimates; only that property's setter writes it.
        /// </summary>
        private DateTime DeliveryTimestamp { get; set; }
        #endregion
    }
}
