using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using WeltaZo.Carriers.Umi.Label;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Carriers.Umi.Label.ShippingLabel;
#endif

namespace WeltaZo.Carriers.Umi.Label
{
    public class AddressLines
    {
        private List<string> address = new List<string>();

        public AddressLines(string company, string contact, string address1, string address2, string address3, string city, string state, string zip, string country)
        {
            address.Add(company);
            address.Add(contact);
            address.Add(address1);
            address.Add(address2);
            address.Add(address3);
            address.Add(string.Format("{0} {1} {2}", city, state, zip));
            address.Add(country);
            // Blank or null parts are dropped so the remaining lines move up. The city/state/zip
            // line is never blank, even when all three are empty, because it always holds the two
            // separating spaces.
            address.RemoveAll(x => string.IsNullOrEmpty(x));
        }

        /// <summary>
        /// LineN returns the Nth non-empty part, or an empty string when fewer parts remain, so the
        /// label never needs to check the count.
        /// </summary>
        public string Line1
        {
            get { return address.Count > 0 ? address.ElementAt(0) : string.Empty; }
        }
        public string Line2
        {
            get { return address.Count > 1 ? address.ElementAt(1) : string.Empty; }
        }
        public string Line3
        {
            get { return address.Count > 2 ? address.ElementAt(2) : string.Empty; }
        }
        public string Line4
        {
            get { return address.Count > 3 ? address.ElementAt(3) : string.Empty; }
        }
        public string Line5
        {
            get { return address.Count > 4 ? address.ElementAt(4) : string.Empty; }
        }
        public string Line6
        {
            get { return address.Count > 5 ? address.ElementAt(5) : string.Empty; }
        }
        public string Line7
        {
            get { return address.Count > 6 ? address.ElementAt(6) : string.Empty; }
        }
    }
}

