/*
 * Renders the international letter label as one printer command string. ToZpl returns the 2016
 * layout, and ToZpl2015 builds the older layout with the same blocks in the same order. Each
 * render first builds a Cn22Label from the manifest ID and the CN22 data of the base class and
 * keeps it in _cn22. It then lays out the sender lines, the recipient lines, a 2D barcode whose
 * payload DataMatrix builds from this same label, a detail box, the CN22 barcode and three
 * reference lines.
 */
using WeltaZo.Carriers.Umi.Label;
using System.Linq;
using System.Text;

namespace WeltaZo.Carriers.Umi.Label
{
    /// <summary>
    /// Tags the class with the InternationalLetter template option. The attribute also applies to
    /// subclasses.
    /// </summary>
    [TemplateAttribute(TemplateOption.InternationalLetter)]
    internal class MailInnovationsDotNet : UmiDalsalorReadyLabel
    {
        /// <summary>
        /// Replaced at the start of each ToZpl2015 or ToZpl2016 call, so it holds the values of the
        /// last render.
        /// </summary>
        private WeltaZo.Carriers.Umi.Label.Templates.Cn22Label _cn22;
        public MailInnovationsDotNet()
        {
            // Same value the base constructor sets. It is a public field that DataMatrix reads at
            // render time, so while it stays true the payload carries an empty tracking number and
            // processing category code.
            this.IsFlatOrInternational = true;
        }

        public override string ToZpl()
        { 
            return ToZpl2016();
        }

        /// <summary>
        /// Splits the tracking number after its eighth character and puts "&gt;;&gt;8" before each
        /// part, so "12345678ABCD" gives "&gt;;&gt;812345678&gt;;&gt;8ABCD". A tracking number
        /// shorter than 8 characters makes Substring throw.
        /// </summary>
        private string GetMuxHeaderNoTrackingDataMatrix()
        {

            return string.Format(">;>8{0}>;>8{1}", this.TrackingNumber.Substring(0, 8), this.TrackingNumber.Substring(8, this.TrackingNumber.Length - 8));
        }
        /// <summary>
        /// Drops the first 8 characters and inserts six spaces, one after each group of four. Each
        /// insert index counts the spaces already added, so "ABCDEFGHIJKLMNOPQRSTUVWXYZ1234" gives
        /// "ABCD EFGH IJKL MNOP QRST UVWX YZ1234". A remainder under 24 characters makes a later
        /// Insert throw.
        /// </summary>
        private string ParseTrackingNumberWithSpaces()
        {
            StringBuilder strdata = new StringBuilder(this.TrackingNumber.Substring(8));
            strdata.Insert(4, " ", 1);
            strdata.Insert(9, " ", 1);
            strdata.Insert(14, " ", 1);
            strdata.Insert(19, " ", 1);
            strdata.Insert(24, " ", 1);
            strdata.Insert(29, " ", 1);
            return strdata.ToString();
             
        }

