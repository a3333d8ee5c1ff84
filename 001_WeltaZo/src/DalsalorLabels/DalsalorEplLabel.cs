/*
 * Builds label-printer command text for a carrier shipping label, its backup document page and the
 * fragments placed into it. The constructor assembles the main label once and keeps it in
 * shippingLabel, where each variable value is left as a literal brace token such as
 * {TrackingNumber} rather than a real value. The properties return further fragments or whole
 * pages as separate strings, and several of them are empty for this layout. FormatMaxiCode is a
 * separate text transformation that turns escape tokens in maxicode data into control characters
 * and splits its leading prefix into comma-separated fields.
 */
using System.Text;

namespace DalsalorLabels
{
    internal class DalsalorEplLabel : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelTemplate
    {
        /// <summary>
        /// Filled once by the constructor from BuildShippingLabel and afterwards replaced only
        /// through the ShippingLabel setter.
        /// </summary>
        private string shippingLabel;

        /// <summary>
        /// Character 34 is the double quote that must wrap every text and barcode value in the
        /// commands; it is kept as a field so format strings need no escaping.
        /// </summary>
        private string quote = char.ConvertFromUtf32(34);

        /// <summary>
        /// Line feed (character 10) ends most commands; text and barcode commands end with it
        /// alone.
        /// </summary>
        private string lineFeed = char.ConvertFromUtf32(10);

        /// <summary>
        /// Carriage return (character 13) is placed before the line feed only on the line-drawing
        /// commands and after it in the final print command.
        /// </summary>
        private string carriageReturn = char.ConvertFromUtf32(13);

        /// <summary>
        /// BuildShippingLabel reads quote, lineFeed and carriageReturn, so it relies on the field
        /// initializers having run, which C# guarantees before the constructor body.
        /// </summary>
        public DalsalorEplLabel()
        {
            shippingLabel = BuildShippingLabel();
        }

        /// <summary>
        /// Precondition: the input must contain "[" and must not start with it, because IndexOf
        /// returning -1 makes Substring throw and an empty prefix makes Replace throw. The prefix
        /// must also be at least six characters long, and the long branch reads up to index 8 of
        /// the part after the sixth character.
        /// </summary>
        public string FormatMaxiCode(string maxiCode)
        {
            // The five replacements turn the escape tokens _1E, _1D, _04, _0D and _1C into the
            // characters 30, 29, 4, 13 and 28, so the data can travel as plain text until it is
            // formatted here.
            maxiCode = maxiCode.Replace("_1E", char.ConvertFromUtf32(30));
            maxiCode = maxiCode.Replace("_1D", char.ConvertFromUtf32(29));
            maxiCode = maxiCode.Replace("_04", char.ConvertFromUtf32(4));
            maxiCode = maxiCode.Replace("_0D", char.ConvertFromUtf32(13));
            maxiCode = maxiCode.Replace("_1C", char.ConvertFromUtf32(28));
            // Escapes each double quote as backslash-quote so it cannot close the quoted value in
            // the command the result is placed into.
            maxiCode = maxiCode.Replace("\"", "\\\"");
            // The prefix is everything before the first "["; it is then taken out of maxiCode and
            // rebuilt with commas before being joined back on the front.
            string text = maxiCode.Substring(0, maxiCode.IndexOf("["));
            // Replace removes every occurrence of the prefix, not only the leading one, so a
            // repeat of the same text later in the data is removed as well.
            maxiCode = maxiCode.Replace(text, string.Empty);
            // text2 is the prefix after its first six characters; those six are split into two
            // groups of three below.
            string text2 = text.Substring(6, text.Length - 6);
            // Example: prefix "123456" + "ABCDE" gives text2 "ABCDE", length 5, so the result
            // starts "123,456,ABCDE,". Prefix "123456" + "ABCDE6789" gives text2 of length 9, so
            // the result starts "123,456,ABCDE,6789,". The trimmed length decides the branch, but
            // the untrimmed text2 is what gets copied in the short case.
            if (text2.Trim().Length <= 6)
            {
                text = text.Substring(0, 3) + "," + text.Substring(3, 3) + "," + text2 + ",";
            }
            else
            {
                // Only the first nine characters of text2 are kept in this branch: five, then
                // four, each followed by a comma.
                text = text.Substring(0, 3) + "," + text.Substring(3, 3) + "," + text2.Substring(0, 5) + "," + text2.Substring(5, 4) + ",";
            }
            // The rebuilt prefix already ends with a comma, so it joins directly onto the
            // remaining data, which now begins with "[".
            return text + maxiCode;
        }

