/*
 * Builds ZPL for the domestic label with USPS postage and eVS tracking, reading every value from
 * inherited UmiLabelVersion-aware label properties. Each dated layout follows the same path: get
 * sender and recipient lines from the base-class shuffle helpers, build a DataMatrix36Character,
 * split TrackingNumber after its eighth character, then append fields between ^XA and ^XZ. The two
 * halves are encoded as Code 128 with FNC1 before each half, and TrackingNodeSpaced prints the
 * part after the eighth character in groups of four. ToZpl prints the 2024 layout, which adds a
 * class-of-service box, a service banner and two small DataMatrix copies of the tracking number.
 * Every layout needs TrackingNumber set, and the 2024 layout in particular needs at least 32
 * characters.
 */
using System.Text;

namespace WeltaZo.Carriers.Umi.Label.Endicia
{
    /// <summary>
    /// Registered under TemplateOption.Domestic. Unlike the flat template, it prints a postage box
    /// and a USPS tracking section.
    /// </summary>
    [Template(TemplateOption.Domestic)]
    class DalsalorUmiVersionSevenDomestic : UmiDalsalorReadyLabel
    {
        /// <summary>
        /// Sets the inherited IsFlatOrInternational flag to false, the opposite of the flat
        /// template.
        /// </summary>
        public DalsalorUmiVersionSevenDomestic()
        {
            IsFlatOrInternational= false;
        }
        /// <summary>
        /// Prints the 2024 layout. The 2015, 2016 and 2018 methods remain public alternatives.
        /// </summary>
        public override string ToZpl() => this.DomesticZpl07222024();