        [bsz.SdsVersion("2015")]
        public string ToZpl2015()
        {
            _cn22 = new WeltaZo.Carriers.Umi.Label.Templates.Cn22Label(base.DataMatrixMailManifestID, this.CN22ShipFromAddressLines, this.CN22ShipToAddressLines, this.CN22Export, this.CN22Commodities);

            StringBuilder sb = new StringBuilder();
            // City, state and postal code are joined with single spaces, so that line is at least
            // two spaces long and the shuffle never drops it, even when all three are empty.
            string[] fromAddressLines = this.ShuffleFromAddressLines(this.FromContact, this.FromCompany, this.FromAddress1, this.FromAddress2, string.Format("{0} {1} {2}", FromCity, FromState, FromPostalCode), FromCountry);
            // Returns four entries with the blanks moved to the top, so the filled lines sit
            // directly above the city line.
            string[] toAddressLines = this.ShuffleToAddressLines(this.ToContact, this.ToCompany, this.ToAddress1, this.ToAddress2);
            sb.Append("^XA^LH000,000");

            //Start Notes: Ship From Lines
            sb.Append("^FO040,050^ADN,18,10^FD" + fromAddressLines[0] + "^FS");
            // Indexes 0 to 5 always exist because ShuffleFromAddressLines pads to six entries,
            // with any blanks at the bottom of this column.
            sb.Append("^FO040,070^ADN,18,10^FD" + fromAddressLines[1] + "^FS");
            sb.Append("^FO040,090^ADN,18,10^FD" + fromAddressLines[2] + "^FS");
            sb.Append("^FO040,110^ADN,18,10^FD" + fromAddressLines[3] + "^FS");
            sb.Append("^FO040,130^ADN,18,10^FD" + fromAddressLines[4] + "^FS");
            sb.Append("^FO040,150^ADN,18,10^FD" + fromAddressLines[5] + "^FS");
            //End Notes: Ship From Lines


            //Start Notes: Shipped To Lines
            sb.Append("^FO040,280^A0N,38,36^FDSHIP^FS");
            sb.Append("^FO040,315^A0N,38,36^FDTO:^FS");

            sb.Append("^FO135,280^ADN,36,10^FD" + toAddressLines[0] + "^FS");
            sb.Append("^FO135,315^ADN,36,10^FD" + toAddressLines[1] + "^FS");
            sb.Append("^FO135,350^ADN,36,10^FD" + toAddressLines[2] + "^FS");
            sb.Append("^FO135,385^ADN,36,10^FD" + toAddressLines[3] + "^FS");
            sb.Append("^FO135,420^A0N,46,44^FD" + this.ToCity + " " + this.ToStateRegion + " " + this.ToPostalCode + "^FS");
            sb.Append("^FO135,460^A0N,46,44^FD" + this.ToCountry + "^FS");

            //End Notes: Shipped To Lines


            //Start Notes: Barcode & Box
            sb.Append("^FO030,0510^GB760,0,4^FS");
            // ^FH makes the printer decode the underscore hex escapes that ToMux writes. The
            // DataMatrix constructor parses ShipWeight, so an empty or non-numeric weight throws
            // here and no label is returned.
            sb.Append("^FO045,0525^BY2,2,2^BXN,4,200,,,,^FH^FD" + new DataMatrix(this).ToMux() + "^FS");
            sb.Append("^FO235,0510^GB0,200,4^FS");
            //End Notes: Barcode & Box

            //Start Notes: Right Box Details
            sb.Append("^FO265,0545^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            // The 2015 layout prints ReferencePostalCode here, and the 2016 layout prints the
            // manifest ID instead.
            sb.Append("^FO265,0600^ADN,26,12^FDPOSTAL CODE: " + ReferencePostalCode + "^FS");
            sb.Append("^FO265,0630^ADN,26,12^FDPACKAGE ID #: " + PackageID + "^FS");
            sb.Append("^FO265,0660^ADN,26,12^FDCOST CENTER #: " + CostCenter + "^FS");
            //End Notes: Right Box Details

            //Start Notes: CN 22 Details Box
            sb.Append("^FO030,0710^GB760,0,4^FS");
            // Code 128 barcode (^BC) built from the five numeric segments of _cn22, each preceded
            // by ">:". The formatted serial is printed under it.
            sb.AppendFormat("^FO050,830^BY3,2.0^BCN,100,N,N,N^FD>:{0}>:{1}>:{2}>:{3}>:{4}^FS", _cn22.NumericSegment1, _cn22.NumericSegment2, _cn22.NumericSegment3, _cn22.NumericSegment4, _cn22.NumericSegment5);
            sb.AppendFormat("^FO220,955^A0N,34,34^FD {0}^FS", _cn22.NumericFormattedSerial);
            // Fixed version text. ToZpl2016 prints UmiLabelVersion.Version2016 at the same spot.
            sb.Append("^FO575,0721^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
            sb.Append("^FO030,0735^GB760,0,4^FS");
            //End Notes: CN 22 Details Box

            //Start Notes: Reference Custom Detail Box
            sb.AppendFormat("^FO030,1140^ADN,18,10^FD{0} {1}^FS", this.LabelRef1Text, this.LabelRef1Field);
            sb.AppendFormat("^FO030,1160^ADN,18,10^FD{0} {1}^FS", this.LabelRef2Text, this.LabelRef2Field);
            sb.AppendFormat("^FO030,1180^ADN,18,10^FD{0} {1}^FS", this.LabelRef3Text, this.LabelRef3Field);
            //End Notes: Reference Custom Detail Box

            sb.Append("^XZ");
            return sb.ToString();
        }

        [bsz.SdsVersion("2016")]
        public string ToZpl2016()
        {
            // Same CN22 and address preparation as ToZpl2015. Only the positions, fonts and detail
            // text below differ.
            _cn22 = new WeltaZo.Carriers.Umi.Label.Templates.Cn22Label(base.DataMatrixMailManifestID, this.CN22ShipFromAddressLines, this.CN22ShipToAddressLines, this.CN22Export, this.CN22Commodities);
            StringBuilder sb = new StringBuilder();
            string[] fromAddressLines = this.ShuffleFromAddressLines(this.FromContact, this.FromCompany, this.FromAddress1, this.FromAddress2, string.Format("{0} {1} {2}", FromCity, FromState, FromPostalCode), FromCountry);
            string[] toAddressLines = this.ShuffleToAddressLines(this.ToContact, this.ToCompany, this.ToAddress1, this.ToAddress2);
            sb.Append("^XA");

            //Start Notes: Ship From Lines
            sb.AppendFormat("^FO040,030^A0N,24,24^FD{0}^FS", fromAddressLines[0]);
            sb.AppendFormat("^FO040,058^A0N,24,24^FD{0}^FS", fromAddressLines[1]);
            sb.AppendFormat("^FO040,086^A0N,24,24^FD{0}^FS", fromAddressLines[2]);
            sb.AppendFormat("^FO040,114^A0N,24,24^FD{0}^FS", fromAddressLines[3]);
            sb.AppendFormat("^FO040,142^A0N,24,24^FD{0}^FS", fromAddressLines[4]);
            sb.AppendFormat("^FO040,170^A0N,24,24^FD{0}^FS", fromAddressLines[5]);
            //End Notes: Ship From Lines 


            //Start Notes: Shipped To Lines
            sb.Append("^FO040,230^A0N,38,36^FDSHIP^FS");
            sb.Append("^FO040,265^A0N,38,36^FDTO:^FS");

            sb.Append("^FO135,230^ADN,36,10^FD" + toAddressLines[0] + "^FS");
            sb.Append("^FO135,265^ADN,36,10^FD" + toAddressLines[1] + "^FS");
            sb.Append("^FO135,300^ADN,36,10^FD" + toAddressLines[2] + "^FS");
            sb.Append("^FO135,335^ADN,36,10^FD" + toAddressLines[3] + "^FS");
            sb.Append("^FO135,370^A0N,46,44^FD" + this.ToCity + " " + this.ToStateRegion + " " + this.ToPostalCode + "^FS");
            sb.Append("^FO135,410^A0N,46,44^FD" + this.ToCountry + "^FS");
            //End Notes: Shipped To Lines


            //Start Notes: Barcode & Box
            sb.Append("^FO030,460^GB760,0,4^FS");
            // Same payload and weight parsing as in ToZpl2015, placed 50 dots higher.
            sb.Append("^FO045,475^BY2,2,2^BXN,4,200,,,,^FH^FD" + new DataMatrix(this).ToMux() + "^FS");
            sb.Append("^FO235,460^GB0,200,4^FS");
            //End Notes: Barcode & Box

            //Start Notes: Right Box Details
            sb.Append("^FO265,495^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            // Prints the manifest ID in its stored case, because its getter does not upper-case
            // it.
            sb.Append("^FO265,550^ADN,26,12^FDMMID #: " + this.DataMatrixMailManifestID + "^FS");
            sb.Append("^FO265,580^ADN,26,12^FDPACKAGE ID #: " + PackageID + "^FS");
            sb.Append("^FO265,610^ADN,26,12^FDCOST CENTER #: " + CostCenter + "^FS");
            //End Notes: Right Box Details

            //Start Notes: CN 22 Details Box
            sb.Append("^FO030,660^GB760,0,4^FS");
            sb.AppendFormat("^FO050,720^BY3,2.0^BCN,100,N,N,N^FD>:{0}>:{1}>:{2}>:{3}>:{4}^FS", _cn22.NumericSegment1, _cn22.NumericSegment2, _cn22.NumericSegment3, _cn22.NumericSegment4, _cn22.NumericSegment5);
            sb.AppendFormat("^FO220,845^A0N,34,34^FD {0}^FS", _cn22.NumericFormattedSerial);
            sb.AppendFormat("^FO575,671^ABN,11,07^FD{0}^FS", UmiLabelVersion.Version2016);
            sb.Append("^FO030,685^GB760,0,4^FS");
            //End Notes: CN 22 Details Box

            //Start Notes: Reference Custom Detail Box
            sb.AppendFormat("^FO030,1070^A0N,24,24^FD{0} {1}^FS", this.LabelRef1Text, this.LabelRef1Field);
            sb.AppendFormat("^FO030,1100^A0N,24,24^FD{0} {1}^FS", this.LabelRef2Text, this.LabelRef2Field);
            sb.AppendFormat("^FO030,1130^A0N,24,24^FD{0} {1}^FS", this.LabelRef3Text, this.LabelRef3Field);
            //End Notes: Reference Custom Detail Box

            sb.Append("^XZ");
            return sb.ToString();
        }


    }
}