namespace WeltaZo.Carriers.Umi.Label.Templates
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using WeltaZo.Carriers.Umi.Label;
    using System.Configuration;

    /// <summary>
    /// The layout is fixed for domestic returns. The constructor marks it as neither flat nor
    /// international.
    /// </summary>
    [Template(WeltaZo.Carriers.Umi.Label.TemplateOption.DomesticReturns)]
    class UmiDomesticReturnsLabel : UmiDalsalorReadyLabel
    {
        public UmiDomesticReturnsLabel()
        {
            this.IsFlatOrInternational = false;
        }

        /// <summary>
        /// Callers of ToZpl always get the 2018 layout. ToZpl2016 is reached only when it is picked
        /// by its TemplateVersion attribute.
        /// </summary>
        public override string ToZpl()
        {
            return ToZpl2018();
        }

        [bsz.SdsVersion("2016")]
        public string ToZpl2016()
        {
            StringBuilder sb = new StringBuilder(@"^XA
^FO040,050^ADN,18,10^FD{FromAddress0}^FS
^FO040,070^ADN,18,10^FD{FromAddress1}^FS
^FO040,090^ADN,18,10^FD{FromAddress2}^FS
^FO040,110^ADN,18,10^FD{FromAddress3}^FS
^FO040,130^ADN,18,10^FD{FromAddress4}^FS
^FO550,050^GB220,140,4^FS
^FT565,100^A0N,20,18^FB200,,,C^FDNO POSTAGE^FS
^FT565,123^A0N,20,18^FB200,,,C^FDNECESSARY IF^FS
^FT565,143^A0N,20,18^FB200,,,C^FDMAILED IN THE^FS
^FT565,163^A0N,20,18^FB200,,,C^FDUNITED STATES^FS
^FO550,197^GB220,0,15^FS
^FO550,219^GB220,0,15^FS
^FO550,241^GB220,0,15^FS
^FO370,073^BY2,2,2^BXN,4,200,,,,^FH^FD{DataMatrix}^FS
^FO030,265^GB760,0,15^FS
^FO210,290^A0N,36,38^FDUSPS PARCEL RTN SVC^FS
^FO040,345^BY3,2.0^BCN,146,N,N,N^FD>;>8{TrackingPart1}>;>8{TrackingPart2}^FS
^FO185,517^A0N,32,32,12,18^FD{VisibleTracking}^FS
^FO030,550^GB760,0,15^FS
^FO45,575^GB725,115,3^FS
^FO110,590^A0N,54,54^FDPARCEL SELECT RTN SVC^FS
^FO80,648^ADN,18,10^FDUPS MAIL INNOVATIONS^FS
^FO550,648^ADN,18,10^FDPERMIT NO. 77007^FS
^FO150,703^A0N,40,32^FDUPS MAIL INNOVATIONS RETURNS^FS
^FO150,743^A0N,40,32^FDPARCEL RETURN SERVICE^FS
^FO150,785^A0N,48,40^FD56935^FS
^FO570,765^GB200,80,3^FS
^FT580,820^A0N,54,54^FB180,,,C^FD{MIDBox}^FS
^FO575,855^ABN,11,07^FD{ControlVersion}^FS
^FO030,900^ADN,18,10^FD{LabelRef1}^FS
^FO030,930^ADN,18,10^FD{LabelRef2}^FS
^FO030,960^ADN,18,10^FD{LabelRef3}^FS
^XZ
            ");

            // The return label prints the To party in the top-left return block. The From party
            // goes through ShuffleToAddressLines, and its result is not used here.
            var fromAddressLines = ShuffleFromAddressLines(ToContact, ToCompany, ToAddress1, ToAddress2, string.Format("{0} {1} {2}", ToCity, ToStateRegion, ToPostalCode), ToCountry);
            ShuffleToAddressLines(FromContact, FromCompany, FromAddress1, FromAddress2);

            // fromAddressLines must hold at least five entries, or indexing throws.
            sb.Replace("{FromAddress0}", fromAddressLines[0]);
            sb.Replace("{FromAddress1}", fromAddressLines[1]);
            sb.Replace("{FromAddress2}", fromAddressLines[2]);
            sb.Replace("{FromAddress3}", fromAddressLines[3]);
            sb.Replace("{FromAddress4}", fromAddressLines[4]);
            // The barcode splits the tracking number after 8 characters so each part gets its own
            // Code 128 subset switch. TrackingNumber must be at least 8 characters long.
            sb.Replace("{TrackingPart1}", TrackingNumber.Substring(0, 8));
            sb.Replace("{TrackingPart2}", TrackingNumber.Substring(8, TrackingNumber.Length - 8));
            sb.Replace("{VisibleTracking}", FormatTrackingNumber());

            DataMatrix30Char datamatrix = new DataMatrix30Char(this);
            sb.Replace("{DataMatrix}", datamatrix.ToMux());

            sb.Replace("{MIDBox}", MailerAlphaCode);
            sb.Replace("{ControlVersion}", UmiLabelVersion.Version2016);

            sb.Replace("{LabelRef1}", string.Format("{0} {1}", LabelRef1Text, LabelRef1Field));
            sb.Replace("{LabelRef2}", string.Format("{0} {1}", LabelRef2Text, LabelRef2Field));
            sb.Replace("{LabelRef3}", string.Format("{0} {1}", LabelRef3Text, LabelRef3Field));

            return sb.ToString();
        }

        [bsz.SdsVersion("2018")]
        public string ToZpl2018()
        {
            // This is the same layout as 2016, except the control version text under the MID box
            // is dropped and the 2018 DataMatrix encoder is used.
            StringBuilder sb = new StringBuilder(@"^XA
^FO040,050^ADN,18,10^FD{FromAddress0}^FS
^FO040,070^ADN,18,10^FD{FromAddress1}^FS
^FO040,090^ADN,18,10^FD{FromAddress2}^FS
^FO040,110^ADN,18,10^FD{FromAddress3}^FS
^FO040,130^ADN,18,10^FD{FromAddress4}^FS
^FO550,050^GB220,140,4^FS
^FT565,100^A0N,20,18^FB200,,,C^FDNO POSTAGE^FS
^FT565,123^A0N,20,18^FB200,,,C^FDNECESSARY IF^FS
^FT565,143^A0N,20,18^FB200,,,C^FDMAILED IN THE^FS
^FT565,163^A0N,20,18^FB200,,,C^FDUNITED STATES^FS
^FO550,197^GB220,0,15^FS
^FO550,219^GB220,0,15^FS
^FO550,241^GB220,0,15^FS
^FO370,073^BY2,2,2^BXN,4,200,,,,^FH^FD{DataMatrix}^FS
^FO030,265^GB760,0,15^FS
^FO210,290^A0N,36,38^FDUSPS PARCEL RTN SVC^FS
^FO040,345^BY3,2.0^BCN,146,N,N,N^FD>;>8{TrackingPart1}>;>8{TrackingPart2}^FS
^FO185,517^A0N,32,32,12,18^FD{VisibleTracking}^FS
^FO030,550^GB760,0,15^FS
^FO45,575^GB725,115,3^FS
^FO110,590^A0N,54,54^FDPARCEL SELECT RTN SVC^FS
^FO80,648^ADN,18,10^FDUPS MAIL INNOVATIONS^FS
^FO550,648^ADN,18,10^FDPERMIT NO. 77007^FS
^FO150,703^A0N,40,32^FDUPS MAIL INNOVATIONS RETURNS^FS
^FO150,743^A0N,40,32^FDPARCEL RETURN SERVICE^FS
^FO150,785^A0N,48,40^FD56935^FS
^FO570,765^GB200,80,3^FS
^FT580,820^A0N,54,54^FB180,,,C^FD{MIDBox}^FS
^FO030,900^ADN,18,10^FD{LabelRef1}^FS
^FO030,930^ADN,18,10^FD{LabelRef2}^FS
^FO030,960^ADN,18,10^FD{LabelRef3}^FS
^XZ
            ");

            var fromAddressLines = ShuffleFromAddressLines(ToContact, ToCompany, ToAddress1, ToAddress2, string.Format("{0} {1} {2}", ToCity, ToStateRegion, ToPostalCode), ToCountry);
            ShuffleToAddressLines(FromContact, FromCompany, FromAddress1, FromAddress2);

            sb.Replace("{FromAddress0}", fromAddressLines[0]);
            sb.Replace("{FromAddress1}", fromAddressLines[1]);
            sb.Replace("{FromAddress2}", fromAddressLines[2]);
            sb.Replace("{FromAddress3}", fromAddressLines[3]);
            sb.Replace("{FromAddress4}", fromAddressLines[4]);
            sb.Replace("{TrackingPart1}", TrackingNumber.Substring(0, 8));
            sb.Replace("{TrackingPart2}", TrackingNumber.Substring(8, TrackingNumber.Length - 8));
            sb.Replace("{VisibleTracking}", FormatTrackingNumber());

            DataMatrix36Character datamatrix = new DataMatrix36Character(this);
            sb.Replace("{DataMatrix}", datamatrix.ToMux());

            sb.Replace("{MIDBox}", MailerAlphaCode);

            sb.Replace("{LabelRef1}", string.Format("{0} {1}", LabelRef1Text, LabelRef1Field));
            sb.Replace("{LabelRef2}", string.Format("{0} {1}", LabelRef2Text, LabelRef2Field));
            sb.Replace("{LabelRef3}", string.Format("{0} {1}", LabelRef3Text, LabelRef3Field));

            return sb.ToString();
        }

        /// <summary>
        /// Prints the tracking number without its first 8 characters, in groups of four. Each
        /// insert position counts the spaces already added, so they step by 5: 4, 9, 14 and so on.
        /// For example, 22 remaining digits become "dddd dddd dddd dddd dddd dd".
        /// StringBuilder.Insert throws if the remaining text is shorter than the position, so more
        /// than 24 characters must remain for all six inserts.
        /// </summary>
        private string FormatTrackingNumber()
        {
            StringBuilder sb = new StringBuilder(TrackingNumber.Substring(8));
            sb.Insert(4, " ", 1);
            sb.Insert(9, " ", 1);
            sb.Insert(14, " ", 1);
            sb.Insert(19, " ", 1);
            sb.Insert(24, " ", 1);
            sb.Insert(29, " ", 1);
            return sb.ToString();
        }
    }
}

namespace WeltaZo.Carriers.Umi.Label.Templates
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using WeltaZo.Carriers.Umi.Label;
    using System.Configuration;


    /// <summary>
    /// Builds a CN 22 customs declaration label. The barcode layout is chosen from the serial
    /// number's prefix.
    /// </summary>
    class Cn22Label
    {

        protected readonly string m_SerialNumber;
        public readonly AddressLines ShipTo;
        public readonly AddressLines ShipFrom;
        public readonly CustomsContents Contents;

        public Cn22Label(string serialNumber, AddressLines shipFrom, AddressLines shipTo, Export shipmentsExport, IEnumerable<Commodity> packageCommodites)
        {
            ShipFrom = shipFrom;
            ShipTo = shipTo;
            m_SerialNumber = serialNumber;
            Contents = new CustomsContents(shipmentsExport, packageCommodites);
        }

        public string LmFormattedSerial
        {
            // Groups an LM serial as 2-3-3-3-rest. Each offset includes the spaces inserted before
            // it, so the serial must be at least 14 characters long.
            get { return m_SerialNumber.Insert(2, " ").Insert(6, " ").Insert(10, " ").Insert(14, " "); }
        }

        public string LmSegment1
        {
            get { return m_SerialNumber.Substring(0, 1); }
        }

        public string LmSegment2
        {
            get { return m_SerialNumber.Substring(1, 1); }
        }

        public string LmSegment3
        {
            get { return m_SerialNumber.Substring(2, 8); }
        }

        public string LmSegment4
        {
            get { return m_SerialNumber.Substring(10, 1); }
        }

        public string LmSegment5
        {
            get { return m_SerialNumber.Substring(11, 2); }
        }

        public string NumericFormattedSerial
        {
            // Groups a numeric serial as 1-6-3-7-rest, again with offsets that include earlier
            // spaces. At least 20 characters are needed.
            get { return m_SerialNumber.Insert(1, " ").Insert(8, " ").Insert(12, " ").Insert(20, " "); }
        }

        public string NumericSegment1
        {
            get { return m_SerialNumber.Substring(0, 1); }
        }

        public string NumericSegment2
        {
            get { return m_SerialNumber.Substring(1, 6); }
        }

        public string NumericSegment3
        {
            get { return m_SerialNumber.Substring(7, 3); }
        }

        public string NumericSegment4
        {
            get { return m_SerialNumber.Substring(10, 7); }
        }

        public string NumericSegment5
        {
            get { return m_SerialNumber.Substring(17, 1); }
        }

        /// <summary>
        /// 25 makes the box border thick enough to print as a filled, ticked box, and 3 leaves an
        /// empty outline. At most one of the four category boxes is filled, because ContentCategory
        /// returns exactly one value.
        /// </summary>
        public string GiftBoxThickness
        {
            get { return ((Contents.ContentCategory == CustomsContents.Category.Gift) ? "25" : "3"); }
        }

        public string SampleBoxThickness
        {
            get { return ((Contents.ContentCategory == CustomsContents.Category.Sample) ? "25" : "3"); }
        }

        public string DocumentsBoxThickness
        {
            get { return ((Contents.ContentCategory == CustomsContents.Category.Documents) ? "25" : "3"); }
        }

        public string OtherBoxThickness
        {
            get { return ((Contents.ContentCategory == CustomsContents.Category.Other) ? "25" : "3"); }
        }

        public virtual string ToZpl()
        {
            StringBuilder zpl = new StringBuilder();
            zpl.Append("^XA");

            // ">:" starts Code 128 subset B, ">5" switches to subset C for the 8 digits in the
            // middle, and ">6" switches back to subset B for the suffix. This branch needs a
            // serial of at least 10 characters.
            if (m_SerialNumber.StartsWith("LM"))
            {
                string initial = m_SerialNumber.Substring(0, 2);
                string middle = m_SerialNumber.Substring(2, 8);
                string final = m_SerialNumber.Substring(10);
                zpl.AppendFormat(@"^FO100,38^BY3,2.0^BCN,100,N,N,N^FD>:{0}>5{1}>6{2}^FS", initial, middle, final);
                zpl.AppendFormat(@"^FO220,153^A0N,34,34^FD {0}^FS", LmFormattedSerial);
            }
            else if (m_SerialNumber.StartsWith("8"))
            {
                // Each segment starts with ">:", so the whole numeric serial is encoded in subset
                // B. NumericSegment5 needs at least 18 characters.
                zpl.AppendFormat(@"^FO050,038^BY3,2.0^BCN,100,N,N,N^FD>:{0}>:{1}>:{2}>:{3}>:{4}^FS", NumericSegment1, NumericSegment2, NumericSegment3, NumericSegment4, NumericSegment5);
                zpl.AppendFormat(@"^FO220,153^A0N,34,34^FD {0}^FS", NumericFormattedSerial);
            }
            else
            {
                // For all other serials, the first 8 characters are left out of the barcode, and
                // the rest starts in subset C. The serial must be at least 16 characters long.
                zpl.AppendFormat(@"^FO120,38^BY3,2.0^BCN,100,N,N,N^FD>;>8{0}{1}^FS", m_SerialNumber.Substring(8, 8), m_SerialNumber.Substring(16, m_SerialNumber.Length - 16));
                zpl.AppendFormat(@"^FO175,153^A0N,34,34^FD {0}^FS", FormatTrackingNumber());
            }

            zpl.Append("^FT30,210^A0N,24,24^FDFROM^FS");
            zpl.AppendFormat(@"^FT30,233^A0N,24,24^FD{0}^FS", ShipFrom.Line1);
            zpl.AppendFormat(@"^FT30,256^A0N,24,24^FD{0}^FS", ShipFrom.Line2);
            zpl.AppendFormat(@"^FT30,279^A0N,24,24^FD{0}^FS", ShipFrom.Line3);
            zpl.AppendFormat(@"^FT30,302^A0N,24,24^FD{0}^FS", ShipFrom.Line4);
            zpl.AppendFormat(@"^FT30,325^A0N,24,24^FD{0}^FS", ShipFrom.Line5);
            zpl.AppendFormat(@"^FT30,348^A0N,24,24^FD{0}^FS", ShipFrom.Line6);

            zpl.Append(@"^FT400,210^A0N,24,24^FDSHIP TO^FS");
            zpl.AppendFormat(@"^FT400,233^A0N,24,24^FD{0}^FS", ShipTo.Line1);
            zpl.AppendFormat(@"^FT400,256^A0N,24,24^FD{0}^FS", ShipTo.Line2);
            zpl.AppendFormat(@"^FT400,279^A0N,24,24^FD{0}^FS", ShipTo.Line3);
            zpl.AppendFormat(@"^FT400,302^A0N,24,24^FD{0}^FS", ShipTo.Line4);
            zpl.AppendFormat(@"^FT400,325^A0N,24,24^FD{0}^FS", ShipTo.Line5);
            zpl.AppendFormat(@"^FT400,348^A0N,24,24^FD{0}^FS", ShipTo.Line6);

            zpl.Append("^FO05,373^GB794,0,3^FS");
            zpl.Append("^FT15,402^A0N,28,28^FDUnited States Postal Service^FS");
            zpl.Append("^FT715,402^A0N,28,28^FDCN 22^FS");
            zpl.Append("^FT15,426^A0N,28,28^FDCustoms Declaration^FS");
            zpl.Append("^FT515,426^A0N,28,28^FDMay be opened officially^FS");
            zpl.Append("^FO05,433^GB794,0,3^FS");

            // The boxes are drawn with a black border and a corner rounding of 0. Only their
            // thickness changes with the category.
            zpl.AppendFormat("^FO20,443^GB30,25,{0},B,0^FS", GiftBoxThickness);
            zpl.Append("^FT60,468^A0N,24,24^FDGift^FS");
            zpl.AppendFormat("^FO300,443^GB30,25,{0},B,0^FS", SampleBoxThickness);
            zpl.Append("^FT340,468^A0N,24,24^FDCommercial Sample^FS");
            zpl.AppendFormat("^FO20,478^GB30,25,{0},B,0^FS", DocumentsBoxThickness);
            zpl.Append("^FT60,503^A0N,24,24^FDDocuments^FS");
            zpl.AppendFormat("^FO300,478^GB30,25,{0},B,0^FS", OtherBoxThickness);
            zpl.Append("^FT340,503^A0N,24,24^FDOther:^FS");
            zpl.AppendFormat("^FT420,498^A0N,24,24^FD{0}^FS", Contents.OtherDescription);
            zpl.Append("^FO420,506^GB384,0,3^FS");

            zpl.Append("^FT495,533^A0N,24,24^FDWeight^FS");
            zpl.Append("^FT15,558^A0N,24,24^FDQty^FS");
            zpl.Append("^FT80,558^A0N,24,24^FDDetailed description of contents^FS");
            zpl.Append("^FT490,558^A0N,24,24^FDLbs^FS");
            zpl.Append("^FT555,558^A0N,24,24^FDOz^FS");
            zpl.Append("^FT648,558^A0N,24,24^FDValue(US$)^FS");
            zpl.Append("^FO05,561^GB794,0,3^FS");

            // Quantity and pounds are padded to 3 characters and value to 8 so that numbers line
            // up on the right in the fixed-width ADN font. Text longer than that is not cut off.
            zpl.AppendFormat("^FT15,583^ADN,18,10^FD{0}^FS", Contents.Line1.Quantity.PadLeft(3, ' '));
            zpl.AppendFormat("^FT80,583^ADN,18,10^FD{0}^FS", Contents.Line1.Description);
            zpl.AppendFormat("^FT490,583^ADN,18,10^FD{0}^FS", Contents.Line1.Pounds.PadLeft(3, ' '));
            zpl.AppendFormat("^FT555,583^ADN,18,10^FD{0}^FS", Contents.Line1.Ounces);
            zpl.AppendFormat("^FT650,583^ADN,18,10^FD{0}^FS", Contents.Line1.Value.PadLeft(8, ' '));

            zpl.AppendFormat("^FT15,608^ADN,18,10^FD{0}^FS", Contents.Line2.Quantity.PadLeft(3, ' '));
            zpl.AppendFormat("^FT80,608^ADN,18,10^FD{0}^FS", Contents.Line2.Description);
            zpl.AppendFormat("^FT490,608^ADN,18,10^FD{0}^FS", Contents.Line2.Pounds.PadLeft(3, ' '));
            zpl.AppendFormat("^FT555,608^ADN,18,10^FD{0}^FS", Contents.Line2.Ounces);
            zpl.AppendFormat("^FT650,608^ADN,18,10^FD{0}^FS", Contents.Line2.Value.PadLeft(8, ' '));

            zpl.AppendFormat("^FT15,633^ADN,18,10^FD{0}^FS", Contents.Line3.Quantity.PadLeft(3, ' '));
            zpl.AppendFormat("^FT80,633^ADN,18,10^FD{0}^FS", Contents.Line3.Description);
            zpl.AppendFormat("^FT490,633^ADN,18,10^FD{0}^FS", Contents.Line3.Pounds.PadLeft(3, ' '));
            zpl.AppendFormat("^FT555,633^ADN,18,10^FD{0}^FS", Contents.Line3.Ounces);
            zpl.AppendFormat("^FT650,633^ADN,18,10^FD{0}^FS", Contents.Line3.Value.PadLeft(8, ' '));

            zpl.AppendFormat("^FT15,658^ADN,18,10^FD{0}^FS", Contents.Line4.Quantity.PadLeft(3, ' '));
            zpl.AppendFormat("^FT80,658^ADN,18,10^FD{0}^FS", Contents.Line4.Description);
            zpl.AppendFormat("^FT490,658^ADN,18,10^FD{0}^FS", Contents.Line4.Pounds.PadLeft(3, ' '));
            zpl.AppendFormat("^FT555,658^ADN,18,10^FD{0}^FS", Contents.Line4.Ounces);
            zpl.AppendFormat("^FT650,658^ADN,18,10^FD{0}^FS", Contents.Line4.Value.PadLeft(8, ' '));

            zpl.AppendFormat("^FT15,683^ADN,18,10^FD{0}^FS", Contents.Line5.Quantity.PadLeft(3, ' '));
            zpl.AppendFormat("^FT80,683^ADN,18,10^FD{0}^FS", Contents.Line5.Description);
            zpl.AppendFormat("^FT490,683^ADN,18,10^FD{0}^FS", Contents.Line5.Pounds.PadLeft(3, ' '));
            zpl.AppendFormat("^FT555,683^ADN,18,10^FD{0}^FS", Contents.Line5.Ounces);
            zpl.AppendFormat("^FT650,683^ADN,18,10^FD{0}^FS", Contents.Line5.Value.PadLeft(8, ' '));

            // Only five item lines fit on the form. Lines after the fifth still count toward the
            // totals printed below.
            zpl.Append("^FO05,688^GB794,0,3^FS");

            zpl.Append("^FT20,713^A0N,24,24^FDFor commercial use only. If known, HS tariff^FS");
            zpl.Append("^FT650,713^A0N,24,24^FDTotal Value^FS");
            zpl.Append("^FT20,738^A0N,24,24^FDnumber and country of origin of goods.^FS");
            zpl.Append("^FT440,738^A0N,24,24^FDTotal Weight^FS");
            zpl.Append("^FT704,738^A0N,24,24^FD(US$)^FS");
            zpl.Append("^FO05,745^GB794,0,3^FS");

            zpl.AppendFormat("^FT440,768^ADN,18,10^FD{0} LBS {1} Oz^FS", Contents.TotalWeight.Pounds, Contents.TotalWeight.Ounces);
            zpl.AppendFormat("^FT650,768^ADN,18,10^FD{0}^FS", Contents.TotalValue.PadLeft(10, ' '));
            zpl.Append("^FO05,777^GB794,0,3^FS");

            zpl.Append("^FT15,810^A0N,28,28^FDExemption/Exclusion Legend^FS");
            zpl.Append("^FT535,810^A0N,28,28^FDNOEEI^FS");
            // Two "S" glyphs are printed 2 dots apart horizontally and 8 dots apart vertically, so
            // together they form a section sign.
            zpl.Append("^FT610,808^AFN,26,13^FDS^FS");
            zpl.Append("^FT608,816^AFN,26,13^FDS^FS");
            zpl.Append("^FT635,810^A0N,28,28^FD30.37 (a)^FS");
            zpl.Append("^FO05,820^GB794,0,3^FS");

            zpl.Append("^FT15,848^A0N,24,23^FDI certify the particulars given in this customs declaration are correct. This item^FS");
            zpl.Append("^FT15,873^A0N,24,23^FDdoes not contain any dangerous articles, or articles prohibited by legislation or by^FS");
            zpl.Append("^FT15,898^A0N,24,23^FDpostal or customs regulations. I have met all applicable export filing requirements^FS");
            zpl.Append("^FT15,923^A0N,24,23^FDunder the Foreign Trade Regulations.^FS");
            zpl.Append("^FO05,933^GB794,0,3^FS");

            zpl.Append("^FT15,962^A0N,24,24^FDSender's Signature and Date^FS");
            zpl.Append("^FO20,1010^GB765,0,3^FS");

            // Prints one copy of the label.
            zpl.Append("^PQ1,0,1,Y^XZ");
            return zpl.ToString();
        }

        protected string FormatTrackingNumber()
        {
            StringBuilder sb = new StringBuilder(m_SerialNumber.Substring(8));
            sb.Insert(4, " ", 1);
            sb.Insert(9, " ", 1);
            sb.Insert(14, " ", 1);
            sb.Insert(19, " ", 1);
            sb.Insert(24, " ", 1);
            sb.Insert(29, " ", 1);
            return sb.ToString();
        }
    }
}

