/*
 * Builds the ZPL text for a carrier shipping label and its companion pages, exposed as properties
 * of the label-template interface the class implements. ShippingLabel is the main format: it opens
 * with ^XA, lays out fixed fields, and holds braced tokens, several of which share names with
 * other properties here, so those properties act as fragments dropped into it. Fragments without
 * ^XA/^XZ belong in the slots before the main label's closing ^XZ. The complete ^XA…^XZ formats,
 * Paperless and the second pages, belong after it, each forming its own label. The class never
 * fills any token itself; it only supplies text.
 */
namespace BackupLabelWriter
{
    /// <summary>
    /// Every member except FormatMaxiCode is a string, and only ShippingLabel has a setter, so it
    /// is the one template a caller can replace at run time; the rest return the same literal on
    /// every read. Coordinates throughout are ZPL dots. ^FO places a field's top-left corner, while
    /// ^FT places its baseline origin, so a ^FT field grows upward from its y value. Braced names
    /// such as {TrackingNumber} are not ZPL; inside ^FD, any left unfilled print as literal text.
    /// </summary>
    internal class AccessPointLabel : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelTemplate
    {
        /// <summary>
        /// Returns the argument unchanged, null included, with no escaping, trimming or length
        /// check, so whatever reaches a MaxiCode field is exactly what the caller passed.
        /// </summary>
        public string FormatMaxiCode(string maxiCode)
        {
            return maxiCode;
        }

        /// <summary>
        /// A ^GB with empty width and height takes both from the thickness, so this draws a solid
        /// 70 by 70 dot square with its top-left corner at (735,520). ShippingLabel has no
        /// {BlackBox} token, so nothing in this class places it on a label.
        /// </summary>
        public string BlackBox => @"^FO735,520^GB,,70^FS";

        /// <summary>
        /// Prints its own {ServiceIcon} token in font 0, 70 dots high and 60 wide, with the
        /// baseline at (670,530). When this fragment fills the {ServiceIcon} slot of ShippingLabel,
        /// it brings a nested token of the same name that must be filled in turn, or the braces
        /// print as text.
        /// </summary>
        public string ServiceIcon => @"^FO670,530^A0N,70,60^FD{ServiceIcon}^FS";

        /// <summary>
        /// ^BD draws a MaxiCode whose mode comes from {MaxicodeModeNumber}, as symbol 1 of 1. ^FH
        /// makes an underscore followed by two hex digits in {Maxicode} stand for that byte, so a
        /// literal underscore in the data must itself be written as a hex escape. ^FT020,510
        /// anchors the symbol's lower-left corner just above the 520 rule, left of the vertical
        /// rule at x 245 in ShippingLabel.
        /// </summary>
        public string MaxiCodePlaceHolder => "^FT020,510^BY0,0^BD{MaxicodeModeNumber},1,1^FH^FD{Maxicode}^FS";

        /// <summary>
        /// Prints a single letter H in font 0, 203 dots high, with its baseline at (060,490). That
        /// puts it in the same area as the symbol from MaxiCodePlaceHolder, whose slot sits
        /// directly before this one in ShippingLabel.
        /// </summary>
        public string HeavyweightOverrideMaxicode => "^FT060,490^A0N,203,203^FDH^FS";

        /// <summary>
        /// Prints RFG at baseline (660,180) in font 0, 60 by 48. Its position comes from ^FT, not
        /// from where the {RefrigerationIndicator} slot sits in ShippingLabel, so moving the slot
        /// within the format does not move the text.
        /// </summary>
        public string RefrigerationIndicator => "^FT660,180^A0N,60,48^FH^FDRFG^FS";

