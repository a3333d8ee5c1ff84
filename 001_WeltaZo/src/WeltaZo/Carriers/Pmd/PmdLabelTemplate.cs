/*
 * Renders one package's label as ZPL text. The constructor copies addresses, dates, weight,
 * tracking and route data from the shipment and package, and finds extra services through a
 * ShipmentReferenceLookup. Account properties can then replace the shipper reference and fill
 * three label reference lines. ReadLabelTemplate later builds one ^XA…^XZ format from those public
 * properties and the computed label properties, so changing a property between the two calls
 * changes the printed label. The delivery note is wrapped over three lines by TrimToLength.
 */
using WeltaZo.Carriers.Pmd;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace WeltaZo.Carriers.Pmd
{
    internal class PmdLabelTemplate
    {
        public PmdLabelTemplate(Shipment shipment, Package package)
        {
            // The lookup must be stored first, because GetServiceName, which this constructor
            // calls further down, queries it for the Saturday service.
            _packageResult = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);

            FromCompanyName = shipment.ShipmentInfo.ShipFromAddress.CompanyName;
            FromAddress1 = shipment.ShipmentInfo.ShipFromAddress.AddressLine1;
            FromAddress2 = shipment.ShipmentInfo.ShipFromAddress.AddressLine2;
            FromCity = shipment.ShipmentInfo.ShipFromAddress.City;
            FromState = shipment.ShipmentInfo.ShipFromAddress.State;
            FromZip = shipment.ShipmentInfo.ShipFromAddress.PostalCode;
            FromPhone = shipment.ShipmentInfo.ShipFromAddress.PhoneNumber;

            ToCompanyName = shipment.ShipmentInfo.ShipToAddress.CompanyName;
            ToContactName = shipment.ShipmentInfo.ShipToAddress.ContactName;
            ToAddress1 = shipment.ShipmentInfo.ShipToAddress.AddressLine1;
            ToAddress2 = shipment.ShipmentInfo.ShipToAddress.AddressLine2;
            ToAddress3 = shipment.ShipmentInfo.ShipToAddress.AddressLine3;
            ToCity = shipment.ShipmentInfo.ShipToAddress.City;
            ToState = shipment.ShipmentInfo.ShipToAddress.State;
            ToZip = shipment.ShipmentInfo.ShipToAddress.PostalCode;
            ToPhone = shipment.ShipmentInfo.ShipToAddress.PhoneNumber;

            // Only the date part is kept. ShipDateLabel prints it as month/day/year.
            ShipDate = package.ShipDateTime.Date;
            PackageNumber = package.PackageIdentifier.PackageNumber;
            PackageCount = shipment.ShipmentInfo.PackageCountForLabels;
            ActualWeight = package.ActualWeight;

            // The order number is the default shipper reference. A non-blank value from the
            // account's configured field replaces it below.
            ConvenienceReferenceField = shipment.ShipmentInfo.ShipmentIdentifier.OrderNumber;
            TrackingNumber = package.ShipResult.TrackingNumber;
            ServiceName = GetServiceName(shipment.ShipmentInfo.ShipResult.ShippingService.ServiceTypeCode);
            ZoneCode = shipment.ShipmentInfo.ShipResult.RouteCode;

            // Services are matched by their name. When no entry matches, the related property
            // keeps its default: false, null or 0.
            Signature = _packageResult.ContainsName("Signature Required");
            App.Shipping.Support.ReferenceValue deliveryNoteService = _packageResult.FindByName("Delivery Note");
            if (null != deliveryNoteService)
            {
                // The note text is taken from the reference's third value, and ReadLabelTemplate
                // wraps it over three lines.
                DeliveryNote = deliveryNoteService.ThirdValue;
            }

            App.Shipping.Support.ReferenceValue codService = _packageResult.FindByName("Collect On Delivery");
            if (null != codService)
            {
                decimal amount;
                // An amount that does not parse leaves CollectOnDeliveryAmount at 0, and
                // CollectOnDeliveryLabel then prints nothing.
                if (decimal.TryParse(codService.Amount, out amount))
                {
                    CollectOnDeliveryAmount = amount;
                }
            }

            // "Shipment Information Fields" options
            PmdAccountProperties accountProperties = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount).AccountProperties.Item as PmdAccountProperties;
            // When the properties are missing or of another type, no reference value is set. The
            // label reference properties stay null and TextAndDataString prints empty lines for
            // them.
            if (accountProperties != null)
            {
                // "Conevenience Reference Field" option
                string sConvenienceReferenceField = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.ReferenceField1);

                // overwrite with the assigned value only if not empty
                if(!string.IsNullOrWhiteSpace(sConvenienceReferenceField))
                {
                    ConvenienceReferenceField = sConvenienceReferenceField;
                }

                // "Label Reference 1" options
                LabelReference1Text = accountProperties.LabelRef1Text;
                // Each reference line pairs fixed caption text with a value taken from the
                // shipment or package by the field the account names.
                LabelReference1Field = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.LabelRef1Field);

                // "Label Reference 2" options
                LabelReference2Text = accountProperties.LabelRef2Text;
                LabelReference2Field = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.LabelRef2Field);

                // "Label Reference 3" options
                LabelReference3Text = accountProperties.LabelRef3Text;
                LabelReference3Field = App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.LabelRef3Field);
            }

        }

        /// <summary>
        /// The layout is fixed. ^FO sets an x,y origin in printer dots, ^A0N picks the scalable
        /// font with height and width, ^FD…^FS holds the text, and ^GB with zero height and
        /// thickness 10 draws each horizontal rule 760 dots wide.
        /// </summary>
        public virtual string ReadLabelTemplate()
        {
            // The from block is top-aligned and the ship-to block bottom-aligned, because the two
            // helpers pad at opposite ends. Only indices 0 to 3 of each array are printed.
            string[] sFromStrings = AssembleFromStringArray(FromCompanyName, FromAddressStreetLine, FromAddressCityLine, FromPhone);
            string[] sToStrings = AssembleToStringArray(ToAddressCompanyLine, ToAddressStreetLine, ToAddressCityLine, ToPhone);

            // Each call takes at most 65 characters and passes the rest to the next call. Anything
            // left after the third line is not printed.
            LabelReferenceSegment dcLine1 = TrimToLength(DeliveryNoteCollectionLocationLine, 65);
            string sLine1 = dcLine1.StringSegment;

            LabelReferenceSegment dcLine2 = TrimToLength(dcLine1.ExtraContent, 65);
            string sLine2 = dcLine2.StringSegment;
            string sLine3 = TrimToLength(dcLine2.ExtraContent, 65).StringSegment;

            StringBuilder sb = new StringBuilder();

            // ^XA opens the label format and ^LH sets the label home to the top-left corner. The
            // closing ^LH0,0^XZ resets the home and ends the format.
            sb.Append("^XA^LH000,00");

            sb.AppendFormat("^FO040,0020^A0N,26,26^FD{0}^FS", sFromStrings[0]);
            sb.AppendFormat("^FO040,0050^A0N,26,26^FD{0}^FS", sFromStrings[1]);
            sb.AppendFormat("^FO040,0080^A0N,26,26^FD{0}^FS", sFromStrings[2]);
            sb.AppendFormat("^FO040,0110^A0N,26,26^FD{0}^FS", sFromStrings[3]);

            sb.AppendFormat("^FO500,0020^A0N,26,26^FDDate: {0}^FS", ShipDateLabel);
            sb.Append("^FO500,0050^A0N,26,26^FDDelivered By:^FS");
            sb.Append("^FO500,0080^A0N,26,26^FDCalteVia Delivery, Inc^FS");
            sb.Append("^FO500,0110^A0N,26,26^FD(555) 010-0199^FS");

            // Horizontal line
            sb.Append("^FO030,0140^GB760,0,10^FS");

            sb.AppendFormat("^FO040,0165^A0N,50,50^FD{0}^FS", ServiceName);

            sb.AppendFormat("^FO040,0215^A0N,50,50^FD{0}^FS", CollectOnDeliveryLabel);

            // PackageNumber is shown against PackageCountForLabels, for example "Pieces: 2 of 3".
            sb.AppendFormat("^FO500,0165^A0N,36,36^FDPieces: {0} of {1}^FS", PackageNumber, PackageCount);

            sb.AppendFormat("^FO500,0215^A0N,36,36^FDWeight: {0}^FS", ActualWeightLabel);

            // Horizontal line
            sb.Append("^FO030,0265^GB760,0,10^FS");

            // TO
            sb.Append("^FO030,0285^A0N,30,30^FDSHIP TO:^FS");
            sb.AppendFormat("^FO030,0320^A0N,46,46^FD{0}^FS", sToStrings[0]);
            sb.AppendFormat("^FO030,0365^A0N,46,46^FD{0}^FS", sToStrings[1]);
            sb.AppendFormat("^FO030,0410^A0N,46,46^FD{0}^FS", sToStrings[2]);
            sb.AppendFormat("^FO030,0455^A0N,46,46^FD{0}^FS", sToStrings[3]);

            sb.AppendFormat("^FO030,0545^A0N,46,46^FDZone: {0}^FS", ZoneCode);

            // Horizontal line
            sb.Append("^FO030,0590^GB760,0,10^FS");

            sb.AppendFormat("^FO480,0615^A0N,30,30^FD{0}^FS", SignatureRequiredLabel);
            sb.Append("^FO030,0615^A0N,30,30^FDShipper Reference:^FS");
            sb.AppendFormat("^FO100,0650^A0N,36,36^FD{0}^FS", ConvenienceReferenceField);

            sb.Append("^FO030,0690^A0N,30,30^FDDelivery Note:^FS");
            sb.AppendFormat("^FO035,0725^A0N,26,26^FD{0}^FS", sLine1);
            sb.AppendFormat("^FO035,0755^A0N,26,26^FD{0}^FS", sLine2);
            sb.AppendFormat("^FO035,0785^A0N,26,26^FD{0}^FS", sLine3);

            // ^BY sets module width 3 and ratio 2.0. ^BCN prints the tracking number as a Code 128
            // barcode 140 dots high with its text line turned off, which is why the number is
            // printed again as text just below.
            sb.AppendFormat("^FO040,0840^BY3,2.0^BCN,140,N,N^FD{0}^FS", TrackingNumber);
            sb.AppendFormat("^FO060,1005^A0N,30,30^FD{0}^FS", TrackingNumber);

            // A reference with no value prints an empty field at its fixed position.
            sb.AppendFormat("^FO040,1080^A0N,20,20^FD{0}^FS", TextAndDataString(LabelReference1Text, LabelReference1Field));
            sb.AppendFormat("^FO040,1100^A0N,20,20^FD{0}^FS", TextAndDataString(LabelReference2Text, LabelReference2Field));
            sb.AppendFormat("^FO040,1120^A0N,20,20^FD{0}^FS", TextAndDataString(LabelReference3Text, LabelReference3Field));

            // ZPL code version
            sb.Append("^FO575,1140^ABN,11,07^FDDSE v5.0 Z200dpi 5/17^FS");

            sb.Append("^LH0,0^XZ");

            return sb.ToString();
        }

        /// <summary>
        /// Splits the message at regex word boundaries, so words, the spaces between them and
        /// punctuation marks become separate pieces, then rebuilds up to maxLength characters with
        /// single spaces. For "Leave at door." the pieces are "Leave", "at", "door" and ".", and
        /// the result is "Leave at door.", because the lone "." first removes the space before it.
        /// </summary>
        private static LabelReferenceSegment TrimToLength(string message, int maxLength)
        {
            // Null or empty input gives an empty segment with null ExtraContent, so a following
            // wrap call also returns an empty segment.
            if (string.IsNullOrEmpty(message))
            {
                return new LabelReferenceSegment
                {
                    StringSegment = string.Empty
                };
            }

            Regex r = new Regex("\\b");
            StringBuilder sb = new StringBuilder();
            string[] str = r.Split(message);

            for (int i = 0; i < str.Length; i++)
            {
                // Pieces made only of whitespace trim to empty and are skipped, so runs of spaces
                // collapse to one.
                string strTemp = str[i].Trim();

                if (strTemp.Length is 0)
                    continue;

                // The current length already includes the space after the previous word, so a
                // piece fits when it ends at or before maxLength. The first piece that does not
                // fit ends the fill: the else branch returns the built text and joins that piece
                // and all later ones with spaces, and the next call trims those spaces away again.
                if (sb.Length + strTemp.Length <= maxLength)
                {
                    // A single punctuation character attaches to the previous word, because the
                    // trailing space is trimmed before it is appended.
                    if (strTemp.Length is 1 && char.IsPunctuation(strTemp, 0))
                    {
                        sb.TrimEnd().Append(strTemp);
                    }
                    else
                    {
                        sb.Append(strTemp);
                    }

                    // With maxLength 65, a line already 64 characters long gets no space, so an
                    // added space never reaches the limit.
                    if (sb.Length + 1 < maxLength)
                    {
                        sb.Append(" ");
                    }
                }
                else if (i < str.Length)
                {
                    // Grab remaining portion of string
                    return new LabelReferenceSegment
                    {
                        StringSegment = sb.TrimEnd().ToString(),
                        ExtraContent = string.Join(" ", str.Skip(i).ToArray())
                    };
                }
            }

            // Reached when every piece fit. The null ExtraContent makes a following call return an
            // empty segment.
            return new LabelReferenceSegment
            {
                StringSegment = sb.TrimEnd().ToString(),
                ExtraContent = null
            };
        }

        /// <summary>
        /// Keeps the non-empty lines in order and appends empty strings after them, so blank fields
        /// leave no gap at the top. With four non-empty lines, one empty string is added and the
        /// result has five entries.
        /// </summary>
        public string[] AssembleFromStringArray(params string[] lines)
        {
            System.Collections.Generic.List<string> l = new System.Collections.Generic.List<string>();

            foreach (string s in lines)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    l.Add(s);
                }
            }

            for (int i = 0; i < (5 - l.Count); i++)
            {
                l.Add(string.Empty);
            }

            return l.ToArray();
        }

        /// <summary>
        /// Uses the same filtering as AssembleFromStringArray, but inserts the empty strings at the
        /// front, which pushes text to the bottom of the block. With three non-empty lines, one
        /// empty string goes first, so the ship-to text starts on the second row.
        /// </summary>
        public string[] AssembleToStringArray(params string[] lines)
        {
            System.Collections.Generic.List<string> l = new System.Collections.Generic.List<string>();

            foreach (string s in lines)
            {
                if (!string.IsNullOrEmpty(s))
                {
                    l.Add(s);
                }
            }

            for (int i = 0; i < (5 - l.Count); i++)
            {
                l.Insert(0, string.Empty);
            }

            return l.ToArray();
        }

        /// <summary>
        /// The Saturday service takes precedence over the code, so a same-day shipment flagged for
        /// Saturday prints SATURDAY. Any code other than "SD", including null, prints NEXT DAY.
        /// </summary>
        public string GetServiceName(string serviceTypeCode)
        {
            if (_packageResult.ContainsName("Saturday Delivery"))
            {
                return "SATURDAY";   // Saturday Delivery
            }
            else if (serviceTypeCode == "SD")
            {
                return "SAME DAY";  // Same Day
            }

            return "NEXT DAY"; // Next Day
        }

        /// <summary>
        /// When both street lines are set they are trimmed and joined with a comma, so "12 Main St"
        /// and "Suite 4" give "12 Main St, Suite 4". A single line is returned untrimmed, and if
        /// neither is set the result is an empty string.
        /// </summary>
        public string FromAddressStreetLine
        {
            get
            {
                if (!string.IsNullOrEmpty(FromAddress2))
                {
                    if (!string.IsNullOrEmpty(FromAddress1))
                    {
                        return string.Format("{0}, {1}", FromAddress1.Trim(), FromAddress2.Trim());
                    }
                    else
                    {
                        return FromAddress2 ?? string.Empty;
                    }
                }

                return FromAddress1 ?? string.Empty;
            }
        }

        /// <summary>
        /// Applies the same rules as FromAddressStreetLine to the recipient's first two street
        /// lines.
        /// </summary>
        public string ToAddressStreetLine
        {
            get
            {
                if (!string.IsNullOrEmpty(ToAddress2))
                {
                    if (!string.IsNullOrEmpty(ToAddress1))
                    {
                        return string.Format("{0}, {1}", ToAddress1.Trim(), ToAddress2.Trim());
                    }
                    else
                    {
                        return ToAddress2 ?? string.Empty;
                    }
                }

                return ToAddress1 ?? string.Empty;
            }
        }

        /// <summary>
        /// The company comes first, then the contact: company "A" and contact "B" give "A, B".
        /// Either one alone is returned untrimmed.
        /// </summary>
        public string ToAddressCompanyLine
        {
            get
            {
                if (!string.IsNullOrEmpty(ToContactName))
                {
                    if (!string.IsNullOrEmpty(ToCompanyName))
                    {
                        return string.Format("{0}, {1}", ToCompanyName.Trim(), ToContactName.Trim());
                    }
                    else
                    {
                        return ToContactName ?? string.Empty;
                    }
                }

                return ToCompanyName ?? string.Empty;
            }
        }

        /// <summary>
        /// Parts are formatted without null checks, so a missing city or state leaves gaps such as
        /// ", ". This line is therefore never empty and always takes a row in the from block.
        /// </summary>
        public string FromAddressCityLine
        {
            get
            {
                return string.Format("{0}, {1} {2}", FromCity, FromState, FromZip);
            }
        }

        public string ToAddressCityLine
        {
            get
            {
                return string.Format("{0}, {1} {2}", ToCity, ToState, ToZip);
            }
        }

        /// <summary>
        /// The note is passed through unchanged; the three-line wrapping happens in
        /// ReadLabelTemplate.
        /// </summary>
        public string DeliveryNoteCollectionLocationLine
        {
            get
            {
                return DeliveryNote;
            }
        }

        public string SignatureRequiredLabel
        {
            get
            {
                // An empty string keeps the field in place but prints nothing.
                if (!Signature)
                    return String.Empty;
                return "** Signature Required **";
            }
        }

        public string ShipDateLabel
        {
            get
            {
                // In a custom format, "/" is replaced by the current culture's date separator.
                return ShipDate.ToString("MM/dd/yyyy");
            }
        }

        public string CollectOnDeliveryLabel
        {
            get
            {
                // A zero or negative amount, including one that failed to parse, prints no COD
                // line. Otherwise the amount is rounded to cents and shown in the current
                // culture's currency format.
                if (CollectOnDeliveryAmount <= 0.00M)
                    return string.Empty;
                return string.Format("COD: {0:C}", System.Math.Round(CollectOnDeliveryAmount, 2));
            }
        }

        public string ActualWeightLabel
        {
            get
            {
                // Always shows two decimals: 3.456 rounds to 3.46 and 2 prints as 2.00. No unit is
                // added.
                return string.Format("{0:0.00}", System.Math.Round(ActualWeight, 2));
            }
        }

        // Returns a string which concatenates the reference field name and reference field value
        // For example: "Ref1: SOLMEREN"
        public string TextAndDataString(string field, string value)
        {
            // An empty value suppresses the caption as well, so an unused reference prints
            // nothing.
            if (string.IsNullOrEmpty(value))
            {
                return string.Empty;
            }

            return string.Format("{0} {1}", field, value);
        }

        public System.DateTime ShipDate { get; set; }
        public System.Nullable<System.DateTime> DeliveryDate { get; set; }
        public string ConvenienceReferenceField { get; set; }
        public string FromCompanyName { get; set; }
        public string FromContactName { get; set; }
        public string FromAddress1 { get; set; }
        public string FromAddress2 { get; set; }
        public string FromCity { get; set; }
        public string FromState { get; set; }
        public string FromZip { get; set; }
        public string FromPhone { get; set; }
        public decimal ActualWeight { get; set; }
        public int PackageNumber { get; set; }
        public int PackageCount { get; set; }
        public string ServiceName { get; set; }

        public string ToCompanyName { get; set; }
        public string ToContactName { get; set; }
        public string ToPhone { get; set; }
        public string ToAddress1 { get; set; }
        public string ToAddress2 { get; set; }
        public string ToAddress3 { get; set; }
        public string ToCity { get; set; }
        public string ToState { get; set; }
        public string ToZip { get; set; }
        public bool Signature { get; set; }
        public decimal CollectOnDeliveryAmount { get; set; }

        public string ZoneCode { get; set; }
        public string TrackingNumber { get; set; }

        public string LabelReference1Text { get; set; }
        public string LabelReference1Field { get; set; }
        public string LabelReference2Text { get; set; }
        public string LabelReference2Field { get; set; }
        public string LabelReference3Text { get; set; }
        public string LabelReference3Field { get; set; }

        public string DeliveryNote { get; set; }

        /// <summary>
        /// Set once in the constructor and read again by GetServiceName.
        /// </summary>
        public App.Shipping.Support.ShipmentReferenceLookup _packageResult;

        /// <summary>
        /// Result of TrimToLength: the text that fits, plus the leftover for the next line, which
        /// is null when nothing is left.
        /// </summary>
        internal class LabelReferenceSegment
        {
            private string _StringSegment;
            private string _ExtraContent;

            public string StringSegment
            {
                get { return _StringSegment; }
                set { _StringSegment = value; }
            }

            public string ExtraContent
            {
                get { return _ExtraContent; }
                set { _ExtraContent = value; }
            }
        }
    }
}