        /// <summary>
        /// A filled line-drawing command; unlike the text commands it ends with carriage return
        /// then line feed.
        /// </summary>
        public string BlackBox => $"LE660,624,140,112{carriageReturn}{lineFeed}";

        /// <summary>
        /// The interpolated literal "{ServiceIcon}" appears in the output as that brace token,
        /// quoted, so the fragment still holds a token and not a real icon value.
        /// </summary>
        public string ServiceIcon => $"A0650,635,0,5,1,2,N,{quote}{"{ServiceIcon}"}{quote}{lineFeed}";

        /// <summary>
        /// Ends with "\n", the same character as lineFeed, because the label template inserts its
        /// {RefrigerationIndicator} token with no line ending of its own.
        /// </summary>
        public string RefrigerationIndicator => "A585,155,0,3,2,3,N,\"RFG\"\n";

        /// <summary>
        /// These empty fragments contribute no commands for this layout.
        /// </summary>
        public string MaxiCodePlaceHolder => string.Empty;

        public string AccessPointContent => string.Empty;

        public string PaperlessInvoiceContent => string.Empty;

        /// <summary>
        /// Ends with its own line feed because the {HeavyweightOverrideMaxicode} token in the label
        /// template is written with no terminator after it.
        /// </summary>
        public string HeavyweightOverrideMaxicode => $"A095,455,0,4,4,4,N,{quote}H{quote}{lineFeed}";

        public string WarsawAgreement => string.Empty;

        public string WorldEaseOverLabel => string.Empty;

        /// <summary>
        /// Builds a complete page: the same seven setup commands as the main label, a header with
        /// the shipment and tracking tokens, three ruled lines, a block of fixed terms text,
        /// signature and date captions, a control-number token and a final print command. The
        /// result is built anew on every read.
        /// </summary>
        public string SecondPageWarsawAgreement
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendFormat("M132,5,5{0}", lineFeed);
                stringBuilder.AppendFormat("N{0}", lineFeed);
                stringBuilder.AppendFormat("Q1230,24{0}", lineFeed);
                stringBuilder.AppendFormat("R20,0{0}", lineFeed);
                stringBuilder.AppendFormat("D10{0}", lineFeed);
                stringBuilder.AppendFormat("S3{0}", lineFeed);
                stringBuilder.AppendFormat("ZB{0}", lineFeed);
                stringBuilder.AppendFormat("A060,55,0,2,1,2,N,{0}Backup Document - Please Place on Package{1}{2}", quote, quote, lineFeed);
                // The doubled braces are AppendFormat escapes, so the output holds the
                // single-brace token "SHP# {ShipmentNumber}".
                stringBuilder.AppendFormat("A380,115,0,2,1,2,N,{0}SHP# {{ShipmentNumber}}{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A060,115,0,2,1,2,N,{0}TR# {{TrackingNumber}}{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("LE000,170,780,12{0}{1}", carriageReturn, lineFeed);
                stringBuilder.AppendFormat("LE000,595,780,12{0}{1}", carriageReturn, lineFeed);
                stringBuilder.AppendFormat("LE000,1135,780,6{0}{1}", carriageReturn, lineFeed);
                stringBuilder.AppendFormat("A490,1160,0,1,1,2,N,{0}DATE:{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,1160,0,1,1,2,N,{0}SHIPPER'S SIGNATURE:{1}{2}", quote, quote, lineFeed);
                // The terms paragraph is one text command per printed row, each row 25 dots lower
                // than the one before, from 630 down to 1080; changing the wording means keeping
                // each row within the label width and the steps even.
                stringBuilder.AppendFormat("A002,630,0,1,1,2,N,{0}Shipper agrees to the applicable DALSALOR Terms and Conditions of Carriage/{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,655,0,1,1,2,N,{0}Service (found at www.dalsalor.com and DALSALOR Service Centers). If the carriage{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,680,0,1,1,2,N,{0}involves an ultimate destination or stop in a country other than the {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,705,0,1,1,2,N,{0}country of departure, the Convention for the Unification of the Certain Rules {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,730,0,1,1,2,N,{0}Relating to International Transportation by Air, as amended (Warsaw {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,755,0,1,1,2,N,{0}Convention) may apply and in most cases limits DALSALOR's liability for loss or {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,780,0,1,1,2,N,{0}damage to cargo. Shipments transported partly or solely by road into or from {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,805,0,1,1,2,N,{0}Da country that is party to the Convention on the Contract for the {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,830,0,1,1,2,N,{0}International Carriage of Goods by Road (the CMR) are subject to the provisions{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,855,0,1,1,2,N,{0}of the CMR, notwithstanding any clause contrary in the DALSALOR Terms. Except as{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,880,0,1,1,2,N,{0}otherwise governed by Warsaw Convention, CMR or other mandatory law, the DALSALOR {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,905,0,1,1,2,N,{0}Terms limit DALSALOR's liability for loss, damage, and delay of this shipment. {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,930,0,1,1,2,N,{0}There are no stopping places which are agreed at the time of tender of the {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,955,0,1,1,2,N,{0}shipment, and DALSALOR reserves the right to route the shipment in any way it {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,980,0,1,1,2,N,{0}deems appropriate. Where allowed by law, the shipper authorizes DALSALOR to act {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,1005,0,1,1,2,N,{0}Das forwarding agent for export control and custom purposes. If exported from {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,1030,0,1,1,2,N,{0}the US, shipper certifies that these commodities, technology or software were {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,1055,0,1,1,2,N,{0}exported from the US in accordance with the Export Administration regulations. {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,1080,0,1,1,2,N,{0}Diversion contrary to law is prohibited.{1}{2}", quote, quote, lineFeed);
                // Passing "{ControlNumber}" as an argument rather than in the format string keeps
                // its braces literal without doubling them.
                stringBuilder.AppendFormat("A490,1200,0,1,1,2,N,{0}{1}{2}{3}", quote, "{ControlNumber}", quote, lineFeed);
                // The print command ends with line feed then carriage return, the reverse of the
                // line-drawing commands.
                stringBuilder.AppendFormat("P1{0}{1}", lineFeed, carriageReturn);
                return stringBuilder.ToString();
            }
        }