        /// <summary>
        /// ^FB wraps the paragraph in a block 780 dots wide. The block holds at most 14 lines, with
        /// line spacing 1, left-justified and no hanging indent, starting at (020,1110) in a 12 by
        /// 10 font 0, so rewording can change how many of the 14 lines the text needs. It has no
        /// ^XA or ^XZ, so it only works inside an open format such as the {WarsawAgreement} slot of
        /// ShippingLabel. The CRLFs and trailing spaces are part of the string.
        /// </summary>
        public string WarsawAgreement => "^FO020,1110^FB780,14,1,L,0^A0N,12,10^FD\r\nShipper agrees to the applicable DALSALOR Terms and Conditions of Carriage/Service (found at www.dalsalor.com and DALSALOR Service Centers). If the carriage involves an ultimate destination or stop in a country other than the country of departure, the convention for the  Unification of Certain Rules Relating to International Transportation by Air, as amended (warsaw convention) may apply and in most cases limits DALSALOR's liability for loss or damage to cargo. Shipments transported partly or solely by road into or from a country that is party to the Convention on the Contract for the International Carriage of Goods by Road (the CMR) are subject to the provisions of the CMR, notwithstanding any clause to the contrary in the DALSALOR terms. Except as otherwise governed by Warsaw Convention, CMR or other mandatory law, the DALSALOR terms limit DALSALOR's liability for loss, damage, and delay of this shipment. There are no stopping places which are agreed at the time of tender of the shipment, and DALSALOR reserves the right to route the shipment in any way it deems appropriate. Where allowed by law, the shipper authorizes DALSALOR to act as forwarding agent for export control and customs purposes. If exported from the US, shipper certifies that these commodities, technology or software were exported from the US in accordance with the export administration regulations. Diversion contrary to law is prohibited.\r\n^FS\r\n                        ";

        /// <summary>
        /// A standalone format whose ^LL sets the label 1218 dots long. The header carries the
        /// shipment and tracking tokens. The legal text is split into fixed lines by hand: each ^FT
        /// baseline sits 24 dots below the last, from 644 to 1076, in a 20-dot font. A new last
        /// line would go at 1100, still above the 8-dot rule starting at 1130 and the signature and
        /// date labels at 1170. The rules at 174, 590 and 1130 use ^GB802,0,t, where a zero height
        /// below the thickness draws a line t dots thick.
        /// </summary>
        public string SecondPageWarsawAgreement => "^XA\r\n^LL1218" +
                                                   "\r\n^FT81,76^A0N,31,31^FH^FDBackup Document - Please Place on Package^FS" +
                                                  "\r\n^FT404,130^A0N,28,28^FH^FDSHP# {ShipmentNumber}^FS" +
                                                  "\r\n^FT83,132^A0N,28,28^FH^FDTR# {TrackingNumber}^FS" +
                                                  "\r\n^FO6,1130^GB802,0,8^FS" +
                                                  "\r\n^FO5,590^GB802,0,14^FS" +
                                                  "\r\n^FO4,174^GB802,0,13^FS" +
                                                  "\r\n^FT510,1170^A0N,23,24^FH^FDDATE:^FS" +
                                                  "\r\n^FT23,1171^A0N,23,24^FH^FDSHIPPER'S SIGNATURE:^FS" +
                                                  "\r\n^FT34,644^A0N,20,19^FH^FDShipper agrees to the applicable DALSALOR Terms and Conditions of Carriage/^FS" +
                                                  "\r\n^FT34,668^A0N,20,19^FH^FDService (found at www.dalsalor.com and DALSALOR Service Centers). If the carriage^FS" +
                                                  "\r\n^FT34,692^A0N,20,19^FH^FDinvolves an ultimate destination or stop in a country other than the ^FS" +
                                                  "\r\n^FT34,716^A0N,20,19^FH^FDcountry of departure, the Convention for the Unification of the Certain Rules ^FS" +
                                                  "\r\n^FT34,740^A0N,20,19^FH^FDRelating to International Transportation by Air, as amended (Warsaw ^FS" +
                                                  "\r\n^FT34,764^A0N,20,19^FH^FDConvention) may apply and in most cases limits DALSALOR's liability for loss or ^FS" +
                                                  "\r\n^FT34,788^A0N,20,19^FH^FDdamage to cargo. Shipments transported partly or solely by road into or from ^FS" +
                                                  "\r\n^FT34,812^A0N,20,19^FH^FDa country that is party to the Convention on the Contract for the ^FS" +
                                                  "\r\n^FT34,836^A0N,20,19^FH^FDInternational Carriage of Goods by Road (the CMR) are subject to the ^FS" +
                                                  "\r\n^FT34,860^A0N,20,19^FH^FDprovisions of the CMR, notwithstanding any clause contrary in the DALSALOR Terms. Except as ^FS" +
                                                  "\r\n^FT34,884^A0N,20,19^FH^FDotherwise governed by Warsaw Convention, CMR or other mandatory law, the DALSALOR ^FS" +
                                                  "\r\n^FT34,908^A0N,20,19^FH^FDTerms limit DALSALOR's liability for loss, damage, and delay of this shipment. ^FS" +
                                                  "\r\n^FT34,932^A0N,20,19^FH^FDThere are no stopping places which are agreed at the time of tender of the ^FS" +
                                                  "\r\n^FT34,956^A0N,20,19^FH^FDshipment, and DALSALOR reserves the right to route the shipment in any way it ^FS" +
                                                  "\r\n^FT34,980^A0N,20,19^FH^FDdeems appropriate. Where allowed by law, the shipper authorizes DALSALOR to act ^FS" +
                                                  "\r\n^FT34,1004^A0N,20,19^FH^FDas forwarding agent for export control and custom purposes. If exported from ^FS" +
                                                  "\r\n^FT34,1028^A0N,20,19^FH^FDthe US, shipper certifies that these commodities, technology or software were ^FS" +
                                                  "\r\n^FT34,1052^A0N,20,19^FH^FDexported from the US in accordance with the Export Administration regulations. ^FS" +
                                                  "\r\n^FT34,1076^A0N,20,19^FH^FDDiversion contrary to law is prohibited.^FS" +
                                                  "\r\n^XZ";

