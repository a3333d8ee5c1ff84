 /*
  * Builds the text of a shipping label in three printer command languages from values the caller
  * assigns through properties. Shipper, recipient, package, flag and reference values go in
  * through the setters. The caller then calls GetDatamaxLabel, GetZplLabel or GetEplLabel. Each of
  * these first runs CompactRecipientLines, which packs the five recipient lines into the shared
  * compactedLines array, and then concatenates fixed-position commands into one string. The three
  * layouts carry similar content at format-specific coordinates: service flags, shipper block,
  * package and tracking data, barcode, route code, references and a boxed ship-to address.
  * Caller-supplied LabelPrefix and LabelSuffix text is spliced in unchanged after the header and
  * before the terminator.
  */
 using System;
using System.Configuration;
using System.Linq;

namespace Integration.ShippingTripManager
{
    /// <summary>
    /// An instance holds the label data between calls. It is not reset by any label method, so
    /// state left by one call, such as compactedLines, carries into the next call on the same
    /// instance.
    /// </summary>
    internal class SpeeDeeLabel
    {
        string[] recipientLines = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
        /// <summary>
        /// Holds the recipient lines pushed to the bottom slots in their original order. Only as
        /// many slots as there are non-empty lines are overwritten, counting up from index 4. Lower
        /// slots keep whatever an earlier call left there, which is empty text on a fresh instance.
        /// </summary>
        string[] compactedLines = new string[] { string.Empty, string.Empty, string.Empty, string.Empty, string.Empty };
        /// <summary>
        /// The shipper and recipient setters store null as empty text and uppercase the value. Most
        /// of these properties are write-only; the stored fields are read only by the label
        /// builders.
        /// </summary>
        public string ShipperName
        {
            set { shipperName = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string ShipperAddress
        {
            set { shipperAddress = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string ShipperCity
        {
            set { shipperCity = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string ShipperState
        {
            set { shipperState = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string ShipperZip
        {
            set { shipperZip = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string ShipperPhone
        {
            set { shipperPhone = (value != null ? value : string.Empty).ToUpper(); }
        }
        /// <summary>
        /// All five recipient lines must be assigned before any label method runs, even with null.
        /// An unassigned field stays null, and the Trim call in CompactRecipientLines then throws
        /// NullReferenceException.
        /// </summary>
        public string RecipientLine1
        {
            set { recipientLine1 = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string RecipientLine2
        {
            set { recipientLine2 = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string RecipientLine3
        {
            set { recipientLine3 = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string RecipientLine4
        {
            set { recipientLine4 = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string RecipientLine5
        {
            set { recipientLine5 = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string RecipientCity
        {
            set { recipientCity = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string RecipientState
        {
            set { recipientState = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string RecipientZip
        {
            set { recipientZip = (value != null ? value : string.Empty).ToUpper(); }
        }
        public string RecipientPhone
        {
            set { recipientPhone = (value != null ? value : string.Empty).ToUpper(); }
        }
        /// <summary>
        /// Unlike the address setters, these store the value unchanged, null included. A null here
        /// concatenates as empty text in the label, except trackingNumber, whose Substring calls
        /// need at least ten characters.
        /// </summary>
        public string Weight
        {
            set { weight = value; }
        }
        public string PackageNumber
        {
            set { packageNumber = value; }
        }
        public string PackageCount
        {
            set { packageCount = value; }
        }
        public string TrackingNumber
        {
            set { trackingNumber = value; }
        }
        public string RouteCode
        {
            set { routeCode = value; }
        }
        public bool IsUnb
        {
            get { return isUnb; }
            set { isUnb = value; }
        }
        public bool IsCod
        {
            get { return isCod; }
            set { isCod = value; }
        }
        public decimal CodAmount
        {
            get { return codAmount; }
            set { codAmount = value; }
        }
        public string CodPaymentType
        {
            get { return codPaymentType; }
            set { codPaymentType = value; }
        }
        public bool IsAod
        {
            get { return isAod; }
            set { isAod = value; }
        }
        public string AodInfo
        {
            get { return aodInfo; }
            set { aodInfo = value; }
        }
        public bool IsHazardous
        {
            set { isHazardous = value; }
        }
        public string RecipientExtraLine1
        {
            set { recipientExtraLine1 = value; }
        }
        public string RecipientExtraLine2
        {
            set { recipientExtraLine2 = value; }
        }
        public bool IsOversize
        {
            set { isOversize = value; }
        }
        public string ReferenceLine1
        {
            set { referenceLine1 = value; }
        }
        public string ReferenceLine2
        {
            set { referenceLine2 = value; }
        }
        /// <summary>
        /// Captions and values turn null into empty text. The builders test only the value against
        /// "" and then uppercase both caption and value, so each caption must be assigned whenever
        /// its value is non-empty.
        /// </summary>
        public string ReferenceCaption1
        {
            set { referenceCaption1 = value ?? string.Empty; }
        }
        public string ReferenceCaption2
        {
            set { referenceCaption2 = value ?? string.Empty; }
        }
        /// <summary>
        /// Must be assigned at least once before building a label. An unset field is null, which
        /// passes the != "" test in the builders and makes ToUpper throw.
        /// </summary>
        public string ReferenceValue1
        {
            get { return referenceValue1; }
            set { referenceValue1 = value ?? string.Empty; }
        }
        public string ReferenceValue2
        {
            get { return referenceValue2; }
            set { referenceValue2 = value ?? string.Empty; }
        }
        /// <summary>
        /// Raw printer commands inserted right after each format's header; the suffix goes right
        /// before the end-of-label command. Neither is escaped or checked.
        /// </summary>
        public string LabelPrefix
        {
            set { labelPrefix = value; }
        }
        public string LabelSuffix
        {
            set { labelSuffix = value; }
        }
        /// <summary>
        /// Backing fields start as null, or false or zero for the non-strings. Only the setters
        /// above change them.
        /// </summary>
        string shipperName = null;
        string shipperAddress = null;
        string shipperCity = null;
        string shipperState = null;
        string shipperZip = null;
        string shipperPhone = null;
        string recipientLine1 = null;
        string recipientLine2 = null;
        string recipientLine3 = null;
        string recipientLine4 = null;
        string recipientLine5 = null;
        string recipientCity = null;
        string recipientState = null;
        string recipientZip = null;
        string recipientPhone = null;
        string weight = null;
        string packageNumber = null;
        string packageCount = null;
        string trackingNumber = null;
        string routeCode = null;
        bool isCod = false;
        bool isUnb = false;
        decimal codAmount = 0;
        string codPaymentType = null;
        bool isAod = false;
        string aodInfo = null;
        bool isHazardous = false;
        string recipientExtraLine1 = null;
        string recipientExtraLine2 = null;
        bool isOversize = false;
        string referenceLine1 = null;
        string referenceLine2 = null;
        string referenceCaption1 = null;
        string referenceCaption2 = null;
        string referenceValue1 = null;
        string referenceValue2 = null;
        string labelPrefix = null;
        string labelSuffix = null;
        /// <summary>
        /// Loop counters for CompactRecipientLines, kept as fields and overwritten at the start of
        /// each run.
        /// </summary>
        short linesFound = 0;
        short lineIndex = 0;
        /// <summary>
        /// Removes blank recipient lines and bottom-aligns the rest while keeping their order. For
        /// example, line1 "ACME", line3 "12 MAIN ST" and the others blank give recipientLines ["",
        /// "", "12 MAIN ST", "", "ACME"]. Scanning forward, "12 MAIN ST" lands in slot 4 and "ACME"
        /// in slot 3, so the printed block reads ACME above 12 MAIN ST with blank rows above it.
        /// </summary>
        void CompactRecipientLines()
        {
            recipientLines[0] = recipientLine5.Trim();
            recipientLines[1] = recipientLine4.Trim();
            recipientLines[2] = recipientLine3.Trim();
            recipientLines[3] = recipientLine2.Trim();
            recipientLines[4] = recipientLine1.Trim();
            lineIndex = 0;
            linesFound = 0;
            while (lineIndex < 5)
            {
                // Only lines that are empty after trimming are skipped; whitespace-only input
                // counts as empty because of the Trim above.
                if (recipientLines[lineIndex] != "")
                {
                    // 4 - linesFound stays within 0..4 because at most five lines can be found.
                    compactedLines[4 - linesFound] = recipientLines[lineIndex];
                    linesFound += 1;
                }
                lineIndex += 1;
            }
        }
        /// <summary>
        /// Builds the label string for GetDatamaxLabel's format. Each field record starts with
        /// rotation, font and multiplier digits, then a four-digit row and a four-digit column,
        /// then the data, and ends with a carriage return. In this layout row numbers shrink as
        /// fields move down the label: the shipper sits at 0575 and the state/ZIP at 0014.
        /// </summary>
        public string GetDatamaxLabel()
        {
            CompactRecipientLines();
            string label = "";

            // STX followed by L enters label formatting. The following header lines set format
            // options, and the closing E record ends the label.
            label += ((char)2).ToString() + "L" + ((char)13).ToString();
            label += "W" + ((char)13).ToString();
            label += "D11" + ((char)13).ToString();
            label += "H20" + ((char)13).ToString();
            label += labelPrefix;

            // Flag rows start at 570 and step down 24 per flag that is set, so the flags stack
            // without gaps. COD, AOD and HAZ set gives rows 570, 546 and 522. This format has no
            // UNB flag.
            int row = 570;
            if (isCod)
            {
                // PadString left-pads the row to four digits with zeros, so 546 becomes "0546" to
                // fit the fixed-width row field.
                label += "1" + "2" + "32000" + PadString(row, 4, 2, "0") + "0015" + "COD" + "" + ((char)13).ToString();
                row -= 24;
            }
            if (isAod)
            {
                label += "1" + "2" + "32000" + PadString(row, 4, 2, "0") + "0015" + "AOD" + "" + ((char)13).ToString();
                row -= 24;
            }
            if (isOversize)
            {
                label += "1" + "2" + "32000" + PadString(row, 4, 2, "0") + "0015" + "OVR" + "" + ((char)13).ToString();
                row -= 24;
            }
            if (isHazardous)
            {
                label += "1" + "2" + "32000" + PadString(row, 4, 2, "0") + "0015" + "HAZ" + "" + ((char)13).ToString();
                row -= 24;
            }
            // The shipper block uses fixed rows 0575 to 0515 at column 0095, beside the flags at
            // column 0015.
            label += "1" + "3" + "11" + "000" + "0575" + "0095" + shipperName + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0555" + "0095" + shipperAddress + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0535" + "0095" + shipperCity + ", " + shipperState + " " + shipperZip + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0515" + "0095" + shipperPhone + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0475" + "0015" + "Spee-Dee Barcode No:" + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0475" + "0240" + "PKG:" + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0475" + "0280" + "" + packageNumber + " OF " + packageCount + "" + ((char)13).ToString();
            // Splits the tracking number for display as 2, 6, 2 and the remainder, so
            // "1234567890123" prints as "12 345678 90 123". A tracking number shorter than ten
            // characters makes Substring throw ArgumentOutOfRangeException.
            label += "1" + "3" + "11" + "000" + "0455" + "0015" + "" + trackingNumber.Substring(0, 2) + " " + trackingNumber.Substring(2, 6) + " " + trackingNumber.Substring(8, 2) + " " + trackingNumber.Substring(10, trackingNumber.Length - 10) + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0455" + "0240" + "WT:" + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0455" + "0280" + "" + weight + "" + ((char)13).ToString();
            // The same tracking number, unsplit, is printed as a barcode record with font code "e"
            // and height 100.
            label += "1" + "e" + "3" + "3" + "100" + "0345" + "0015" + "" + trackingNumber + "" + ((char)13).ToString();
            label += "1" + "0" + "1" + "2" + "000" + "0333" + "0160" + "PELRETO 3.1.00 DPM" + "200" + "DPI 07/07" + "" + ((char)13).ToString();
            label += "1" + "4" + "3" + "2" + "000" + "0235" + "0320" + "" + routeCode + "" + ((char)13).ToString();
            // A reference line is printed only when its value is non-empty. The caption and value
            // are uppercased here, since their setters do not do so.
            if (referenceValue1 != "")
            {
                label += "1" + "3" + "11" + "000" + "0311" + "0025" + referenceCaption1.ToUpper() + ": " + referenceValue1.ToUpper() + "" + ((char)13).ToString();
            }
            if (referenceValue2 != "")
            {
                label += "1" + "3" + "11" + "000" + "0294" + "0025" + referenceCaption2.ToUpper() + ": " + referenceValue2.ToUpper() + "" + ((char)13).ToString();
            }
            label += "1" + "3" + "11" + "000" + "0267" + "0025" + referenceLine1 + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0250" + "0025" + referenceLine2 + "" + ((char)13).ToString();
            label += "1" + "4" + "11" + "000" + "0215" + "0160" + "Ship To:" + "" + ((char)13).ToString();
            // These six records draw short horizontal corner lines and two long vertical sides,
            // framing the ship-to address without a full top or bottom edge.
            label += "1" + "X" + "11" + "000" + "0225" + "0010" + "L" + "030" + "002" + "" + ((char)13).ToString();
            label += "1" + "X" + "11" + "000" + "0005" + "0010" + "L" + "030" + "002" + "" + ((char)13).ToString();
            label += "1" + "X" + "11" + "000" + "0007" + "0010" + "L" + "002" + "218" + "" + ((char)13).ToString();
            label += "1" + "X" + "11" + "000" + "0225" + "0357" + "L" + "030" + "002" + "" + ((char)13).ToString();
            label += "1" + "X" + "11" + "000" + "0005" + "0357" + "L" + "030" + "002" + "" + ((char)13).ToString();
            label += "1" + "X" + "11" + "000" + "0007" + "0385" + "L" + "002" + "218" + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0204" + "0025" + "" + "" + ((char)13).ToString();
            // The five compacted slots print at fixed rows 20 apart, so blank slots leave blank
            // space above the address rather than below it.
            label += "1" + "3" + "11" + "000" + "0184" + "0025" + compactedLines[0] + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0164" + "0025" + compactedLines[1] + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0144" + "0025" + compactedLines[2] + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0124" + "0025" + compactedLines[3] + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0104" + "0025" + compactedLines[4] + "" + ((char)13).ToString();
            // Extra recipient lines print only when non-empty and are uppercased here, below the
            // five compacted lines.
            if (!string.IsNullOrEmpty(recipientExtraLine1))
            {
                label += "1" + "3" + "11" + "000" + "0084" + "0025" + recipientExtraLine1.ToUpper() + "" + ((char)13).ToString();
            }
            if (!string.IsNullOrEmpty(recipientExtraLine2))
            {
                label += "1" + "3" + "11" + "000" + "0064" + "0025" + recipientExtraLine2.ToUpper() + "" + ((char)13).ToString();
            }
            label += "1" + "4" + "11" + "000" + "0037" + "0025" + recipientCity + "" + ((char)13).ToString();
            label += "1" + "3" + "11" + "000" + "0017" + "0025" + recipientPhone + "" + ((char)13).ToString();
            // Only the first five characters of the ZIP are printed, so "12345-6789" shows as
            // "12345". A ZIP shorter than five characters makes Substring throw.
            label += "1" + "4" + "11" + "000" + "0014" + "0260" + "" + recipientState + " " + recipientZip.Substring(0, 5) + "" + ((char)13).ToString();
            label += labelSuffix;
            label += "E" + ((char)13).ToString();
            return label;
        }
       /// <summary>
       /// A double-quote character, used by GetEplLabel to delimit text fields.
       /// </summary>
       public string Quote
        {
            get { return (Convert.ToChar(34)).ToString(); }
        }
        /// <summary>
        /// A line-feed character, used by GetEplLabel to end each command.
        /// </summary>
        public string LineFeed
        {
            get { return (Convert.ToChar(10)).ToString(); }
        }
        /// <summary>
        /// True unless the SddLabelSuppressImageLogo app setting parses as a boolean true; parsing
        /// is case-insensitive, so "True" and "true" both count. A missing, empty, unparseable or
        /// false setting leaves the logo on. GetZplLabel reads this twice, once for the logo and
        /// once to pick the barcode width.
        /// </summary>
        public bool PrintLogo
        {
            get
            {
                var cfgSuppressPelretoLogo = ConfigurationManager.AppSettings["SddLabelSuppressImageLogo"];
                if (string.IsNullOrEmpty(cfgSuppressPelretoLogo) == false)
                {
                    bool cfgSuppressPelretoLogoIsSet = false;
                    if (bool.TryParse(cfgSuppressPelretoLogo, out cfgSuppressPelretoLogoIsSet))
                    {
                        if (cfgSuppressPelretoLogoIsSet)
                        {
                            return false;
                        }
                    }
                }

                return true;
            }
        }
        /// <summary>
        /// Builds a ZPL label. ^XA opens and ^XZ closes the format. Each field is ^FO with x,y in
        /// dots, then a font (^A), then ^FD data and ^FS. Here y grows downward, so the layout
        /// reads top to bottom from y 20 to about 1180.
        /// </summary>
        public string GetZplLabel()
        {
            CompactRecipientLines();
            string label = "";

            // ^LH000,000 sets the label home to the top-left corner, so every ^FO below is an
            // absolute position.
            label += "^XA" + "^LH000,000";

            if (PrintLogo)
            {
                // An embedded compressed ^GFA graphic placed at 550,310, to the right of the
                // barcode area. It is printed only when PrintLogo allows.
                label += "^FO550,310" + "^GFA,4163,4163,23" + "," + ",Y03KF,X03MF,W07FL07F8,V0F8O0FC,U03EP03F,T01ER03E,T0FT07C,S078U0F,S0EV03C,R038W07,Q01CL07FFO01E,Q038K07IFP07,Q06L07IFJ018J038,P018L07IFJ03F8J07,P07J03807IFJ03FFJ038,P0CJ0FC07FEK03FFCJ0E,O038I07FC07F8K07FFEJ07,O06I01FFE07F8EJ07IF8I01C,O0CI07FFE07IFJ07IFCJ0E,N018I0IF803IFJ0JFCJ07,N06J0FFC003IF1E00FF1FEJ018,N0CJ0FF0603IF1FF1FF1FEK0E,N08J0FF1F03IF1FF9FF0FEK06,M03K07IF03F801FF1FE1FE0380038,M06I0FC7IF83F801FF3FE1FE07CI0C,M0C003FE3IF83IF81F3FC1FE07FI0E,L018007FF3IF03IFC003FC3FE0FF8003,L03I0IFBFF803IFC007F83FE1FFC0018,L06003IF9FE063IFC007F87FC3FFE001C,L0C003IF8FE1F3IFC007FCFFC3IFI0C,K01800FF7FCJFBIF800KFC7IFC006,K03001FE3FCJF98K07JF8JFE003,K06001FE1F87IF8L01JF1FF9FE0018,K04003FF3F87FFEN03FFE1FF8FEI0C,K08001JF07FEP03F83FFC7CI04,J018001JF03F8S07FFE18I06,J03J0IFE03FP07800JFK03,J03J07FFC018O03FC01JFCJ018,J06J03FF8R070C01FFBF8J018,J04J01FF8R0C0601FF0F800C00C,J08J01FF8L01JF100600FF87003E004,I01801F80FFCK03KFJ0F03FE200FF002,I01003F807FEK0KFEJ0781FF001FF003,I02007F003FEJ03KF84I03807F803FF801,I0200FF041FEI01KFE1C01FF803F80IFC018,I0400FE3F9FCI07MF07C3F001F83IFC00C,I0401FC7FCF8I0LF3E0FC3FI0F87IFE004,I0803F8FFC7I03LF781FBFFC0070JFE006,001803E1FFE2I0LFEE07FF03EI03IF7F006,001003E3FFEI01LFEE1FF803EI0JF3F803,003007JFEI03LFEE1FF003EI0JF1F803,002007JFEI07LFE7FFE00F8I07IF9FC018,002007IF7EI0NF3KFE88007IFCFI08,006007FFE3E001NF1FE3FFIC003F8FC6I08,00C003FF83E003NF03EJ02E001FCFEJ0C,00C003FF1FC007NF83C080627I0FC7EJ06,00C001FE3FC00OF87C1806038007E3CJ06,008I0FC7F800OF0FC180613C007F3K06,018K07F803NFE7FCI0413E003FL02,01L0FF003NFE6K0819F003F8K01,01L0FE007NFEEK0819F001F8K01,03K01FC007NFEEK0819F800FL01,02L0FI0MF8606I01F819FC00CL018,02O01LFC1F038001F819FCP08,02O01KFE07FC1CI0F019FEP08,02O03IFC01E00F1C1J013FEP08,Q03FFDEFEI079C18I033FF,04O07FF87FCI01FC1CI033FF,0CO07F0E1CK0FC1FI067FF8,0CO0F1866L03C0FE006IF8O02,0CO0E180EL01E07E00C7FFCO02,08N01CE018L01203C0183FFCO02,08N01DC01N01J03E183EO02,1O01DE06N038I0KFEO02,1O01FE06N024I0KF6,1O03F98803FCK078K03FB,1O03F078060078I067CK07BO01,1O03F0700E007E007FF4K03BO01,1O03F0300C001F803FE4K03BO01,1O07F4001J07J04J0F81B8N01,1O07F4403J07J0700IF81B8N01,1O07F4406J07J0703IF81B8N01,1O07F400E0187BK01E601C0B8N01,1O07F480E01F010018030100E078N01,1O07F481C03EM0701007078N01,1O07F0C11FCN0E00803878N01,1O07F87FK01J01F00200E78N01,1O0FF967K01J03F8J0738N01,1O0FF9C7K01J03C801007B8N01,P0FFCC38J01J078400CFFB8N01,P0FFC41800201J078701FE1B8N01,1O07FE00C00201J0F8307F01B8N01,1O07FF00C00201I01F81FE201B8N01,1O07FF00C00203I01F80CI01B8N01,P07FF4J021EI03B808I01B8N01,P07FF4J037CI031818I01B8N01,1O07FF902007B8I06581J03F8N01,1O07FF8D103C0EI0EF41J0378K08001,1O07FFC7FCF00F801DF41J0378J01C001,1J0FEI03FFE3FFE007F87DFE3J0378J01C001,1I07FEI03IF801CI0107BFB3J077K01C001,1I07FEI03JF81CJ07F3F9B00FFE7J0EJ01,1I07FEI03JFE1806I0E7FCF01FFE7I01E3I01,1I0706I01KF303FE0067FCIFC03FI01E78,1I070EI01JFE6L027FE7F80FFEI03C78002,18003FEI01JFE6L027FF7F8IFEI03838002,08003FEI01JFCCL02IF83JFCI03C38002,08001FCJ0JFCCL02OFCI03FF8006,0CI0F8J0JFC8L02OFCI01FFI06,0CK08I07IFDM02OF8J0FEI02,0CJ078I07IFD8M0OF8J07C,K03FCI03C1FC8J0400OFJ07,K0FFCI0380FECJ06003NFJ0F8J08,02I0FFEI033F3EEJ0EJ0LFEJ0FFJ08,02I0FEEJ0438E3801FE007E7KFCJ03FCI08,02I0FEEJ040C7381FE600E27KFCJ07FCI08,02I0776J040F0101FC701C1LF8I01FFC001,01I076K0609C2007830381BKF8I03FF8001,01I0701J04I0E007910381BKFJ03FFI01,01I03078I04100C007390383KFEJ03F8I03,018I01FCI0C1K0E7903037JFCJ03FCI06,008I07F8I083J01CFC03037JFCK0FEI06,00CI0FFI0187J039FE03027JF8I01C1EI06,004I0FCK0FJ063FE0304KFJ01F04I04,004I07J020CE001C7FF0304JFEJ03FCJ08,002I07030020878071IF0304JFCJ01FEJ08,002I0387802081C0E3IF039CJF8K0FFJ08,003I038FC001803F0JF83FCJFL01FI01,001I013F80038I07JFC780IFEM0FI01,0018I07F2007003LFE780IF8M02I02,I08I0FE3K07LFE380IFR04,I04I07878J01MF1CDFFCR04,I04I070F8K07LF8FBFF8R0C,I06K0FL03LFC73FES08,I02J01EM0MF07F8K03M08,I01J01E78K01NFCL0701J03,I018I03FF8L07MFM0F038I02,J08I03FF8M07KF8L01EE38I04,J0CI03FE3N03IFN03FE3CI04,J06I01F87CY03FC98I08,J03J0E0FEY01FFCI018,J03K01FFX03CFFCI03,J018J01F7X0FC7FJ02,K0CJ03FA2V01FC3EJ06,K04J07F87V01C01CJ0C,K06J07DC7CU03C088I018,K03J03C0FFT073C38J03,K018I01E1FFT0F1E78J06,L0CJ071F7ER02F9FF8J0E,L06K03FF78Q0F7DFFJ01C,L03K03FF38Q0F3CFEJ018,L018J07BC39CN038F3E38J03,M0CJ039C1FCM033CF1EL06,M06K03C1F801EI07FBEF1FL0C,M03K03C1F007F8FEFF9F70FK018,M018J0181E007F9FEFB8FF0EK03,N0CL03C00781E07F87FM0C,N06L03C007E1F87F87FL018,N03L038003F1FC7FC3FL03,O0CP0F9FC7BC1CL0E,O06O0779E039EM01C,O03O07F9E039EM03,O018N07F8FE38N0E,P06N01E0FEO038,P03gH07,Q0CgG0C,Q03g038,R0CY0E,R07X038,R01CW0E,S078U07,S01CT01E,T078S0F8,U078Q078,V078O07C,V03EN01F,W03FCJ01FE,Y01KF,gG099E,,^FS";
            }
            // The prefix comes after the logo but before any data fields, so caller commands can
            // change the settings that later fields use.
            label += labelPrefix;
            // Flags stack from y 20 in steps of lineSpacing, with default font height 50 and width
            // 48.
            int row = 20;
            int lineSpacing = 50;
            string fontSize = "50,48";
            // Counts the true flags among the five. Only when all five are set (count above 4)
            // does the stack shrink to 40-dot spacing and font. That gives rows 20, 60, 100, 140
            // and 180 instead of running to 220, where the barcode caption line starts.
            if(new bool[]{isCod,isUnb,isAod,isOversize,isHazardous}.Count(x=>x) > 4){lineSpacing=40; fontSize = "40,40";}
            // Unlike the other two formats, this one also prints the UNB flag, in second position.
            if (isCod) { label += "^FO020," + row.ToString() + "^A0N," + fontSize + "^FD" + "COD" + "^FS"; row += lineSpacing; }
            if (isUnb) { label += "^FO020," + row.ToString() + "^A0N," + fontSize + "^FD" + "UNB" + "^FS"; row += lineSpacing; }
            if (isAod) { label += "^FO020," + row.ToString() + "^A0N," + fontSize + "^FD" + "AOD" + "^FS"; row += lineSpacing; }
            if (isOversize) { label += "^FO020," + row.ToString() + "^A0N," + fontSize + "^FD" + "OVR" + "^FS"; row += lineSpacing; }
            if (isHazardous) { label += "^FO020," + row.ToString() + "^A0N," + fontSize + "^FD" + "HAZ" + "^FS"; row += lineSpacing; }
            // The shipper block starts at x 180 so it clears the flag column at x 20.
            label += "^FO180" + ",0020" + "^A0N," + "30,30" + "^FD" + "" + shipperName + "" + "^FS";
            label += "^FO180" + ",0055" + "^A0N," + "30,30" + "^FD" + "" + shipperAddress + "" + "^FS";
            label += "^FO180" + ",0090" + "^A0N," + "30,30" + "^FD" + "" + shipperCity + ", " + shipperState + " " + shipperZip + "" + "^FS";
            label += "^FO180" + ",0125" + "^A0N," + "30,30" + "^FD" + "" + shipperPhone + "" + "^FS";
            label += "^FO020" + ",0220" + "^A0N," + "36,34" + "^FD" + "Spee-Dee Barcode No:" + "^FS";
            label += "^FO520" + ",0220" + "^A0N," + "35,35" + "^FD" + "PKG:" + "^FS";
            label += "^FO610" + ",0220" + "^ADN," + "36,10" + "^FD" + "" + packageNumber + " OF " + packageCount + "" + "^FS";
            label += "^FO020" + ",0260" + "^A0N," + "35,35" + "^FD" + "" + trackingNumber.Substring(0, 2) + " " + trackingNumber.Substring(2, 6) + " " + trackingNumber.Substring(8, 2) + " " + trackingNumber.Substring(10, trackingNumber.Length - 10) + "" + "^FS";
            label += "^FO520" + ",0260" + "^A0N," + "35,35" + "^FD" + "WT:" + "^FS";
            label += "^FO610" + ",0260" + "^ADN," + "36,10" + "^FD" + "" + weight + "" + "^FS";
            // ^BY sets the barcode module width: 2 dots when the logo shares the row, 3 dots
            // otherwise, so the wider code fills the space the logo would use. ^BCN,205,N,N is a
            // Code 128 barcode 205 dots tall with no human-readable line, since the split number
            // is printed above it.
            if (PrintLogo)
            {
                label += "^FO020" + ",0310" + "^BY2,2.0" + "^BCN," + "205" + "," + "N" + "," + "N" + "^FD" + "" + trackingNumber + "" + "^FS";
            }
            else
            {
                label += "^FO020" + ",0310" + "^BY3,2.0" + "^BCN," + "205" + "," + "N" + "," + "N" + "^FD" + "" + trackingNumber + "" + "^FS";
            }
            label += "^FO300" + ",0525" + "^ABN," + "11,07" + "^FD" + "PELRETO 5.9.0 02/22" + "^FS";
            // The route code prints in a 125-dot font at x 630, to the right of the reference
            // lines.
            label += "^FO630" + ",0600" + "^A0N," + "125,125" + "^FD" + "" + routeCode + "" + "^FS";
            if (referenceValue1 != "")
            {
                label += "^FO040" + ",0560" + "^A0N," + "30,30" + "^FD" + "" + referenceCaption1.ToUpper() + ": " + referenceValue1.ToUpper() + "" + "^FS";
            }
            if (referenceValue2 != "")
            {
                label += "^FO040" + ",0590" + "^A0N," + "30,30" + "^FD" + "" + referenceCaption2.ToUpper() + ": " + referenceValue2.ToUpper() + "" + "^FS";
            }
            label += "^FO040" + ",0640" + "^A0N," + "30,30" + "^FD" + "" + referenceLine1 + "" + "^FS";
            label += "^FO040" + ",0670" + "^A0N," + "30,30" + "^FD" + "" + referenceLine2 + "" + "^FS";
            label += "^FO300" + ",0710" + "^A0N," + "48,42" + "^FD" + "Ship To:" + "^FS";
            // ^GB boxes 3 dots thick draw the same corner-only frame as the other formats: 100-dot
            // horizontal stubs at y 720 and 1180, and full 460-dot verticals at x 30 and 772.
            label += "^FO030" + ",0720" + "^GB" + "100,3" + ",3" + "^FS";//left top corner - horizontal
            label += "^FO675" + ",0720" + "^GB" + "100,3" + ",3" + "^FS";//right top corner - horizontal
            label += "^FO030" + ",0720" + "^GB" + "3,460" + ",3" + "^FS";//left side - vertical
            label += "^FO030" + ",1180" + "^GB" + "100,3" + ",3" + "^FS";//left bottom corner - horizontal
            label += "^FO675" + ",1180" + "^GB" + "100,3" + ",3" + "^FS";//right bottom corner - horizontal
            label += "^FO772" + ",0720" + "^GB" + "3,460" + ",3" + "^FS";//right side - vertical
            label += "^FO060,0750^A0N,35,30^FD^FS";
            // The compacted address rows are 40 dots apart from y 790 to 950. Bottom alignment
            // from CompactRecipientLines keeps the last address line directly above the extra
            // lines and city.
            label += "^FO060" + ",0790" + "^A0N" + "," + "35,30" + "^FD" + "" + compactedLines[0] + "" + "^FS";
            label += "^FO060" + ",0830" + "^A0N" + "," + "35,30" + "^FD" + "" + compactedLines[1] + "" + "^FS";
            label += "^FO060" + ",0870" + "^A0N" + "," + "35,30" + "^FD" + "" + compactedLines[2] + "" + "^FS";
            label += "^FO060" + ",0910" + "^A0N" + "," + "35,30" + "^FD" + "" + compactedLines[3] + "" + "^FS";
            label += "^FO060" + ",0950" + "^A0N" + "," + "35,30" + "^FD" + "" + compactedLines[4] + "" + "^FS";
            // The extra lines sit at y 990 and 1030, between the compacted block and the city at
            // 1080.
            if (!string.IsNullOrEmpty(recipientExtraLine1))
            {
                label += "^FO060" + ",990" + "^A0N" + "," + "35,30" + "^FD" + "" + recipientExtraLine1.ToUpper() + "" + "^FS";
            }
            if (!string.IsNullOrEmpty(recipientExtraLine2))
            {
                label += "^FO060" + ",1030" + "^A0N" + "," + "35,30" + "^FD" + "" + recipientExtraLine2.ToUpper() + "" + "^FS";
            }
            label += "^FO060" + ",1080" + "^A0N" + "," + "55,55" + "^FD" + "" + recipientCity + "" + "^FS";
            label += "^FO060" + ",1135" + "^A0N" + "," + "35,30" + "^FD" + "" + recipientPhone + "" + "^FS";
            // As in the other formats, only the first five ZIP characters print.
            label += "^FO520" + ",1125" + "^A0N" + "," + "55,55" + "^FD" + "" + recipientState + " " + recipientZip.Substring(0, 5) + "" + "^FS";
            label += labelSuffix;
            label += "^XZ";
            return label;

        }
       /// <summary>
       /// Builds an EPL label. Every command ends with LineFeed, and text and barcode data are
       /// wrapped in Quote characters. Positions are given as x then y in dots, growing down the
       /// label.
       /// </summary>
       public string GetEplLabel()
        {
            CompactRecipientLines();
            string label = "";
            // The header clears the image buffer (N) and sets label length and gap (Q), reference
            // point (R), density (D) and speed (S) before any fields.
            label = "M" + 132 + "," + "5" + "," + "5" + LineFeed + "N" + LineFeed + "Q" + "1230" + "," + "24" + LineFeed + "R" + "20" + "," + "0" + LineFeed + "D" + "10" + LineFeed + "S" + "6" + LineFeed + "ZB" + LineFeed;
            label += labelPrefix;
            // The line feed after the prefix ends any unterminated command the caller put in
            // LabelPrefix, so it stays separate from the first field.
            label += LineFeed;
            // Flag rows start at y 5 and step 45 per flag set; with COD and HAZ they land at 5 and
            // 50. UNB is not printed in this format.
            int row = 5;
            if (isCod) { label += "A" + "0" + "20" + "," + row.ToString() + "," + "0" + "," + "4" + "," + "2" + "," + "2" + "," + "N" + "," + Quote + "" + "COD" + "" + Quote + LineFeed; row += 45; }
            if (isAod) { label += "A" + "0" + "20" + "," + row.ToString() + "," + "0" + "," + "4" + "," + "2" + "," + "2" + "," + "N" + "," + Quote + "" + "AOD" + "" + Quote + LineFeed; row += 45; }
            if (isOversize) { label += "A" + "0" + "20" + "," + row.ToString() + "," + "0" + "," + "4" + "," + "2" + "," + "2" + "," + "N" + "," + Quote + "" + "OVR" + "" + Quote + LineFeed; row += 45; }
            if (isHazardous) { label += "A" + "0" + "20" + "," + row.ToString() + "," + "0" + "," + "4" + "," + "2" + "," + "2" + "," + "N" + "," + Quote + "" + "HAZ" + "" + Quote + LineFeed; row += 45; }
            label += "A" + "2" + "00" + "," + "020" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + "" + shipperName + "" + Quote + LineFeed;
            label += "A" + "2" + "00" + "," + "055" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + "" + shipperAddress + "" + Quote + LineFeed;
            label += "A" + "2" + "00" + "," + "090" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + "" + shipperCity + ", " + shipperState + " " + shipperZip + "" + Quote + LineFeed;
            label += "A" + "2" + "00" + "," + "125" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + "" + shipperPhone + "" + Quote + LineFeed;
            label += "A" + "0" + "10" + "," + "210" + "," + "0" + "," + "3" + "," + "1" + "," + "2" + "," + "N" + "," + Quote + "" + "SPEE-DEE BARCODE NO:" + "" + Quote + LineFeed;
            // Here the PKG caption and the package numbers share one text field, and WT and the
            // weight do the same below, rather than being split as in the other formats.
            label += "A" + "5" + "30" + "," + "210" + "," + "0" + "," + "3" + "," + "1" + "," + "2" + "," + "N" + "," + Quote + "" + "PKG:" + "" + packageNumber + " OF " + packageCount + "" + Quote + LineFeed;
            label += "A" + "0" + "10" + "," + "260" + "," + "0" + "," + "3" + "," + "1" + "," + "2" + "," + "N" + "," + Quote + "" + "" + trackingNumber.Substring(0, 2) + " " + trackingNumber.Substring(2, 6) + " " + trackingNumber.Substring(8, 2) + " " + trackingNumber.Substring(10, trackingNumber.Length - 10) + "" + Quote + LineFeed;
            label += "A" + "5" + "30" + "," + "260" + "," + "0" + "," + "3" + "," + "1" + "," + "2" + "," + "N" + "," + Quote + "" + "WT:" + "" + weight + "" + Quote + LineFeed;
            // Barcode command for the full tracking number at 10,330, 230 dots tall, with N
            // suppressing a human-readable line.
            label += "B" + "0" + "10" + "," + "330" + "," + "0" + "," + "1" + "," + "4" + "," + "4" + "," + "230" + "," + "N" + "," + Quote + "" + trackingNumber + "" + Quote + LineFeed;
            label += "A" + "0" + "250" + "," + "570" + "," + "0" + "," + "1" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + "" + "PELRETO V4.0 E200DPI 10/09" + "" + Quote + LineFeed;
            label += "A" + "6" + "30" + "," + "660" + "," + "0" + "," + "5" + "," + "2" + "," + "2" + "," + "N" + "," + Quote + "" + routeCode + "" + Quote + LineFeed;
            if (referenceValue1 != "")
            {
                label += "A" + "0" + "20" + "," + "610" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + "" + referenceCaption1.ToUpper() + ": " + referenceValue1.ToUpper() + "" + Quote + LineFeed;
            }
            if (referenceValue2 != "")
            {
                label += "A" + "0" + "20" + "," + "640" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + "" + referenceCaption2.ToUpper() + ": " + referenceValue2.ToUpper() + "" + Quote + LineFeed;
            }
            label += "A" + "0" + "20" + "," + "680" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + "" + referenceLine1 + "" + Quote + LineFeed;
            label += "A" + "0" + "20" + "," + "710" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + "" + referenceLine2 + "" + Quote + LineFeed;
            label += "A" + "3" + "00" + "," + "750" + "," + "0" + "," + "4" + "," + "1" + "," + "2" + "," + "N" + "," + Quote + "" + "SHIP TO:" + "" + Quote + LineFeed;
            // Six LO line-draw commands build the frame: 150- or 155-dot horizontal stubs at y 770
            // and 1200, and verticals of 435 and 430 dots at x 5 and 750.
            label += "LO" + "005" + "," + "770" + "," + "150" + "," + "5" + LineFeed + "LO" + "600" + "," + "770" + "," + "150" + "," + "5" + LineFeed + "LO" + "005" + "," + "1200" + "," + "150" + "," + "5" + LineFeed + "LO" + "600" + "," + "1200" + "," + "155" + "," + "5" + LineFeed + "LO" + "005" + "," + "770" + "," + "5" + "," + "435" + LineFeed + "LO" + "750" + "," + "770" + "," + "5" + "," + "430" + LineFeed;
            // Unlike the other formats, the compacted lines are inserted with no surrounding ""
            // pieces; the output is the same.
            label += "A" + "0" + "30" + "," + "855" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + compactedLines[0] + Quote + LineFeed;
            label += "A" + "0" + "30" + "," + "890" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + compactedLines[1] + Quote + LineFeed;
            label += "A" + "0" + "30" + "," + "925" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + compactedLines[2] + Quote + LineFeed;
            label += "A" + "0" + "30" + "," + "960" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + compactedLines[3] + Quote + LineFeed;
            label += "A" + "0" + "30" + "," + "995" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + compactedLines[4] + Quote + LineFeed;
            if (!string.IsNullOrEmpty(recipientExtraLine1))
            {
                label += "A" + "0" + "30" + "," + "1030" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + "" + recipientExtraLine1.ToUpper() + "" + Quote + LineFeed;
            }
            if (!string.IsNullOrEmpty(recipientExtraLine2))
            {
                label += "A" + "0" + "30" + "," + "1065" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + "" + recipientExtraLine2.ToUpper() + "" + Quote + LineFeed;
            }
            label += "A" + "0" + "30" + "," + "1110" + "," + "0" + "," + "4" + "," + "1" + "," + "2" + "," + "N" + "," + Quote + "" + recipientCity + "" + Quote + LineFeed;
            label += "A" + "0" + "30" + "," + "1170" + "," + "0" + "," + "4" + "," + "1" + "," + "1" + "," + "N" + "," + Quote + "" + recipientPhone + "" + Quote + LineFeed;
            label += "A" + "5" + "50" + "," + "1150" + "," + "0" + "," + "4" + "," + "1" + "," + "2" + "," + "N" + "," + Quote + "" + recipientState + " " + recipientZip.Substring(0, 5) + "" + Quote + LineFeed;
            label += labelSuffix;
            // P1 prints one copy of the formatted label. The extra line feed ends the command
            // stream.
            label += "P" + "1" + LineFeed + LineFeed;
            return label;
        }
       /// <summary>
       /// Fits varIn's text to exactly intLength when strPadding is one character. Longer text is
       /// cut to its first intLength characters, for example "12345" at length 4 gives "1234".
       /// Shorter text is padded on the right when intJustify is 1, and on the left for any other
       /// value: PadString(546, 4, 2, "0") gives "0546".
       /// </summary>
       public static string PadString(object varIn, int intLength, int intJustify, string strPadding)
        {
            try
            {
                string result;
                string text = varIn.ToString();
                // A zero or negative padCount means the text is already long enough, so it is
                // truncated instead of padded.
                int padCount = intLength - text.Length;
                if (padCount <= 0)
                {
                    result = text.Substring(0, intLength);
                    return result;
                }
                string padding = "";
                // strPadding is repeated padCount times, so a multi-character pad makes the result
                // longer than intLength, and an empty pad leaves the text short.
                for (int j = 1; j <= padCount; j++)
                {
                    padding += strPadding;
                }
                if (intJustify == 1)
                {
                    result = text + padding;
                }
                else
                {
                    result = padding + text;
                }
                return result;
            }
            catch
            {
                // Any exception, such as a null varIn or a negative intLength reaching Substring,
                // yields empty text rather than propagating.
                return string.Empty;
            }
        }

    }
}