        /// <summary>
        /// Outputs the printable zpl for a domestic label with tracking code
        /// delimited into two parts.
        /// </summary>
        /// <returns></returns>
        [bsz.SdsVersion("2015")]
        public string DomesticZpl07162015()
        {
            var zpl = new System.Text.StringBuilder();
            // This layout passes FromCountry as the sixth line. The later layouts pass an empty
            // string instead.
            var from = this.ShuffleFromAddressLines(this.FromContact, this.FromCompany, this.FromAddress1, this.FromAddress2, $"{this.FromCity} {this.FromState} {this.FromPostalCode}", this.FromCountry);
            var to = this.ShuffleToAddressLines(this.ToContact, this.ToCompany, this.ToAddress1, this.ToAddress2);
            var barcode = new DataMatrix36Character(this);
            zpl.Append("^XA^LH000,000");
            // FROM
            zpl.AppendFormat("^FO040,050^ADN,18,10^FD{0}^FS", from[0]);
            zpl.AppendFormat("^FO040,070^ADN,18,10^FD{0}^FS", from[1]);
            zpl.AppendFormat("^FO040,090^ADN,18,10^FD{0}^FS", from[2]);
            zpl.AppendFormat("^FO040,110^ADN,18,10^FD{0}^FS", from[3]);
            zpl.AppendFormat("^FO040,130^ADN,18,10^FD{0}^FS", from[4]);
            zpl.AppendFormat("^FO040,150^ADN,18,10^FD{0}^FS", from[5]);
            // SHIP TO
            zpl.Append(@"^FO550,050^GB225,140,4^FS");
            zpl.AppendFormat("^FO600,068^A0N,20,18^FD{0}^FS", MailClass);
            zpl.Append(@"^FO595,098^A0N,20,18^FDU.S. POSTAGE PAID^FS");
            zpl.Append(@"^FO575,128^A0N,20,18^FDUPS MAIL INNOVATIONS^FS");
            zpl.Append(@"^FO650,158^A0N,20,18^FDeVS^FS");
            zpl.AppendFormat("^FO100,215^ADN,18,10^FD{0}^FS", this.UspsEndorsement);
            zpl.Append(@"^FO040,280^A0N,38,36^FDSHIP^FS");
            zpl.Append(@"^FO040,315^A0N,38,36^FDTO:^FS");
            zpl.AppendFormat("^FO135,280^ADN,36,10^FD{0}^FS", to[0]);
            zpl.AppendFormat("^FO135,315^ADN,36,10^FD{0}^FS", to[1]);
            zpl.AppendFormat("^FO135,350^ADN,36,10^FD{0}^FS", to[2]);
            zpl.AppendFormat("^FO135,385^ADN,36,10^FD{0}^FS", to[3]);
            zpl.AppendFormat("^FO135,420^A0N,46,44^FD{0} {1} {2}^FS", this.ToCity, this.ToStateRegion, this.ToPostalCode);
            // barcode
            zpl.Append(@"^FO030,0510^GB760,0,4^FS");
            zpl.Append(@"^FO045,0525^BY2,2,2^BXN,4,200,,,,^FH^FD" + barcode.ToMux() + "^FS");
            zpl.Append(@"^FO235,0510^GB0,200,4^FS");
            zpl.Append(@"^FO265,0545^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            zpl.AppendFormat("^FO265,0600^ADN,26,12^FDPOSTAL CODE: {0}^FS", this.ReferencePostalCode);
            zpl.AppendFormat("^FO265,0630^ADN,26,12^FDPACKAGE ID #: {0}^FS", this.PackageID);
            zpl.AppendFormat("^FO265,0660^ADN,26,12^FDCOST CENTER #: {0}^FS", this.CostCenter);
            zpl.Append(@"^FO030,0710^GB760,0,4^FS");
            zpl.Append(@"^FO575,0721^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
            // 15-dot rules at y=745 and y=1030 enclose the tracking heading, barcode and digits.
            zpl.Append(@"^FO030,0745^GB760,0,15^FS");
            zpl.Append(@"^FO260,0770^A0N,36,38^FDUSPS TRACKING # eVS^FS");
            // >; starts Code 128 subset C and >8 inserts FNC1, once before each half. For
            // TrackingNumber "ABCDEFGH..." the halves are "ABCDEFGH" and the rest. Substring
            // throws ArgumentOutOfRangeException if TrackingNumber is shorter than 8 characters.
            zpl.AppendFormat("^FO040,0825^BY3,2.0^BCN,146,N,N,N^FD>;>8{0}>;>8{1}^FS",
                this.TrackingNumber.Substring(0, 8), this.TrackingNumber.Substring(8, this.TrackingNumber.Length - 8));
            // ^BC was given N for the interpretation line, so the readable digits are printed here
            // instead, spaced by TrackingNodeSpaced.
            zpl.AppendFormat("^FO185,0997^A0N,32,32,12,18^FD{0}^FS", TrackingNodeSpaced());
            zpl.Append(@"^FO030,1030^GB760,0,15^FS");
            zpl.AppendFormat("^FO030,1140^ADN,18,10^FD{0} {1}^FS", this.LabelRef1Text, this.LabelRef1Field);
            zpl.AppendFormat("^FO030,1160^ADN,18,10^FD{0} {1}^FS", this.LabelRef2Text, this.LabelRef2Field);
            zpl.AppendFormat("^FO030,1180^ADN,18,10^FD{0} {1}^FS", this.LabelRef3Text, this.LabelRef3Field);
            zpl.Append(@"^XZ");
            return zpl.ToString();
        }

        [bsz.SdsVersion("2016")]
        public string DomesticZpl08292016()
        {
            var zpl = new System.Text.StringBuilder();
            // The country slot gets an empty string, so the sixth entry holds no country.
            var from = this.ShuffleFromAddressLines(this.FromContact, this.FromCompany, this.FromAddress1, this.FromAddress2, $"{this.FromCity} {this.FromState} {this.FromPostalCode}", string.Empty);
            var to = this.ShuffleToAddressLines(this.ToContact, this.ToCompany, this.ToAddress1, this.ToAddress2);
            var barcode = new DataMatrix36Character(this);
           
            zpl.Append("^XA");
            // FROM
            zpl.AppendFormat("^FO040,028^A0N,24,24^FD{0}^FS", from[0]);
            zpl.AppendFormat("^FO040,051^A0N,24,24^FD{0}^FS", from[1]);
            zpl.AppendFormat("^FO040,074^A0N,24,24^FD{0}^FS", from[2]);
            zpl.AppendFormat("^FO040,097^A0N,24,24^FD{0}^FS", from[3]);
            zpl.AppendFormat("^FO040,120^A0N,24,24^FD{0}^FS", from[4]);
            zpl.AppendFormat("^FO040,143^A0N,24,24^FD{0}^FS", from[5]);
            // SHIP TO


            zpl.Append(@"^FO550,030^GB220,140,4^FS");
            // ^FT places the text baseline at the given point. ^FB200,,,C centers each line in a
            // 200-dot block inside the 220-dot box.
            zpl.AppendFormat("^FT565,060^A0N,20,18^FB200,,,C^FD{0}^FS", MailClass);
            zpl.Append(@"^FT565,090^A0N,20,18^FB200,,,C^FDU.S. POSTAGE PAID^FS");
            zpl.Append(@"^FT565,120^A0N,20,18^FB200,,,C^FDUPS MAIL INNOVATIONS^FS");
            zpl.Append(@"^FT565,150^A0N,20,18^FB200,,,C^FDeVS^FS");
            zpl.AppendFormat("^FO100,167^A0N,24,24^FD{0}^FS", this.UspsEndorsement);
            zpl.Append(@"^FO040,248^A0N,38,36^FDSHIP^FS");
            zpl.Append(@"^FO040,283^A0N,38,36^FDTO:^FS");
            // The recipient lines start at y=218, above the SHIP caption at y=248, so the caption
            // sits level with the middle lines.
            zpl.AppendFormat("^FO135,218^A0N,30,30^FD{0}^FS", to[0]);
            zpl.AppendFormat("^FO135,246^A0N,30,30^FD{0}^FS", to[1]);
            zpl.AppendFormat("^FO135,274^A0N,30,30^FD{0}^FS", to[2]);
            zpl.AppendFormat("^FO135,302^A0N,30,30^FD{0}^FS", to[3]);
            zpl.AppendFormat("^FO135,330^A0N,46,44^FD{0} {1} {2}^FS", this.ToCity, this.ToStateRegion, this.ToPostalCode);
            // barcode
            zpl.Append(@"^FO030,370^GB760,0,4^FS");
            zpl.Append(@"^FO045,383^BY2,2,2^BXN,4,200,,,,^FH^FD" + barcode.ToMux() + "^FS");
            zpl.Append(@"^FO235,370^GB0,190,4^FS");
            zpl.Append(@"^FO265,405^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            zpl.AppendFormat("^FO265,460^ADN,26,12^FDMMID #: {0}^FS", this.DataMatrixMailManifestID);
            zpl.AppendFormat("^FO265,490^ADN,26,12^FDPACKAGE ID #: {0}^FS", this.PackageID);
            zpl.AppendFormat("^FO265,520^ADN,26,12^FDCOST CENTER #: {0}^FS", this.CostCenter);
            zpl.Append(@"^FO030,560^GB760,0,4^FS");
            zpl.AppendFormat("^FO575,569^ABN,11,07^FD{0}^FS", UmiLabelVersion.Version2016);
            zpl.Append(@"^FO030,586^GB760,0,15^FS");
            zpl.Append(@"^FO260,611^A0N,36,38^FDUSPS TRACKING # eVS^FS");
            zpl.AppendFormat("^FO040,666^BY3,2.0^BCN,146,N,N,N^FD>;>8{0}>;>8{1}^FS",
                this.TrackingNumber.Substring(0, 8), this.TrackingNumber.Substring(8, this.TrackingNumber.Length - 8));
            zpl.AppendFormat("^FO185,838^A0N,32,32,12,18^FD{0}^FS", TrackingNodeSpaced());
            zpl.Append(@"^FO030,871^GB760,0,15^FS");
            zpl.AppendFormat("^FO030,961^A0N,24,24^FD{0} {1}^FS", this.LabelRef1Text, this.LabelRef1Field);
            zpl.AppendFormat("^FO030,991^A0N,24,24^FD{0} {1}^FS", this.LabelRef2Text, this.LabelRef2Field);
            zpl.AppendFormat("^FO030,1021^A0N,24,24^FD{0} {1}^FS", this.LabelRef3Text, this.LabelRef3Field);
            zpl.Append(@"^XZ");
            return zpl.ToString();
        }
        [bsz.SdsVersion("2018")]
        public string DomesticZpl03012018()
        {
            var zpl = new System.Text.StringBuilder();
            var from = this.ShuffleFromAddressLines(this.FromContact, this.FromCompany, this.FromAddress1, this.FromAddress2, $"{this.FromCity} {this.FromState} {this.FromPostalCode}", string.Empty);
            var to = this.ShuffleToAddressLines(this.ToContact, this.ToCompany, this.ToAddress1, this.ToAddress2);
            var barcode = new DataMatrix36Character(this);
           
            zpl.Append("^XA");
            // FROM
            zpl.AppendFormat("^FO040,028^A0N,24,24^FD{0}^FS", from[0]);
            zpl.AppendFormat("^FO040,051^A0N,24,24^FD{0}^FS", from[1]);
            zpl.AppendFormat("^FO040,074^A0N,24,24^FD{0}^FS", from[2]);
            zpl.AppendFormat("^FO040,097^A0N,24,24^FD{0}^FS", from[3]);
            zpl.AppendFormat("^FO040,120^A0N,24,24^FD{0}^FS", from[4]);
            zpl.AppendFormat("^FO040,143^A0N,24,24^FD{0}^FS", from[5]);
            // SHIP TO
            zpl.Append(@"^FO510,030^GB280,140,4^FS");
            // "\\&" in this regular string yields the same ZPL \& as the verbatim strings on the
            // next lines. \& is the ^FB line-break sequence.
            zpl.AppendFormat("^FT500,060^A0N,20,18^FB300,,,C^FD{0}\\&^FS", MailClass);
            zpl.Append(@"^FT500,090^A0N,20,18^FB300,,,C^FDU.S. POSTAGE PAID\&^FS");
            zpl.Append(@"^FT500,120^A0N,20,18^FB300,,,C^FDUPS MAIL INNOVATIONS\&^FS");
            zpl.Append(@"^FT500,150^A0N,20,18^FB300,,,C^FDeVS\&^FS");
            zpl.AppendFormat("^FO100,167^A0N,24,24^FD{0}^FS", this.UspsEndorsement);
            zpl.Append(@"^FO040,248^A0N,38,36^FDSHIP^FS");
            zpl.Append(@"^FO040,283^A0N,38,36^FDTO:^FS");
            zpl.AppendFormat("^FO135,218^A0N,30,30^FD{0}^FS", to[0]);
            zpl.AppendFormat("^FO135,246^A0N,30,30^FD{0}^FS", to[1]);
            zpl.AppendFormat("^FO135,274^A0N,30,30^FD{0}^FS", to[2]);
            zpl.AppendFormat("^FO135,302^A0N,30,30^FD{0}^FS", to[3]);
            zpl.AppendFormat("^FO135,330^A0N,46,44^FD{0} {1} {2}^FS", this.ToCity, this.ToStateRegion, this.ToPostalCode);
            
            // barcode
            zpl.Append(@"^FO030,370^GB760,4,4^FS");
            zpl.Append(@"^FO045,383^BY2,2,2^BXN,4,200,,,,^FH^FD" + barcode.ToMux() + "^FS");
            zpl.Append(@"^FO235,370^GB4,190,4^FS");
            zpl.Append(@"^FO265,405^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            zpl.AppendFormat("^FO265,460^ADN,26,12^FDMMID #: {0}^FS", this.DataMatrixMailManifestID);
            zpl.AppendFormat("^FO265,490^ADN,26,12^FDPACKAGE ID #: {0}^FS", this.PackageID);
            zpl.AppendFormat("^FO265,520^ADN,26,12^FDCOST CENTER #: {0}^FS", this.CostCenter);
            zpl.Append(@"^FO030,560^GB760,4,4^FS");

            zpl.AppendFormat("^FO575,569^A0N,14,18^FD{0}^FS", UmiLabelVersion.Version2018);
            // The height is omitted, so it defaults to the thickness and draws a 760 by 15 bar.
            zpl.Append(@"^FO030,586^GB760,,15^FS");
            zpl.Append(@"^FO260,611^A0N,36,38^FDUSPS TRACKING # eVS^FS");
            zpl.AppendFormat("^FO040,666^BY3,2.0^BCN,146,N,N,N^FD>;>8{0}>;>8{1}^FS",
                this.TrackingNumber.Substring(0, 8), this.TrackingNumber.Substring(8, this.TrackingNumber.Length - 8));
            zpl.AppendFormat("^FO185,838^A0N,32,32^FD{0}^FS", TrackingNodeSpaced());
            zpl.Append(@"^FO030,871^GB760,,15^FS");
            zpl.AppendFormat("^FO030,961^A0N,24,24^FD{0} {1}^FS", this.LabelRef1Text, this.LabelRef1Field);
            zpl.AppendFormat("^FO030,991^A0N,24,24^FD{0} {1}^FS", this.LabelRef2Text, this.LabelRef2Field);
            zpl.AppendFormat("^FO030,1021^A0N,24,24^FD{0} {1}^FS", this.LabelRef3Text, this.LabelRef3Field);
            zpl.Append(@"^XZ");
            return zpl.ToString();
        }

        [bsz.SdsVersion("2024")]
        public string DomesticZpl07222024()
        {
            var zpl = new System.Text.StringBuilder();
            // Passes an empty contact, so the company is offered as the first sender entry. Only
            // from[0] to from[3] are printed below.
            var from = this.ShuffleFromAddressLines("", this.FromCompany, this.FromAddress1, this.FromAddress2, $"{this.FromCity} {this.FromState} {this.FromPostalCode}", string.Empty);
            var to = this.ShuffleToAddressLines(this.ToContact, this.ToCompany, this.ToAddress1, this.ToAddress2);
            var barcode = new DataMatrix36Character(this);
            // td1 and td2 are computed once and shared by the Code 128 and both small DataMatrix
            // symbols, so all three encode the same split.
            var td1 = this.TrackingNumber.Substring(0, 8);
            var td2 = this.TrackingNumber.Substring(8, this.TrackingNumber.Length - 8);
            // Throws unless TrackingNumber has at least 32 characters (see TrackingNodeSpaced).
            var spacedtracking = this.TrackingNodeSpaced();
            zpl.Append("^XA");

            // Outline of the 230 by 180 class-of-service box at 10,10.
            zpl.Append(@"^FO010,0010^GB230,180,3^FS");

            // The Ground Advantage flags are checked first, so a label that is also flagged
            // Priority Mail still gets G. If no flag is set, the box gets an X.
            if (this.IsGroundAdvantageOffshore || this.IsGroundAdvantage)
            {
                // ^FB210,,,C centers the letter in a 210-dot block, and the 180-dot font nearly
                // fills the box height.
                zpl.Append(@"^FO0010,0040^FB210,,,C,^A0N,180,200^FDG\&^FS");
            }
            else if (this.IsPriorityMail)
            {
                zpl.Append(@"^FO0010,0040^FB210,,,C,^A0N,180,200^FDP\&^FS");
            }
            else 
            {
                // Draw an X in the square outline for class of service box
                zpl.Append(@"^FO0010,0010^GD230,180,5,,R^FS");
                // R draws the / diagonal and L the \ diagonal. Both share the outline's origin and
                // 230 by 180 size, so together they cross corner to corner.
                zpl.Append(@"^FO0010,0010^GD230,180,5,,L^FS");
            }

            // A 340 by 150 postage box. Each ^FB300,1,0,C line is one line centered within 300
            // dots.
            zpl.Append(@"^FO450,0020^GB340,150,3^FS");

            zpl.AppendFormat(@"^FO480,0040^ADN,24,10^FB300,1,0,C^FD{0}\&^FS", this.MailClass);
            zpl.Append(@"^FO480,0070^ADN,24,10^FB300,1,0,C^FDU.S. POSTAGE PAID\&^FS");
            zpl.Append(@"^FO480,0100^ADN,24,10^FB300,1,0,C^FDUPS MAIL INNOVATIONS\&^FS");
            zpl.Append(@"^FO480,0130^ADN,24,10^FB300,1,0,C^FDeVS\&^FS");

            // A rule starting at x=230, the right edge of the class box, underlines the postage
            // area.
            zpl.Append(@"^FO230,0187^GB565,3,3^FS");

            // ^CI changes the character encoding for this field and every field after it in the
            // format, not only the banner.
            zpl.Append(@"^CI27");
            // ^FH lets ServiceBanner carry hex escapes. The banner is centered on a single line
            // across 780 dots.
            zpl.AppendFormat(@"^FO010,0205^A0N,60,55^FB780,1,0,C^FH^FD{0}\&^FS", this.ServiceBanner);

            zpl.Append(@"^FO010,0260^GB785,3,3^FS");

            // Baselines step 30 dots from y=295. from[4] and from[5] are not printed in this
            // layout.
            zpl.AppendFormat(@"^FT20,295^A0N,24,24^FD{0}^FS", from[0]);
            zpl.AppendFormat(@"^FT20,325^A0N,24,24^FD{0}^FS", from[1]);
            zpl.AppendFormat(@"^FT20,355^A0N,24,24^FD{0}^FS", from[2]);
            zpl.AppendFormat(@"^FT20,385^A0N,24,24^FD{0}^FS", from[3]);

            zpl.AppendFormat(@"^FT30,410^A0N,24,24^FD{0}^FS", this.UspsEndorsement);



            // SHIP TO  
            zpl.Append(@"^FO140,448^A0N,38,36^FDSHIP^FS");
            // The SHIP TO caption and address start further right than in older layouts, at x=140
            // and x=235. The DataMatrix at 27,460 is about 80 dots wide (20 modules of 4 dots).
            zpl.Append(@"^FO140,483^A0N,38,36^FDTO:^FS");
            zpl.AppendFormat(@"^FO235,418^A0N,30,30^FD{0}^FS", to[0]);
            zpl.AppendFormat(@"^FO235,446^A0N,30,30^FD{0}^FS", to[1]);
            zpl.AppendFormat(@"^FO235,474^A0N,30,30^FD{0}^FS", to[2]);
            zpl.AppendFormat(@"^FO235,502^A0N,30,30^FD{0}^FS", to[3]);
            zpl.AppendFormat(@"^FO235,535^A0N,40,30^FD{0} {1} {2}^FS", this.ToCity, this.ToStateRegion, this.ToPostalCode);

            zpl.Append(@"^FO030,586^GB760,,15^FS");  // line above tracking

            // The heading is centered in a 750-dot block instead of placed at a fixed x.
            zpl.Append(@"^FO30,611^FB750,,,C,^A0N,36,38^FDUSPS TRACKING # eVS\&^FS");
            // Same FNC1 split as the older layouts, with the bar height raised from 146 to 155.
            zpl.AppendFormat(@"^FO45,666^BY3,2.0^BCN,155,N,N,N^FD>;>8{0}>;>8{1}^FS", td1, td2);
            zpl.AppendFormat(@"^FO30,838^FB750,,,C,^A0N,32,32^FD{0}\&^FS", spacedtracking);

            zpl.Append(@"^FO030,871^GB760,,15^FS");  // line below tracking

            // If we ever change this mail to be 6x9, we might need to increase the location of the module divider
            zpl.AppendFormat(@"^FO575,895^A0N,14,18^FD{0}^FS", UmiLabelVersion.Version2018);
            // The box runs from y=910 to y=1090, 180 dots, the same height as the divider on the
            // next line.
            zpl.Append(@"^FO030,910^GB760,4,4^FS");   // Top line in barcode/refcode box
            zpl.Append(@"^FO435,910^GB4,180,4^FS");   // Bar between barcode and refcode

            // Ref Code Box
            zpl.Append(@"^FO030,930^A0N,42,36^FDUPS MAIL INNOVATIONS^FS");
            // The reference block sits left of the x=435 divider, and the DataMatrix sits right of
            // it at x=475.
            zpl.AppendFormat(@"^FO030,990^ADN,26,12^FDMMID #: {0}^FS", this.DataMatrixMailManifestID);
            zpl.AppendFormat(@"^FO030,1020^ADN,26,12^FDPACKAGE ID #: {0}^FS", this.PackageID);
            zpl.AppendFormat(@"^FO030,1050^ADN,26,12^FDCOST CENTER #: {0}^FS", this.CostCenter);
            zpl.Append(@"^FO030,1090^GB760,4,4^FS"); // Bottom line in barcode/refcode box
            // Barcode 

            zpl.Append(@"^FO475,925^BY2,2,2^BXN,4,200,,,,^FH^FD" + barcode.ToMux() + "^FS");
            // Reference baselines at 1120, 1150 and 1180 fall below the box's bottom rule at
            // y=1090.
            zpl.AppendFormat(@"^FT30,1120^A0N,24,24^FD{0} {1}^FS", this.LabelRef1Text, this.LabelRef1Field);
            zpl.AppendFormat(@"^FT30,1150^A0N,24,24^FD{0} {1}^FS", this.LabelRef2Text, this.LabelRef2Field);
            zpl.AppendFormat(@"^FT30,1180^A0N,24,24^FD{0} {1}^FS", this.LabelRef3Text, this.LabelRef3Field);

            // A 20x20 ECC 200 symbol with format 6 and '_' as the escape character, so each _1 is
            // FNC1. It carries the same td1 and td2 split as the Code 128.
            zpl.AppendFormat(@"^FO27,460^BXN,4,200,20,20,6,_^FD_1{0}_1{1}^FS", td1, td2);
            // A second copy of the same symbol in the bottom-right corner.
            zpl.AppendFormat(@"^FO703,1110^BXN,4,200,20,20,6,_^FD_1{0}_1{1}^FS", td1, td2);
            zpl.Append(@"^XZ");
            return zpl.ToString();
        }

        /// <summary>
        /// Returns the part after the eighth character in groups of four separated by spaces, for
        /// the readable line under the barcode.
        /// </summary>
        private string TrackingNodeSpaced()
        {
            // Substring(8) throws if TrackingNumber is shorter than 8 characters.
            System.Text.StringBuilder bldr = new System.Text.StringBuilder(this.TrackingNumber.Substring(8));
            // Each index allows for the spaces already inserted, so the spaces fall after every
            // fourth original character. The last insert at 29 needs at least 24 characters in the
            // remainder. For remainder "12345678901234567890123456" the result is "1234 5678 9012
            // 3456 7890 1234 56". With exactly 24 characters, the result ends with a trailing
            // space.
            bldr.Insert(4, " ", 1);
            bldr.Insert(9, " ", 1);
            bldr.Insert(14, " ", 1);
            bldr.Insert(19, " ", 1);
            bldr.Insert(24, " ", 1);
            bldr.Insert(29, " ", 1);
            return bldr.ToString();
        }
    }
}