        /// <summary>
        /// ^BY2,3 sets a module width of 2 and a ratio of 3. ^B7 then draws an upright PDF417 with
        /// rows 4 dots high, security level 5, 10 data columns, the row count left to the printer,
        /// and no truncation. {PDF} carries the data under ^FH underscore escapes. Paperless uses
        /// the same barcode settings but places them at (75,160), whereas this fragment places them
        /// at (150,890).
        /// </summary>
        public string PaperlessInvoiceContent => "^FO150,890^BY2,3^B7N,4,5,10,,N^FH^FD{PDF}^FS";

        /// <summary>
        /// A self-contained format that starts with a CRLF and then ^XA, so it has to come after a
        /// closed ^XZ; ShippingLabel places {Paperless} after its own ^XZ for that reason. It
        /// repeats the tracking and shipment header, draws a 3-dot rule at 100, and places the
        /// {PDF} barcode under it. A shorter legal notice follows in font B, in fixed 20-dot steps
        /// from 560 to 780, then {ControlNumber} at (450,840).
        /// </summary>
        public string Paperless => "\r\n^XA" +
                                   "\r\n^FO150,030^ADN,18,10^FDBackup Document - Please Place on Package^FS" +
                                   "\r\n^FO040,060^ARN^FDTR#:^FS" +
                                   "\r\n^FO100,060^ARN^FD{TrackingNumber}^FS" +
                                   "\r\n^FO460,060^ARN^FDSHP#:^FS" +
                                   "\r\n^FO540,060^ARN^FD{ShipmentNumber}^FS" +
                                   "\r\n^FO30,100^GB760,0,3^FS" +
                                   "\r\n^FO75,160^BY2,3^B7N,4,5,10,,N" +
                                   "\r\n^FH^FD{PDF}^FS" +
                                   "\r\n^FO020,560^ABN^FDShipper agrees to the DALSALOR Terms found at www.dalsalor.com and DALSALOR service centers. For^FS" +
                                   "\r\n^FO015,580^ABN^FDinternational air carriage, the Warsaw Convention as amended or Montreal Convention^FS" +
                                   "\r\n^FO020,600^ABN^FDmay apply and limits DALSALOR’s liability for loss or damage to cargo. International^FS" +
                                   "\r\n^FO020,620^ABN^FDcarriage by road may be subject to the Convention on the Contract for the International^FS" +
                                   "\r\n^FO020,640^ABN^FDCarriage of Goods By Road. Except as otherwise governed by international conventions^FS" +
                                   "\r\n^FO020,660^ABN^FDor other mandatory law, the DALSALOR Terms limit DALSALOR’s liability for damage, loss or^FS" +
                                   "\r\n^FO020,680^ABN^FDdelay of this shipment. There are no stopping places agreed upon at the time^FS" +
                                   "\r\n^FO020,700^ABN^FDof tender of the shipment and DALSALOR reserves the right to route the shipment in any way^FS" +
                                   "\r\n^FO020,720^ABN^FDit deems appropriate. Where allowed by law, shipper authorizes DALSALOR to act as forwarding agent^FS" +
                                   "\r\n^FO020,740^ABN^FDfor export control and customs purposes. If exported from the US, shipper certifies^FS" +
                                   "\r\n^FO020,760^ABN^FDthat the commodities, technology or software were exported from the US in accordance^FS" +
                                   "\r\n^FO020,780^ABN^FDwith the Export Administration Regulations. Diversion contrary to law is prohibited.^FS" +
                                   "\r\n^FO450,840^ABN,11,07^FD{ControlNumber}^FS" +
                                   "\r\n^XZ\r\n                        ";