namespace WeltaZo.Carriers.Umi.Label.Templates
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Linq;
    using System.Xml.Serialization;
    using WeltaZo.Carriers.Umi.Label;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using WeltaZo.Carriers.Umi.Label.ShippingLabel;
#endif

    /// <summary>
    /// Turns commodities into customs lines and keeps running totals of value in dollars and weight
    /// in pounds.
    /// </summary>
    class CustomsContents
    {
        decimal totalValue;
        decimal totalWeight;
        readonly Export export;

        public List<CustomsLine> Lines = new List<CustomsLine>();

        public CustomsContents(Export export, IEnumerable<Commodity> commodities)
        {
            this.export = export;

            // At most 30 commodities are read. Any beyond that are left out of both the lines and
            // the totals. Count and ElementAt enumerate the sequence again on every pass.
            for (int i = 0; i < 30; i++)
            {
                if (i < commodities.Count())
                {
                    Commodity item = commodities.ElementAt(i);
                    CustomsLine line = new CustomsLine();

                    line.Quantity = item.CommodityQuantity.ToString();
                    line.Description = item.CommodityDesc;

                    decimal dollarValue = GetItemValue(item);
                    // The "c" format uses the current culture's currency symbol and 2 decimals,
                    // even though the column heading says US$.
                    line.Value = dollarValue.ToString("c");

                    decimal weightLbs = GetItemWeight(item);
                    line.Weight = new ItemWeight(weightLbs);

                    Lines.Add(line);

                    // Track totals
                    totalValue += dollarValue;
                    totalWeight += weightLbs;
                }
            }
        }

        /// <summary>
        /// Precedence is Documents, then a reason equal to "Gift", then a reason containing
        /// "Sample", then Other. A null export gives Other. A null ReasonForExport throws, unless
        /// the shipment is documents only.
        /// </summary>
        public Category ContentCategory
        {
            get
            {
                if (export != null)
                {
                    if (export.IsDocumentsOnly)
                    {
                        return Category.Documents;
                    }

                    if (export.ReasonForExport.Equals("Gift", StringComparison.InvariantCultureIgnoreCase))
                    {
                        return Category.Gift;
                    }

                    if (export.ReasonForExport.IndexOf("Sample", StringComparison.InvariantCultureIgnoreCase) != -1)
                    {
                        return Category.Sample;
                    }
                }
                return Category.Other;
            }
        }

        public string OtherDescription
        {
            get { return ContentCategory == Category.Other && export != null ? export.DescriptionOfGoods : string.Empty; }
        }

        public ItemWeight TotalWeight
        {
            get { return new ItemWeight(totalWeight); }
        }

        public string TotalValue
        {
            get { return totalValue.ToString("c"); }
        }

        public CustomsLine Line1
        {
            get { return Lines.Count < 1 ? new CustomsLine() : Lines[0]; }
        }

        public CustomsLine Line2
        {
            get { return Lines.Count < 2 ? new CustomsLine() : Lines[1]; }
        }

        public CustomsLine Line3
        {
            get { return Lines.Count < 3 ? new CustomsLine() : Lines[2]; }
        }

        public CustomsLine Line4
        {
            get { return Lines.Count < 4 ? new CustomsLine() : Lines[3]; }
        }

        public CustomsLine Line5
        {
            get { return Lines.Count < 5 ? new CustomsLine() : Lines[4]; }
        }

        decimal GetItemValue(Commodity item)
        {
            // When DoNotMultiply is set, CommodityValue is taken as the line total. Otherwise it
            // is a unit price, so for example 3 × 4.50 gives 13.50.
            return DoNotMultiply ? item.CommodityValue : ((decimal)item.CommodityQuantity * item.CommodityValue);
        }

        decimal GetItemWeight(Commodity item)
        {
            // Units other than KG are taken to be pounds. For example, 2 KG × 2.2046 = 4.4092 lb,
            // and with a quantity of 3 that becomes 13.2276 lb.
            decimal itemWeight = item.CommodityUOM.Equals("KG", StringComparison.InvariantCultureIgnoreCase)
                ? item.CommodityWeight * 2.2046m
                : item.CommodityWeight;
            return DoNotMultiply ? itemWeight : ((decimal)item.CommodityQuantity * itemWeight);
        }

        /// <summary>
        /// The setting is read from configuration on every call. A missing, empty or non-boolean
        /// value counts as false, meaning values are multiplied.
        /// </summary>
        static bool DoNotMultiply
        {
            get
            {
                string mult = ConfigurationManager.AppSettings["UmiCn22DoNotMultiply"];
                bool ignore;
                if (!string.IsNullOrEmpty(mult) && bool.TryParse(mult, out ignore))
                {
                    return ignore;
                }

                return false;
            }
        }

        public enum Category
        {
            Gift,
            Sample,
            Documents,
            Other
        }
    }
}

namespace WeltaZo.Carriers.Umi.Label.Templates
{
    using System;
    using WeltaZo.Carriers.Umi.Label;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
    using WeltaZo.Carriers.Umi.Label.ShippingLabel;
#endif

    /// <summary>
    /// A line built with no arguments has empty text and a null weight, so blank rows print empty
    /// pounds and ounces.
    /// </summary>
    class CustomsLine
    {
        ItemWeight weight;
        string quantity = string.Empty;
        string description = string.Empty;
        string value = string.Empty;

        public CustomsLine()
        {
        }

        public string Quantity
        {
            get { return quantity; }
            set { quantity = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public ItemWeight Weight
        {
            get { return weight; }
            set { weight = value; }
        }

        public string Pounds
        {
            get { return Weight != null ? Weight.Pounds : string.Empty; }
        }

        public string Ounces
        {
            get { return Weight != null ? Weight.Ounces : string.Empty; }
        }

        public string Value
        {
            get { return this.value; }
            set { this.value = value; }
        }
    }
}