        public string SecondPageAccessPointLabel => string.Empty;

        /// <summary>
        /// Produces exactly the same command sequence as SecondPageWarsawAgreement, so an edit to
        /// one page's text or layout has to be repeated in the other to keep them alike.
        /// </summary>
        public string Paperless
        {
            get
            {
                StringBuilder stringBuilder = new StringBuilder();
                stringBuilder.AppendFormat("M132,5,5{0}", lineFeed);
                stringBuilder.AppendFormat("N{0}", lineFeed);
                stringBuilder.AppendFormat("Q1230,24{0}", lineFeed);
                stringBuilder.AppendFormat("R20,0{0}", lineFeed);
                stringBuilder.AppendFormat("D10{0}", lineFeed);
                stringBuilder.AppendFormat("S3{0}", lineFeed);
                stringBuilder.AppendFormat("ZB{0}", lineFeed);
                stringBuilder.AppendFormat("A060,55,0,2,1,2,N,{0}Backup Document - Please Place on Package{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A380,115,0,2,1,2,N,{0}SHP# {{ShipmentNumber}}{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A060,115,0,2,1,2,N,{0}TR# {{TrackingNumber}}{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("LE000,170,780,12{0}{1}", carriageReturn, lineFeed);
                stringBuilder.AppendFormat("LE000,595,780,12{0}{1}", carriageReturn, lineFeed);
                stringBuilder.AppendFormat("LE000,1135,780,6{0}{1}", carriageReturn, lineFeed);
                stringBuilder.AppendFormat("A490,1160,0,1,1,2,N,{0}DATE:{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,1160,0,1,1,2,N,{0}SHIPPER'S SIGNATURE:{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,630,0,1,1,2,N,{0}Shipper agrees to the applicable DALSALOR Terms and Conditions of Carriage/{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,655,0,1,1,2,N,{0}Service (found at www.dalsalor.com and DALSALOR Service Centers). If the carriage{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,680,0,1,1,2,N,{0}involves an ultimate destination or stop in a country other than the {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,705,0,1,1,2,N,{0}country of departure, the Convention for the Unification of the Certain Rules {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,730,0,1,1,2,N,{0}Relating to International Transportation by Air, as amended (Warsaw {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,755,0,1,1,2,N,{0}Convention) may apply and in most cases limits DALSALOR's liability for loss or {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,780,0,1,1,2,N,{0}damage to cargo. Shipments transported partly or solely by road into or from {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,805,0,1,1,2,N,{0}Da country that is party to the Convention on the Contract for the {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,830,0,1,1,2,N,{0}International Carriage of Goods by Road (the CMR) are subject to the provisions{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,855,0,1,1,2,N,{0}of the CMR, notwithstanding any clause contrary in the DALSALOR Terms. Except as{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,880,0,1,1,2,N,{0}otherwise governed by Warsaw Convention, CMR or other mandatory law, the DALSALOR {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,905,0,1,1,2,N,{0}Terms limit DALSALOR's liability for loss, damage, and delay of this shipment. {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,930,0,1,1,2,N,{0}There are no stopping places which are agreed at the time of tender of the {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,955,0,1,1,2,N,{0}shipment, and DALSALOR reserves the right to route the shipment in any way it {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,980,0,1,1,2,N,{0}deems appropriate. Where allowed by law, the shipper authorizes DALSALOR to act {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,1005,0,1,1,2,N,{0}Das forwarding agent for export control and custom purposes. If exported from {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,1030,0,1,1,2,N,{0}the US, shipper certifies that these commodities, technology or software were {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,1055,0,1,1,2,N,{0}exported from the US in accordance with the Export Administration regulations. {1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A002,1080,0,1,1,2,N,{0}Diversion contrary to law is prohibited.{1}{2}", quote, quote, lineFeed);
                stringBuilder.AppendFormat("A490,1200,0,1,1,2,N,{0}{1}{2}{3}", quote, "{ControlNumber}", quote, lineFeed);
                stringBuilder.AppendFormat("P1{0}{1}", lineFeed, carriageReturn);
                return stringBuilder.ToString();
            }
        }

        /// <summary>
        /// The getter returns the text built by the constructor until a caller assigns something
        /// else; the setter does no validation.
        /// </summary>
        public string ShippingLabel
        {
            get => shippingLabel;
            set => shippingLabel = value;
        }

        /// <summary>
        /// Builds the main label as a single command string: printer setup, ship-from block,
        /// ship-to block, shipment details, maxicode and postal barcode area, service and tracking
        /// area, routing and document indicators, then the reference and control number. Every
        /// value is a brace token written as an argument, so AppendFormat keeps its braces.
        /// </summary>
        private string BuildShippingLabel()
        {
            var stringBuilder = new StringBuilder();
            // The same seven setup commands open both pages, so the two pages print with matching
            // settings.
            stringBuilder.AppendFormat("M132,5,5{0}", lineFeed);
            stringBuilder.AppendFormat("N{0}", lineFeed);
            stringBuilder.AppendFormat("Q1230,24{0}", lineFeed);
            stringBuilder.AppendFormat("R20,0{0}", lineFeed);
            stringBuilder.AppendFormat("D10{0}", lineFeed);
            stringBuilder.AppendFormat("S3{0}", lineFeed);
            stringBuilder.AppendFormat("ZB{0}", lineFeed);
            // The ship-from block is seven single-height text lines, 20 dots apart, from y=5 to
            // y=125.
            stringBuilder.AppendFormat("A005,005,0,2,1,1,N,{0}{1}{2}{3}", quote, "{ShipFromAddress1}", quote, lineFeed);
            stringBuilder.AppendFormat("A005,025,0,2,1,1,N,{0}{1}{2}{3}", quote, "{ShipFromAddress2}", quote, lineFeed);
            stringBuilder.AppendFormat("A005,045,0,2,1,1,N,{0}{1}{2}{3}", quote, "{ShipFromAddress3}", quote, lineFeed);
            stringBuilder.AppendFormat("A005,065,0,2,1,1,N,{0}{1}{2}{3}", quote, "{ShipFromAddress4}", quote, lineFeed);
            stringBuilder.AppendFormat("A005,085,0,2,1,1,N,{0}{1}{2}{3}", quote, "{ShipFromAddress5}", quote, lineFeed);
            stringBuilder.AppendFormat("A005,105,0,2,1,1,N,{0}{1}{2}{3}", quote, "{ShipFromAddress6}", quote, lineFeed);
            stringBuilder.AppendFormat("A005,125,0,2,1,1,N,{0}{1}{2}{3}", quote, "{ShipFromAddress7}", quote, lineFeed);
            stringBuilder.AppendFormat("A010,155,0,3,1,2,N,{0}SHIP{1}{2}", quote, quote, lineFeed);
            stringBuilder.AppendFormat("A010,200,0,3,1,2,N,{0}TO:{1}{2}", quote, quote, lineFeed);
            // Fragment tokens such as this one are written with no line ending, so whatever
            // replaces them has to supply its own; RefrigerationIndicator and
            // HeavyweightOverrideMaxicode both end with a line feed.
            stringBuilder.AppendFormat("{0}", "{RefrigerationIndicator}");
            stringBuilder.AppendFormat("A100,130,0,2,1,1,N,{0}{1}{2}{3}", quote, "{ShipToAddress1}", quote, lineFeed);
            stringBuilder.AppendFormat("A100,150,0,2,1,1,N,{0}{1}{2}{3}", quote, "{ShipToAddress2}", quote, lineFeed);
            stringBuilder.AppendFormat("A100,170,0,2,1,1,N,{0}{1}{2}{3}", quote, "{ShipToAddress3}", quote, lineFeed);
            stringBuilder.AppendFormat("A100,190,0,2,1,1,N,{0}{1}{2}{3}", quote, "{ShipToAddress4}", quote, lineFeed);
            stringBuilder.AppendFormat("A100,210,0,2,1,2,N,{0}{1}{2}{3}", quote, "{ShipToAddress5}", quote, lineFeed);
            stringBuilder.AppendFormat("A100,245,0,2,1,2,N,{0}{1}{2}{3}", quote, "{ShipToAddress6}", quote, lineFeed);
            stringBuilder.AppendFormat("A100,280,0,2,1,2,N,{0}{1}{2}{3}", quote, "{ShipToAddress7}", quote, lineFeed);
            // The last ship-to line uses a larger font and a height multiplier of 3, which is why
            // it sits 40 dots below the previous line instead of 35.
            stringBuilder.AppendFormat("A100,320,0,3,1,3,N,{0}{1}{2}{3}", quote, "{ShipToAddress8}", quote, lineFeed);
            stringBuilder.AppendFormat("A500,065,0,2,1,1,N,{0}{1}{2}{3}", quote, "{InternationalShipmentNumber}", quote, lineFeed);
            stringBuilder.AppendFormat("A500,085,0,2,1,1,N,{0}{1}{2}{3}", quote, "{InternationalShipmentWeight}", quote, lineFeed);
            stringBuilder.AppendFormat("A500,105,0,2,1,1,N,{0}{1}{2}{3}", quote, "{InternationalShipmentDimWeight}", quote, lineFeed);
            stringBuilder.AppendFormat("A500,125,0,2,1,1,N,{0}{1}{2}{3}", quote, "{InternationalShipmentDate}", quote, lineFeed);
            stringBuilder.AppendFormat("A500,145,0,2,1,1,N,{0}{1}{2}{3}", quote, "{InternationalIrregularPackageCode}", quote, lineFeed);
            stringBuilder.AppendFormat("A640,0020,0,3,1,2,N,{0}{1}{2}{3}", quote, "{Number} OF {Count}", quote, lineFeed);
            stringBuilder.AppendFormat("A420,0020,0,3,1,2,N,{0}{1}{2}{3}", quote, "{Weight}", quote, lineFeed);
            // The domestic dim-weight field is placed at the same coordinates as the international
            // shipment number.
            stringBuilder.AppendFormat("A500,065,0,2,1,1,N,{0}{1}{2}{3}", quote, "{DomesticDimWeight}", quote, lineFeed);
            stringBuilder.AppendFormat("A500,089,0,2,1,1,N,{0}{1}{2}{3}", quote, "{DomesticIrregularPackageCode}", quote, lineFeed);
            stringBuilder.AppendFormat("A500,140,0,3,3,4,N,{0}{1}{2}{3}", quote, "{COD}", quote, lineFeed);
            stringBuilder.AppendFormat("A500,080,0,3,3,4,N,{0}{1}{2}{3}", quote, "{BoldSpecialServiceCode}", quote, lineFeed);
            stringBuilder.AppendFormat("A650,180,0,3,3,4,N,{0}{1}{2}{3}", quote, "{ProactiveCode}", quote, lineFeed);
            // The lowercase b command carries the maxicode token; its data is the kind
            // FormatMaxiCode produces, with quotes already escaped.
            stringBuilder.AppendFormat("b0010,0388,M,m2,{0}{1}{2}{3}", quote, "{Maxicode}", quote, lineFeed);
            stringBuilder.AppendFormat("{0}", "{HeavyweightOverrideMaxicode}");
            // These three line-drawing commands frame the maxicode and routing area: one line
            // above it, a vertical divider at x=240 and a heavier line below at y=611.
            stringBuilder.AppendFormat("LE010,380,790,3{0}{1}", carriageReturn, lineFeed);
            stringBuilder.AppendFormat("LE240,383,3,228{0}{1}", carriageReturn, lineFeed);
            stringBuilder.AppendFormat("LE010,611,790,12{0}{1}", carriageReturn, lineFeed);
            stringBuilder.AppendFormat("A320,390,0,4,2,4,N,{0}{1}{2}{3}", quote, "{RouteCode}", quote, lineFeed);
            // An uppercase B command draws a one-dimensional barcode from the postal-code token;
            // the tracking barcode further down uses the same command with a taller bar height.
            stringBuilder.AppendFormat("B320,480,0,1,4,4,102,N,{0}{1}{2}{3}", quote, "{EplPostalBarCode}", quote, lineFeed);
            stringBuilder.AppendFormat("{0}", "{ServiceIcon}");
            stringBuilder.AppendFormat("A0010,635,0,3,2,3,N,{0}{1}{2}{3}", quote, "{ServiceTitle}", quote, lineFeed);
            stringBuilder.AppendFormat("A0010,700,0,2,1,2,N,{0}TRACKING #: {1}{2}{3}", quote, "{TrackingNumber}", quote, lineFeed);
            stringBuilder.AppendFormat("LE010,735,790,3{0}{1}", carriageReturn, lineFeed);
            stringBuilder.AppendFormat("B0080,763,0,1,3,3,203,N,{0}{1}{2}{3}", quote, "{EplTrackingNumberBarCode}", quote, lineFeed);
            stringBuilder.AppendFormat("LE010,985,790,12{0}{1}", carriageReturn, lineFeed);
            stringBuilder.AppendFormat("A010,1003,0,2,1,1,N,{0}{1}{2}{3}", quote, "{AdditionalRoutingInstructions1}", quote, lineFeed);
            stringBuilder.AppendFormat("A010,1028,0,2,1,1,N,{0}{1}{2}{3}", quote, "{AdditionalRoutingInstructions2}", quote, lineFeed);
            stringBuilder.AppendFormat("A010,1053,0,2,1,1,N,{0}{1}{2}{3}", quote, "{AdditionalRoutingInstructions3}", quote, lineFeed);
            stringBuilder.AppendFormat("A010,1078,0,2,1,1,N,{0}{1}{2}{3}", quote, "{AdditionalRoutingInstructions4}", quote, lineFeed);
            stringBuilder.AppendFormat("A585,1003,0,3,2,3,N,{0}{1}{2}{3}", quote, "{DocumentIndicator1}", quote, lineFeed);
            stringBuilder.AppendFormat("A635,1058,0,2,1,1,N,{0}{1}{2}{3}", quote, "{DocumentIndicator2}", quote, lineFeed);
            stringBuilder.AppendFormat("A635,1078,0,2,1,1,N,{0}{1}{2}{3}", quote, "{DocumentIndicator3}", quote, lineFeed);
            stringBuilder.AppendFormat("A010,1190,0,2,1,1,N,{0}{1}{2}{3}", quote, "{Reference}", quote, lineFeed);
            stringBuilder.AppendFormat("A450,1202,0,1,1,1,N,{0}{1}{2}{3}", quote, "{EplControlNumber}", quote, lineFeed);
            stringBuilder.AppendFormat("{0}", "{WarsawAgreement}");
            // The first print command falls in the middle of the template, so the
            // paperless-invoice and second-page tokens after it come after the main label has been
            // sent for printing.
            stringBuilder.AppendFormat("P1{0}{1}", lineFeed, carriageReturn);
            // These two tokens are named differently from the properties PaperlessInvoiceContent
            // and SecondPageWarsawAgreement, so they do not match those property names as written.
            stringBuilder.AppendFormat("{0}", "{PaperlessInvoice}");
            stringBuilder.AppendFormat("{0}", "{SecondPageWarsaw}");
            return stringBuilder.ToString();
        }
    }
}