        /// <summary>
        /// A fragment that draws a 2-dot rule at y 860, then the consignee name in font S. Five
        /// 24-dot lines follow at 910, 935, 962, 992 and 1022, and {DirectToRetailIndicator}
        /// appears large at baseline (600,950). Each line ends in a CRLF. With no ^XA or ^XZ, it
        /// belongs in ShippingLabel's {AccessPointContent} slot, which the main format's ^XZ
        /// follows directly. The block starts below the last routing line, whose field begins at
        /// 830 in a 22-dot font.
        /// </summary>
        public string AccessPointContent => "^FO10,860^GB795,0,2^FS\r\n" +
                                            "^FO20,870^ASN^FD{AccessPointConsignee}^FS\r\n" +
                                            "^FO020,910^A0N,24,24^FD{AccessPointConsigneeExtended1}^FS\r\n" +
                                            "^FO020,935^A0N,24,24^FD{AccessPointConsigneeExtended2}^FS\r\n" +
                                            "^FO020,962^A0N,24,24^FD{AccessPointConsigneeStreet}^FS\r\n" +
                                            "^FO020,992^A0N,24,24^FD{AccessPointConsigneeCityStateZip}^FS\r\n" +
                                            "^FO020,1022^A0N,24,24^FD{AccessPointConsigneeCountry}^FS\r\n" +
                                            "^FT600,950^A0N,56,55^FH^FD{DirectToRetailIndicator}^FS\r\n";

        /// <summary>
        /// A standalone 812 by 1218 dot page: ^MMT selects tear-off mode, ^PW and ^LL fix the width
        /// and length, and ^LS0 applies no horizontal shift. The ship-to lines run 34 dots apart,
        /// from 428 to 598. They place {ShipToAddress3} above {ShipToAddress2} above
        /// {ShipToAddress1}, so on paper the address tokens appear in reverse numeric order.
        /// {DirectToRetailIndicator} sits here at baseline 479, versus 950 in AccessPointContent.
        /// </summary>
        public string SecondPageAccessPointLabel => "^XA\r\n" +
                        "                        ^MMT\r\n" +
                        "                        ^PW812\r\n" +
                        "                        ^LL1218\r\n" +
                        "                        ^LS0\r\n" +
                        "                        ^FT135,60^A0N,34,33^FH^FDPLEASE APPLY THIS LABEL TO PACKAGE^FS\r\n" +
                        "                        ^FO0,81^GB812,0,5^FS\r\n" +
                        "                        ^FT44,139^A0N,23,24^FH^FDSHIP^FS\r\n" +
                        "                        ^FT44,167^A0N,23,24^FH^FDFROM^FS\r\n" +
                        "                        ^FT163,136^A0N,23,24^FH^FD{ShipFromContact}^FS\r\n" +
                        "                        ^FT163,164^A0N,23,24^FH^FD{ShipFromPhone}^FS\r\n" +
                        "                        ^FT163,192^A0N,23,24^FH^FD{ShipFromCompany}^FS\r\n" +
                        "                        ^FT44,283^A0N,28,28^FH^FDTRACKING #: {TrackingNumber}^FS\r\n" +
                        "                        ^FO4,316^GB797,0,8^FS\r\n" +
                        "                        ^FT30,383^A0N,28,28^FH^FDHOLD AT DALSALOR ACCESS POINT FOR:^FS\r\n" +
                        "                        ^FT600,479^A0N,56,55^FH^FD{DirectToRetailIndicator}^FS\r\n" +
                        "                        ^FT57,428^A0N,28,28^FH^FD{ShipToContact}^FS\r\n" +
                        "                        ^FT57,462^A0N,28,28^FH^FD{ShipToAddress3}^FS\r\n" +
                        "                        ^FT57,496^A0N,28,28^FH^FD{ShipToAddress2}^FS\r\n" +
                        "                        ^FT57,530^A0N,28,28^FH^FD{ShipToAddress1}^FS\r\n" +
                        "                        ^FT57,564^A0N,28,28^FH^FD{CityStateZip}^FS\r\n" +
                        "                        ^FT57,598^A0N,28,28^FH^FD{Country}^FS\r\n" +
                        "                        ^XZ";

