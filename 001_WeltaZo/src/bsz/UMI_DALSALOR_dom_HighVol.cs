/*
 * Renders a package label with a CN 22 customs declaration as ZPL, using the package data held on
 * the UmiDalsalorReadyLabel base. ToZpl goes to ToZplQuic2019, which passes the base properties
 * and a DataMatrix built from this object to MmidCustomsLabelZpl. ToZplQuic2018 does the same
 * through CustomsLabelZpl, without the tracking number. ToZplQuic2015 and ToZplQuic2016 build the
 * ZPL inline: each first rebuilds the cn22Label field, then reads its segments, addresses,
 * checkbox thicknesses and contents into one ^XA...^XZ block. The two inline versions differ in
 * the data matrix position and in whether the header shows the reference postal code or the mail
 * manifest ID.
 */
using WeltaZo.Carriers.Umi.Label;
using System.Linq;
using System.Text;

namespace bsz
{
    /// <summary>
    /// PELRETO BARCODE - hard-coded for US Domestic label
    /// </summary>
    [Template(TemplateOption.InternationalCombine)]
    class UMI_DALSALOR_dom_HighVol : UmiDalsalorReadyLabel
    {
        /// <summary>
        /// Rebuilt at the start of each inline ToZplQuic method and read by the rest of that call,
        /// so it holds whatever the last inline render produced; the 2018 and 2019 methods neither
        /// read nor set it.
        /// </summary>
        private WeltaZo.Carriers.Umi.Label.Templates.Cn22Label cn22Label;
        public UMI_DALSALOR_dom_HighVol()
        {
            // Set on construction, so the flag is already true on the base before any ZPL method
            // runs.
            base.IsFlatOrInternational = true;
        }
        /// <summary>
        /// The default output is the 2019 layout; each version method builds its result on its own,
        /// so switching the default only means changing this call.
        /// </summary>
        public override string ToZpl()
        {
            return ToZplQuic2019();
        }