        /// <summary>
        /// A complete format with no braced tokens. Every value, including the package count and
        /// tracking text, is fixed in the literal, so it prints the same each time it is sent. The
        /// 2-dot rules at 50, 100 and 235 span the full 812 dots. ShippingLabel has no slot named
        /// after it.
        /// </summary>
        public string WorldEasePackageLabel => "\r\n                        ^XA" +
                                       "\r\n                        ^FO10, 25^A0N,34,34^FDPLEASE APPLY THIS LABEL TO PACKAGE #4^FS" +
                                       "\r\n                        ^FO0, 50^GB812,0,2^FS" +
                                       "\r\n                        ^FO10, 75^A0N,34,34^FDUPS World Ease^FS" +
                                       "\r\n                        ^FO0, 100^GB812,0,2^FS" +
                                       "\r\n                        ^FO10, 115^A0N,34,34^FDTOTAL PKG #: 4^FS" +
                                       "\r\n                        ^FO10, 145^A0N,34,34^FDTRKG #: 773^FS" +
                                       "\r\n                        ^FO10, 175^A0N,34,34^FDEDI-CCV^FS" +
                                       "\r\n                        ^FO10,205^A0N,34,34^FDGCC #: 1X2X 3X7P ZSN^FS" +
                                       "\r\n                        ^FO0,235^GB812,0,2^FS" +
                                       "\r\n                        ^XZ";

        /// <summary>
        /// A fragment with no ^XA/^XZ whose y positions run from 1320 to 2108, all below
        /// ShippingLabel's last field at 1180. Its text uses ^A0R, rotated 90 degrees, so
        /// successive printed lines step down in x, mostly by 30 (520, 490 … 240), instead of down
        /// in y. The C# "\\" yields one backslash, making ^FH\ treat a backslash, not an
        /// underscore, as the hex escape in those fields. The closing MaxiCode uses a plain ^FH, so
        /// underscore escapes apply there.
        /// </summary>
        public string WorldEaseOverLabel => "\r\n                        ^FO750,1320^GB0,570,2^FS" +
                                            "\r\n                        ^FO254,1890^GB0,241,2^FS" +
                                            "\r\n                        ^FO0,1890^GB810,0,2^FS" +
                                            "\r\n                        ^FO573,1320^GB0,570,2^FS" +
                                            "\r\n                        ^FO573,1470^GB178,0,2^FS" +
                                            "\r\n                        ^FO750,1540^GB62,0,2^FS" +
                                            "\r\n" +
                                            "\r\n                        ^FT520,1340^A0R,23,24^FH\\^FDCustomer:^FS" +
                                            "\r\n                        ^FT490,1340^A0R,23,24^FH\\^FD*APPLY THIS LABEL OVER THE ADDRESS^FS" +
                                            "\r\n                        ^FT460,1340^A0R,23,24^FH\\^FD  LABEL DIRECTLY ABOVE THE DALSALOR SERVICE^FS" +
                                            "\r\n                        ^FT430,1340^A0R,23,24^FH\\^FD  NAME.^FS" +
                                            "\r\n                        ^FT400,1340^A0R,23,24^FH\\^FD*THE 1Z TRACKING NUMBER AND THE^FS" +
                                            "\r\n                        ^FT370,1340^A0R,23,24^FH\\^FD  BARCODE SHOULD BE VISIBLE.^FS" +
                                            "\r\n                        ^FT340,1340^A0R,23,24^FH\\^FD*SEE BACK OF LABEL FOR EXAMPLE.^FS" +
                                            "\r\n                        ^FT300,1340^A0R,23,24^FH\\^FDUPS IMPORT:^FS" +
                                            "\r\n                        ^FT270,1340^A0R,23,24^FH\\^FDREMOVE THIS OVER-LABEL^FS" +
                                            "\r\n                        ^FT240,1340^A0R,23,24^FH\\^FDAFTER CUSTOMS CLEARANCE.^FS" +
                                            "\r\n" +
                                            "\r\n                        ^FT700,1340^A0R,45,48^FH\\^FDSORT^FS" +
                                            "\r\n                        ^FT650,1340^A0R,45,45^FH\\^FDTO:^FS" +
                                            "\r\n" +
                                            "\r\n                        ^FT700,1490^A0R,45,45^FH\\^FDUPS^FS" +
                                            "\r\n                        ^FT650,1490^A0R,45,45^FH\\^FD{PORTNAME}^FS" +
                                            "\r\n                        ^FT600,1490^A0R,45,45^FH\\^FD{COUNTRYANDPOSTALCODE}^FS" +
                                            "\r\n" +
                                            "\r\n                        ^FT770,1340^A0R,34,33^FH\\^FDPKG#^FS" +
                                            "\r\n                        ^FT770,1420^A0R,28,28^FH\\^FD{PACKAGENUMBER}^FS" +
                                            "\r\n                        ^FT770,1445^A0R,28,28^FH\\^FD{OFNUMBEROFPACKAGES}^FS" +
                                            "\r\n" +
                                            "\r\n                        ^FT770,1570^A0R,34,33^FH\\^FDTRKG#^FS" +
                                            "\r\n                        ^FT770,1690^A0R,34,33^FH\\^FD{TRACKINGNUMBER}^FS" +
                                            "\r\n" +
                                            "\r\n                        ^FT350,1968^A0,62,64^FH\\^FD{BARCODETITLE}^FS" +
                                            "\r\n                        ^FT350,2088^BY3,2.0^BCN,102,N,N" +
                                            "\r\n                        ^FD{BARCODEDATA}^FS" +
                                            "\r\n" +
                                            "\r\n                        ^FT25,2108^BY0,0^BD{MAXICODEMODENUMBER},1,1^FH^FD{MAXICODEDATA}^FS" +
                                            "\r\n";

        /// <summary>
        /// The main format. Ship-from lines step 25 dots from 025 to 175, and ship-to lines from
        /// 150 to 275, then 298, 300 and 327. The vertical rule at x 245 runs from 300 to 520,
        /// splitting the MaxiCode area from the route code and postal barcode. That barcode, 102
        /// high at baseline 510, spans 408–510. The tracking barcode, 150 high at baseline 750,
        /// spans 600–750, between the rules at 590 and 760. {WeightIcon}, {CN22} and
        /// {ReturnsExchangePRLReceipt} match no property here. Tokens after ^XZ must hold whole
        /// formats, so any replacement template must keep that ^XZ in place.
        /// </summary>
        public string ShippingLabel { get; set; } = "\r\n^XA" +
                                                    "\r\n{WeightIcon}" +
                                                    "\r\n^FO020,025^A0N,24,24^FD{ShipFromAddress1}^FS" +
                                                    "\r\n^FO020,050^A0N,24,24^FD{ShipFromAddress2}^FS" +
                                                    "\r\n^FO020,075^A0N,24,24^FD{ShipFromAddress3}^FS" +
                                                    "\r\n^FO020,100^A0N,24,24^FD{ShipFromAddress4}^FS" +
                                                    "\r\n^FO020,125^A0N,24,24^FD{ShipFromAddress5}^FS" +
                                                    "\r\n^FO020,150^A0N,24,24^FD{ShipFromAddress6}^FS" +
                                                    "\r\n^FO020,175^A0N,24,24^FD{ShipFromAddress7}^FS" +

                                                    "\r\n^FO200,190^ARN^FDSHIP^FS" +
                                                    "\r\n^FO200,220^ARN^FDTO:^FS" +

                                                    "\r\n{RefrigerationIndicator}" +

                                                    "\r\n^FO270,150^A0N,24,24^FD{ShipToAddress1}^FS" +
                                                    "\r\n^FO270,175^A0N,24,24^FD{ShipToAddress2}^FS" +
                                                    "\r\n^FO270,200^A0N,24,24^FD{ShipToAddress3}^FS" +
                                                    "\r\n^FO270,225^A0N,24,24^FD{ShipToAddress4}^FS" +
                                                    "\r\n^FO270,250^A0N,24,24^FD{ShipToAddress5}^FS" +
                                                    "\r\n^FO270,275^A0N,24,24^FD{ShipToAddress6}^FS" +
                                                    "\r\n^FO270,298^A0N,34,34^FD{ShipToAddress7}^FS" +
                                                    "\r\n^FO270,300^A0N,24,24^FD{ShipToAddress7Alt}^FS" +
                                                    "\r\n^FO270,327^A0N,34,34^FH^FD{ShipToAddress8}^FS" +
                                                    "\r\n^FT545,075^A0N,24,24^FH^FD{InternationalShipmentNumber}^FS" +
                                                    "\r\n^FT545,097^A0N,24,24^FH^FD{InternationalShipmentWeight}^FS" +
                                                    "\r\n^FT545,119^A0N,24,24^FH^FD{InternationalShipmentDimWeight}^FS" +
                                                    "\r\n^FT545,141^A0N,24,24^FH^FD{InternationalShipmentDate}^FS" +
                                                    "\r\n^FT545,163^A0N,24,24^FH^FD{InternationalIrregularPackageCode}^FS" +
                                                    "\r\n^FO630,020^ARN^FD{Number} OF {Count}^FS" +