        /// <summary>
        /// New use QUIC version number 1.5
        /// </summary>
        /// <returns>ZPL out string</returns>
        [bsz.SdsVersion("2015")]
        public string ToZplQuic2015()
        {
            // Must run before any cn22Label member is read below; every segment, address line, box
            // thickness and contents value in this method comes from this freshly built object, so
            // they all match the current CN22 properties.
            cn22Label = new WeltaZo.Carriers.Umi.Label.Templates.Cn22Label(DataMatrixMailManifestID, CN22ShipFromAddressLines, CN22ShipToAddressLines, CN22Export, CN22Commodities);
            StringBuilder stringBuilder = new StringBuilder();
            // ^XA opens the label format, and everything up to the ^XZ at the end is printed as a
            // single label.
            stringBuilder.Append("^XA");
            // Data matrix at (30,30): ^BY sets a module width of 2, ^BXN,4,200 draws an upright
            // ECC 200 symbol with 4-dot elements, and ^FH lets the text from ToMux carry
            // underscore-prefixed hex escapes.
            stringBuilder.Append("^FO030,030^BY2,2,2^BXN,4,200,,,,^FH^FD" + new DataMatrix((UmiDalsalorReadyLabel)this).ToMux() + "^FS");
            // ^GB0,155,4 makes a vertical rule 4 dots wide from y=30 down to y=185, where it meets
            // the 15-dot horizontal rule drawn a few lines below.
            stringBuilder.Append("^FO220,030^GB0,155,4^FS");//Box right before label header text, total box height
            stringBuilder.Append("^FO250,050^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            // ReferencePostalCode is joined to the caption with string concatenation, so a null
            // value prints the caption with nothing after it.
            stringBuilder.Append("^FO250,0100^ADN,26,12^FDPOSTAL CODE: " + this.ReferencePostalCode + "^FS");
            stringBuilder.Append("^FO250,0125^ADN,26,12^FDPACKAGE ID #: " + this.PackageID + "^FS");
            stringBuilder.Append("^FO250,0150^ADN,26,12^FDCOST CENTER #: " + this.CostCenter + "^FS");
            stringBuilder.Append("^FO030,0185^GB760,0,15^FS");//header/time stamp seperator
            // Code 128 barcode from the five numeric segments, each preceded by the >: code;
            // ^BCN,100,N,N,N gives it a height of 100 and no interpretation line, which is why the
            // readable serial is printed separately on the next line.
            stringBuilder.AppendFormat("^FO050,215^BY3,2.0^BCN,100,N,N,N^FD>:{0}>:{1}>:{2}>:{3}>:{4}^FS", new object[]{
           cn22Label.NumericSegment1,
           cn22Label.NumericSegment2,
           cn22Label.NumericSegment3,
           cn22Label.NumericSegment4,
           cn22Label.NumericSegment5});
            // The serial sits at y=330, just below the 100-dot barcode that starts at y=215; the
            // leading space in the field data is printed as part of the text.
            stringBuilder.AppendFormat("^FO220,330^A0N,34,34^FD {0}^FS", (object)cn22Label.NumericFormattedSerial);
            // From here on, ^FT places text by its baseline rather than its top-left corner, so a
            // y value such as 385 marks where the text sits, not where it starts.
            stringBuilder.Append("^FT30,385^A0N,24,24^FDFROM^FS");
            // Six sender lines at 30-dot spacing, from baseline 415 to 565; AppendFormat turns a
            // null line into an empty field, so a short address leaves blank rows instead of
            // failing.
            stringBuilder.AppendFormat("^FT30,415^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipFrom.Line1);
            stringBuilder.AppendFormat("^FT30,445^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipFrom.Line2);
            stringBuilder.AppendFormat("^FT30,475^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipFrom.Line3);
            stringBuilder.AppendFormat("^FT30,505^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipFrom.Line4);
            stringBuilder.AppendFormat("^FT30,535^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipFrom.Line5);
            stringBuilder.AppendFormat("^FT30,565^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipFrom.Line6);
            // The recipient block mirrors the sender block at x=400 on the same baselines, so the
            // two columns line up row for row.
            stringBuilder.Append("^FT400,385^A0N,24,24^FDSHIP TO^FS");
            stringBuilder.AppendFormat("^FT400,415^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipTo.Line1);
            stringBuilder.AppendFormat("^FT400,445^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipTo.Line2);
            stringBuilder.AppendFormat("^FT400,475^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipTo.Line3);
            stringBuilder.AppendFormat("^FT400,505^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipTo.Line4);
            stringBuilder.AppendFormat("^FT400,535^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipTo.Line5);
            stringBuilder.AppendFormat("^FT400,565^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipTo.Line6);
            //2nd half of label
            stringBuilder.Append("^FO05,575^GB794,0,3^FS");
            // The 3-dot rule just above at y=575 spans x=5 to 799, the same width as every full
            // horizontal rule in the customs half.
            stringBuilder.Append("^FT15,606^A0N,28,28^FDUnited States Postal Service^FS");
            stringBuilder.Append("^FT715,606^A0N,28,28^FDCN 22^FS");
            stringBuilder.Append("^FT15,636^A0N,28,28^FDCustoms Declaration^FS");
            stringBuilder.Append("^FT515,636^A0N,28,28^FDMay be opened officially^FS");
            stringBuilder.Append("^FO05,647^GB794,0,3^FS");
            // Each checkbox is a 30x25 box whose border thickness comes from cn22Label, so the
            // chosen category is shown by a heavier or filled box and not by a printed letter; the
            // four boxes form a 2x2 grid at x=20/300 and y=660/700.
            stringBuilder.AppendFormat("^FO20,660^GB30,25,{0},B,0^FS", (object)cn22Label.GiftBoxThickness); //The X 
            stringBuilder.Append("^FT60,685^A0N,24,24^FDGift^FS");
            stringBuilder.AppendFormat("^FO300,660^GB30,25,{0},B,0^FS", (object)cn22Label.SampleBoxThickness);//The Second X
            stringBuilder.Append("^FT340,685^A0N,24,24^FDCommercial Sample^FS");
            stringBuilder.AppendFormat("^FO20,700^GB30,25,{0},B,0^FS", (object)cn22Label.DocumentsBoxThickness);//The third X
            stringBuilder.Append("^FT60,725^A0N,24,24^FDDocuments^FS");
            stringBuilder.AppendFormat("^FO300,700^GB30,25,{0},B,0^FS", (object)cn22Label.OtherBoxThickness);//The 4rth X
            stringBuilder.Append("^FT340,720^A0N,24,24^FDOther:^FS");
            // Free text for the Other category on baseline 720, underlined by the 3-dot rule at
            // y=727 that runs from x=420 to the right edge.
            stringBuilder.AppendFormat("^FT420,720^A0N,24,24^FD{0}^FS", (object)cn22Label.Contents.OtherDescription);
            stringBuilder.Append("^FO420,727^GB384,0,3^FS");
            stringBuilder.Append("^FT495,760^A0N,24,24^FDWeight^FS");
            stringBuilder.Append("^FT15,790^A0N,24,24^FDQty^FS");
            stringBuilder.Append("^FT80,790^A0N,24,24^FDDetailed description of contents^FS");
            stringBuilder.Append("^FT490,790^A0N,24,24^FDLbs^FS");
            stringBuilder.Append("^FT555,790^A0N,24,24^FDOz^FS");
            stringBuilder.Append("^FT648,790^A0N,24,24^FDValue(US$)^FS");
            stringBuilder.Append("^FO05,803^GB794,0,3^FS");
            // Only Line1 of the contents is printed, in the single row between the rules at y=803
            // and y=848. Quantity is right-aligned to three characters, so "2" becomes "  2";
            // longer strings are not cut, and a null Quantity throws here.
            stringBuilder.AppendFormat("^FT15,835^ADN,18,10^FD{0}^FS", (object)cn22Label.Contents.Line1.Quantity.PadLeft(3, ' '));
            stringBuilder.AppendFormat("^FT80,835^ADN,18,10^FD{0}^FS", (object)cn22Label.Contents.Line1.Description);
            // Pounds is padded to three characters like Quantity, which keeps it lined up under
            // the Lbs heading; Ounces is printed without padding.
            stringBuilder.AppendFormat("^FT490,835^ADN,18,10^FD{0}^FS", (object)cn22Label.Contents.Line1.Pounds.PadLeft(3, ' '));
            stringBuilder.AppendFormat("^FT555,835^ADN,18,10^FD{0}^FS", (object)cn22Label.Contents.Line1.Ounces);
            // Value is padded to eight characters, so "12.50" becomes "   12.50" and stays
            // right-aligned under the Value(US$) heading.
            stringBuilder.AppendFormat("^FT650,835^ADN,18,10^FD{0}^FS", (object)cn22Label.Contents.Line1.Value.PadLeft(8, ' '));
            stringBuilder.Append("^FO05,848^GB794,0,3^FS");
            stringBuilder.Append("^FT20,880^A0N,24,24^FDFor commercial use only. If known, HS tariff^FS");
            stringBuilder.Append("^FT650,880^A0N,24,24^FDTotal Value^FS");
            stringBuilder.Append("^FT20,910^A0N,24,24^FDnumber and country of origin of goods.^FS");
            stringBuilder.Append("^FT440,910^A0N,24,24^FDTotal Weight^FS");
            stringBuilder.Append("^FT704,910^A0N,24,24^FD(US$)^FS");
            stringBuilder.Append("^FO05,917^GB794,0,3^FS");
            // Total weight prints as pounds, then LBS, then ounces, then Oz; for example 1 and 4
            // give "1 LBS 4 Oz". Neither part is padded.
            stringBuilder.AppendFormat("^FT440,945^ADN,18,10^FD{0} LBS {1} Oz^FS", (object)cn22Label.Contents.TotalWeight.Pounds, (object)cn22Label.Contents.TotalWeight.Ounces);
            // TotalValue is padded to ten characters, two more than a line value, so totals of up
            // to ten characters stay right-aligned from x=650.
            stringBuilder.AppendFormat("^FT650,945^ADN,18,10^FD{0}^FS", (object)cn22Label.Contents.TotalValue.PadLeft(10, ' '));
            stringBuilder.Append("^FO05,959^GB794,0,3^FS");
            stringBuilder.Append("^FT15,992^A0N,28,28^FDExemption/Exclusion Legend^FS");
            stringBuilder.Append("^FT535,992^A0N,28,28^FDNOEEI^FS");
            // Two S glyphs in font F are placed two dots apart horizontally and eight vertically,
            // so they overlap between the NOEEI text and the 30.37 (a) text; moving either
            // coordinate changes the combined mark.
            stringBuilder.Append("^FT610,990^AFN,26,13^FDS^FS");
            stringBuilder.Append("^FT608,998^AFN,26,13^FDS^FS");
            stringBuilder.Append("^FT635,992^A0N,28,28^FD30.37 (a)^FS");
            stringBuilder.Append("^FO05,1002^GB794,0,3^FS");
            // The certification text is split by hand across four baselines 30 dots apart; no ^FB
            // block is used, so nothing wraps, and editing the wording means rebalancing these
            // lines.
            stringBuilder.Append("^FT15,1030^A0N,24,23^FDI certify the particulars given in this customs declaration are correct. This item^FS");
            stringBuilder.Append("^FT15,1060^A0N,24,23^FDdoes not contain any dangerous articles, or articles prohibited by legislation or by^FS");
            stringBuilder.Append("^FT15,1090^A0N,24,23^FDpostal or customs regulations. I have met all applicable export filing requirements^FS");
            stringBuilder.Append("^FT15,1120^A0N,24,23^FDunder the Foreign Trade Regulations.^FS");
            stringBuilder.Append("^FO05,1130^GB794,0,3^FS");
            stringBuilder.Append("^FT15,1160^A0N,24,24^FDSender's Signature and Date^FS");
            // The signature rule at y=1210 is the lowest element, so the label must be at least
            // about 1213 dots long for it to print in full.
            stringBuilder.Append("^FO20,1210^GB765,0,3^FS");
            // ^PQ1,0,1,Y asks for one copy with no pause between labels, and ^XZ closes the format
            // opened by ^XA.
            stringBuilder.Append("^PQ1,0,1,Y^XZ");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// New use QUIC version number 1.6
        /// </summary>
        [bsz.SdsVersion("2016")]
        public string ToZplQuic2016()
        {
            // Follows the 2015 method step for step, except for the data matrix origin (40,35
            // instead of 30,30) and the header line that shows DataMatrixMailManifestID in place
            // of ReferencePostalCode; the cn22Label rebuild must still come first.
            this.cn22Label = new WeltaZo.Carriers.Umi.Label.Templates.Cn22Label(this.DataMatrixMailManifestID, this.CN22ShipFromAddressLines, this.CN22ShipToAddressLines, this.CN22Export, this.CN22Commodities);
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("^XA");
            //Barcode and its head
            stringBuilder.Append("^FO040,035^BY2,2,2^BXN,4,200,,,,^FH^FD" + new DataMatrix((UmiDalsalorReadyLabel)this).ToMux() + "^FS");
            stringBuilder.Append("^FO220,030^GB0,155,4^FS");//Box right before label header text, total box height
            stringBuilder.Append("^FO250,050^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            // The MMID caption takes the place of the postal code caption; it prints the same
            // manifest ID that was passed to the Cn22Label constructor above.
            stringBuilder.Append("^FO250,0100^ADN,26,12^FDMMID #: " + this.DataMatrixMailManifestID + "^FS");
            stringBuilder.Append("^FO250,0125^ADN,26,12^FDPACKAGE ID #: " + this.PackageID + "^FS");
            stringBuilder.Append("^FO250,0150^ADN,26,12^FDCOST CENTER #: " + this.CostCenter + "^FS");
            stringBuilder.Append("^FO030,0185^GB760,0,15^FS");//header/time stamp seperator
            // From here to the end, the positions and text match the 2015 method exactly, and a
            // change made to one method does not carry over to the other.
            stringBuilder.AppendFormat("^FO050,215^BY3,2.0^BCN,100,N,N,N^FD>:{0}>:{1}>:{2}>:{3}>:{4}^FS", new object[]{
           cn22Label.NumericSegment1,
           cn22Label.NumericSegment2,
           cn22Label.NumericSegment3,
           cn22Label.NumericSegment4,
           cn22Label.NumericSegment5 
            });
            stringBuilder.AppendFormat("^FO220,330^A0N,34,34^FD {0}^FS", (object)cn22Label.NumericFormattedSerial);
            //Shipper address
            stringBuilder.Append("^FT30,385^A0N,24,24^FDFROM^FS");
            stringBuilder.AppendFormat("^FT30,415^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipFrom.Line1);
            stringBuilder.AppendFormat("^FT30,445^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipFrom.Line2);
            stringBuilder.AppendFormat("^FT30,475^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipFrom.Line3);
            stringBuilder.AppendFormat("^FT30,505^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipFrom.Line4);
            stringBuilder.AppendFormat("^FT30,535^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipFrom.Line5);
            stringBuilder.AppendFormat("^FT30,565^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipFrom.Line6);
            //Receiver address
            stringBuilder.Append("^FT400,385^A0N,24,24^FDSHIP TO^FS");
            stringBuilder.AppendFormat("^FT400,415^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipTo.Line1);
            stringBuilder.AppendFormat("^FT400,445^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipTo.Line2);
            stringBuilder.AppendFormat("^FT400,475^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipTo.Line3);
            stringBuilder.AppendFormat("^FT400,505^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipTo.Line4);
            stringBuilder.AppendFormat("^FT400,535^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipTo.Line5);
            stringBuilder.AppendFormat("^FT400,565^A0N,24,24^FD{0}^FS", (object)cn22Label.ShipTo.Line6);
            //second part of Label
            stringBuilder.Append("^FO05,575^GB794,0,3^FS");
            stringBuilder.Append("^FT15,606^A0N,28,28^FDUnited States Postal Service^FS");
            stringBuilder.Append("^FT715,606^A0N,28,28^FDCN 22^FS");
            stringBuilder.Append("^FT15,636^A0N,28,28^FDCustoms Declaration^FS");
            stringBuilder.Append("^FT515,636^A0N,28,28^FDMay be opened officially^FS");
            stringBuilder.Append("^FO05,647^GB794,0,3^FS");
            stringBuilder.AppendFormat("^FO20,660^GB30,25,{0},B,0^FS", (object)cn22Label.GiftBoxThickness); //The X 
            stringBuilder.Append("^FT60,685^A0N,24,24^FDGift^FS");
            stringBuilder.AppendFormat("^FO300,660^GB30,25,{0},B,0^FS", (object)cn22Label.SampleBoxThickness);//The Second X
            stringBuilder.Append("^FT340,685^A0N,24,24^FDCommercial Sample^FS");
            stringBuilder.AppendFormat("^FO20,700^GB30,25,{0},B,0^FS", (object)cn22Label.DocumentsBoxThickness);//The third X
            stringBuilder.Append("^FT60,725^A0N,24,24^FDDocuments^FS");
            stringBuilder.AppendFormat("^FO300,700^GB30,25,{0},B,0^FS", (object)cn22Label.OtherBoxThickness);//The 4rth X
            stringBuilder.Append("^FT340,720^A0N,24,24^FDOther:^FS");
            stringBuilder.AppendFormat("^FT420,720^A0N,24,24^FD{0}^FS", (object)cn22Label.Contents.OtherDescription);
            stringBuilder.Append("^FO420,727^GB384,0,3^FS");
            stringBuilder.Append("^FT495,760^A0N,24,24^FDWeight^FS");
            stringBuilder.Append("^FT15,790^A0N,24,24^FDQty^FS");
            stringBuilder.Append("^FT80,790^A0N,24,24^FDDetailed description of contents^FS");
            stringBuilder.Append("^FT490,790^A0N,24,24^FDLbs^FS");
            stringBuilder.Append("^FT555,790^A0N,24,24^FDOz^FS");
            stringBuilder.Append("^FT648,790^A0N,24,24^FDValue(US$)^FS");
            stringBuilder.Append("^FO05,803^GB794,0,3^FS");
            // Same one-row contents table as in 2015: only Line1 is shown, with the same padding
            // widths of 3, 3 and 8.
            stringBuilder.AppendFormat("^FT15,835^ADN,18,10^FD{0}^FS", (object)cn22Label.Contents.Line1.Quantity.PadLeft(3, ' '));
            stringBuilder.AppendFormat("^FT80,835^ADN,18,10^FD{0}^FS", (object)cn22Label.Contents.Line1.Description);
            stringBuilder.AppendFormat("^FT490,835^ADN,18,10^FD{0}^FS", (object)cn22Label.Contents.Line1.Pounds.PadLeft(3, ' '));
            stringBuilder.AppendFormat("^FT555,835^ADN,18,10^FD{0}^FS", (object)cn22Label.Contents.Line1.Ounces);
            stringBuilder.AppendFormat("^FT650,835^ADN,18,10^FD{0}^FS", (object)cn22Label.Contents.Line1.Value.PadLeft(8, ' '));
            stringBuilder.Append("^FO05,848^GB794,0,3^FS");
            stringBuilder.Append("^FT20,880^A0N,24,24^FDFor commercial use only. If known, HS tariff^FS");
            stringBuilder.Append("^FT650,880^A0N,24,24^FDTotal Value^FS");
            stringBuilder.Append("^FT20,910^A0N,24,24^FDnumber and country of origin of goods.^FS");
            stringBuilder.Append("^FT440,910^A0N,24,24^FDTotal Weight^FS");
            stringBuilder.Append("^FT704,910^A0N,24,24^FD(US$)^FS");
            stringBuilder.Append("^FO05,917^GB794,0,3^FS");
            stringBuilder.AppendFormat("^FT440,945^ADN,18,10^FD{0} LBS {1} Oz^FS", (object)cn22Label.Contents.TotalWeight.Pounds, (object)cn22Label.Contents.TotalWeight.Ounces);
            stringBuilder.AppendFormat("^FT650,945^ADN,18,10^FD{0}^FS", (object)cn22Label.Contents.TotalValue.PadLeft(10, ' '));
            stringBuilder.Append("^FO05,959^GB794,0,3^FS");
            stringBuilder.Append("^FT15,992^A0N,28,28^FDExemption/Exclusion Legend^FS");
            stringBuilder.Append("^FT535,992^A0N,28,28^FDNOEEI^FS");
            stringBuilder.Append("^FT610,990^AFN,26,13^FDS^FS");
            stringBuilder.Append("^FT608,998^AFN,26,13^FDS^FS");
            stringBuilder.Append("^FT635,992^A0N,28,28^FD30.37 (a)^FS");
            stringBuilder.Append("^FO05,1002^GB794,0,3^FS");
            stringBuilder.Append("^FT15,1030^A0N,24,23^FDI certify the particulars given in this customs declaration are correct. This item^FS");
            stringBuilder.Append("^FT15,1060^A0N,24,23^FDdoes not contain any dangerous articles, or articles prohibited by legislation or by^FS");
            stringBuilder.Append("^FT15,1090^A0N,24,23^FDpostal or customs regulations. I have met all applicable export filing requirements^FS");
            stringBuilder.Append("^FT15,1120^A0N,24,23^FDunder the Foreign Trade Regulations.^FS");
            stringBuilder.Append("^FO05,1130^GB794,0,3^FS");
            stringBuilder.Append("^FT15,1160^A0N,24,24^FDSender's Signature and Date^FS");
            stringBuilder.Append("^FO20,1210^GB765,0,3^FS");
            stringBuilder.Append("^PQ1,0,1,Y^XZ");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Passes the CN22 data, the three header values and a DataMatrix built from this label to
        /// CustomsLabelZpl, which produces the whole layout.
        /// </summary>
        [bsz.SdsVersion("2018")]
        public string ToZplQuic2018()
        {
            return new CustomsLabelZpl(DataMatrixMailManifestID, CN22ShipFromAddressLines, CN22ShipToAddressLines, CN22Export, CN22Commodities, ReferencePostalCode, PackageID, CostCenter, new DataMatrix((UmiDalsalorReadyLabel)this)).ToZpl();
        }
        /// <summary>
        /// The path used by ToZpl: it takes the same inputs as the 2018 method plus TrackingNumber,
        /// and MmidCustomsLabelZpl produces the output.
        /// </summary>
        [bsz.SdsVersion("2019")]
        public string ToZplQuic2019()
        {
            return new MmidCustomsLabelZpl(DataMatrixMailManifestID, CN22ShipFromAddressLines, CN22ShipToAddressLines, CN22Export, CN22Commodities, ReferencePostalCode, PackageID, CostCenter, new DataMatrix((UmiDalsalorReadyLabel)this), TrackingNumber).ToZpl();
        }
    }
}