                                                    "\r\n^FO440,020^ASN^FD{Weight}^FS" +
                                                    "\r\n^FT514,91^ADN,18,10^FH^FD{DomesticDimWeight}^FS" +
                                                    "\r\n^FT514,115^ADN,18,10^FH^FD{DomesticIrregularPackageCode}^FS" +

                                                    "\r\n^FT540,105^AUN^FD{COD}^FS" +

                                                    "\r\n^FT400,125^A0N,80,70^FD{BoldSpecialServiceCode}^FS" +
                                                    "\r\n^FT660,250^A0N,80,70^FD{ProactiveCode}^FS" +

                                                    "\r\n{MaxiCodePlaceHolder}" +
                                                    "\r\n{HeavyweightOverrideMaxicode}" +

                                                    "\r\n^FO10,300^GB235,2,2^FS" +
                                                    "\r\n^FO245,300^GB2,220,2^FS" +
                                                    "\r\n^FO245,355^GB560,2^FS" +
                                                    "\r\n^FO10,520^GB795,2,2^FS" +

                                                    "\r\n^FO340,363^A0N,48,48^FD{RouteCode}^FS" +

                                                    "\r\n^FT310,510^BY3,2.0^BCN,102,N,N^FD{PostalBarCode}^FS" +

                                                    "\r\n{ServiceIcon}" +

                                                    "\r\n^FO20,525^A0N,38,28^FD{ServiceTitle}^FS" +
                                                    "\r\n^FO20,560^A0N,34,28^FDTRACKING #:{TrackingNumber}^FS" +
                                                    "\r\n^FO10,590^GB795,2,2^FS" +
                                                    "\r\n^FT150,750^BY3,2.0^BCN,150,N,N" +
                                                    "\r\n^FD{TrackingNumberBarCode}^FS" +
                                                    "\r\n^FO10,760^GB795,2,2^FS" +

                                                    "\r\n^FO20,770^A0N,22,22^FD{AdditionalRoutingInstructions1}^FS" +
                                                    "\r\n^FO20,790^A0N,22,22^FD{AdditionalRoutingInstructions2}^FS" +
                                                    "\r\n^FO20,810^A0N,22,22^FD{AdditionalRoutingInstructions3}^FS" +
                                                    "\r\n^FO20,830^A0N,22,22^FD{AdditionalRoutingInstructions4}^FS" +

                                                    "\r\n^FO20,1120^A0N,22,22^FD{Reference3}^FS" +
                                                    "\r\n^FO20,1150^A0N,22,22^FD{Reference2}^FS" +
                                                    "\r\n^FO595,765^A0N,42,42^FD{DocumentIndicator1}^FS" +
                                                    "\r\n^FO600,800^A0N,20,20^FD{DocumentIndicator2}^FS" +
                                                    "\r\n^FT600,835^A0N,20,20^FH^FD{DocumentIndicator3}^FS" +
                                                    "\r\n^FO020,1180^A0N,22,22^FD{Reference}^FS" +
                                                    "\r\n^FO450,840^A0N,14,18^FD{ControlNumber}^FS" +

                                                    "\r\n{PaperlessInvoiceContent}{WarsawAgreement}{WorldEaseOverLabel}{AccessPointContent}" +

                                                    "\r\n^XZ" +
                                                    "\r\n{Paperless}" +
                                                    "\r\n{CN22}" +
                                                    "\r\n{ReturnsExchangePRLReceipt}" +
                                                    "\r\n{SecondPageWarsaw}" +
                                                    "\r\n{SecondPageAccessPoint}";

    }
}
