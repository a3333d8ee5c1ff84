/*
 * Renders a mixed international package label as two ZPL formats in one string. The first is a
 * shipping label with sender and recipient addresses, a data matrix, a header, a Code 128 barcode
 * and reference lines; it is followed directly by the customs form that cn22Label.ToZpl() returns.
 * Each version method first rebuilds the cn22Label field, passes the address fields through
 * ShuffleFromAddressLines and ShuffleToAddressLines, and then appends fixed-position ZPL fields.
 * ToZpl returns the 2016 version. The 2018 version repeats that layout but differs in the version
 * tag's font and value, while the 2015 version places every block lower and uses smaller sender
 * text.
 */
using WeltaZo.Carriers.Umi.Label;
using System.Linq;
using System.Text;

namespace bsz
{
    /// <summary>
    /// PELRETO BARCODE - hard-coded for US mix label
    /// </summary>
    [Template(TemplateOption.International)]
    class UMI_DALSALOR_mix_NormVol : UmiDalsalorReadyLabel
    {
        /// <summary>
        /// Rebuilt at the start of every version method; its ToZpl output is appended after the
        /// shipping label, so it has to be set before that final append.
        /// </summary>
        private WeltaZo.Carriers.Umi.Label.Templates.Cn22Label cn22Label;
        public UMI_DALSALOR_mix_NormVol()
        {
            base.IsFlatOrInternational = true;
        }
        /// <summary>
        /// The default output is the 2016 layout, not the 2018 one defined further down.
        /// </summary>
        public override string ToZpl()
        {
            return ToZplQuic2016();
        }

        /// <summary>
        /// New use QUIC version number 1.5
        /// </summary>
        [bsz.SdsVersion("2015")]
        public string ToZplQuic2015()
        {
            // Built first because the Code 128 segments, the serial and the customs label appended
            // at the end all come from this object.
            cn22Label = new WeltaZo.Carriers.Umi.Label.Templates.Cn22Label(DataMatrixMailManifestID, CN22ShipFromAddressLines, CN22ShipToAddressLines, CN22Export, CN22Commodities);
            StringBuilder stringBuilder = new StringBuilder();
            // The sender's city, state and postal code are joined into one space-separated string,
            // so Austin, TX and 78701 give "Austin TX 78701"; null parts become empty but their
            // spaces remain. The result is indexed up to [5], so it must have at least six entries
            // or the lines below throw.
            string[] strArray1 = ShuffleFromAddressLines(FromContact, FromCompany, FromAddress1, FromAddress2, string.Format("{0} {1} {2}", (object)this.FromCity, (object)this.FromState, (object)this.FromPostalCode), this.FromCountry);
            // The recipient array is indexed up to [3], so it needs at least four entries; city,
            // region, postal code and country are printed on their own lines further down, not
            // through this helper.
            string[] strArray2 = ShuffleToAddressLines(ToContact, ToCompany, ToAddress1, ToAddress2);
            // ^LH000,000 sets the label home to the top-left corner, so every ^FO offset below is
            // measured from there.
            stringBuilder.Append("^XA^LH000,000");
            // Sender lines are 20 dots apart, from y=50 to y=150, in the small font D at 18x10.
            stringBuilder.Append("^FO040,050^ADN,18,10^FD" + strArray1[0] + "^FS");
            stringBuilder.Append("^FO040,070^ADN,18,10^FD" + strArray1[1] + "^FS");
            stringBuilder.Append("^FO040,090^ADN,18,10^FD" + strArray1[2] + "^FS");
            stringBuilder.Append("^FO040,110^ADN,18,10^FD" + strArray1[3] + "^FS");
            stringBuilder.Append("^FO040,130^ADN,18,10^FD" + strArray1[4] + "^FS");
            stringBuilder.Append("^FO040,150^ADN,18,10^FD" + strArray1[5] + "^FS");
            stringBuilder.Append("^FO040,280^A0N,38,36^FDSHIP^FS");
            stringBuilder.Append("^FO040,315^A0N,38,36^FDTO:^FS");
            stringBuilder.Append("^FO135,280^ADN,36,10^FD" + strArray2[0] + "^FS");
            stringBuilder.Append("^FO135,315^ADN,36,10^FD" + strArray2[1] + "^FS");
            stringBuilder.Append("^FO135,350^ADN,36,10^FD" + strArray2[2] + "^FS");
            stringBuilder.Append("^FO135,385^ADN,36,10^FD" + strArray2[3] + "^FS");
            // City, region and postal code share one line in the large scalable font, joined by
            // single spaces; null parts leave their spaces in place.
            stringBuilder.Append("^FO135,420^A0N,46,44^FD" + this.ToCity + " " + this.ToStateRegion + " " + this.ToPostalCode + "^FS");
            stringBuilder.Append("^FO135,460^A0N,46,44^FD" + this.ToCountry + "^FS");
            // The 4-dot rules at y=510 and y=710 frame the data matrix and header band, and the
            // vertical rule at x=235 is 200 dots tall to match the gap between them.
            stringBuilder.Append("^FO030,0510^GB760,0,4^FS");//Start of barcode 
            stringBuilder.Append("^FO045,0525^BY2,2,2^BXN,4,200,,,,^FH^FD" + new DataMatrix((UmiDalsalorReadyLabel)this).ToMux() + "^FS");
            stringBuilder.Append("^FO235,0510^GB0,200,4^FS");//Box right before label header text, total box height
            stringBuilder.Append("^FO265,0545^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            stringBuilder.Append("^FO265,0600^ADN,26,12^FDPOSTAL CODE: " + this.ReferencePostalCode + "^FS");
            stringBuilder.Append("^FO265,0630^ADN,26,12^FDPACKAGE ID #: " + this.PackageID + "^FS");
            stringBuilder.Append("^FO265,0660^ADN,26,12^FDCOST CENTER #: " + this.CostCenter + "^FS");
            stringBuilder.Append("^FO030,0710^GB760,0,4^FS");

            // The Code 128 barcode from the five numeric segments sits at y=830, below the framed
            // band; its readable serial is printed 125 dots lower because ^BC prints no
            // interpretation line.
            stringBuilder.AppendFormat("^FO050,830^BY3,2.0^BCN,100,N,N,N^FD>:{0}>:{1}>:{2}>:{3}>:{4}^FS", new object[]{
            cn22Label.NumericSegment1,
            cn22Label.NumericSegment2,
            cn22Label.NumericSegment3,
            cn22Label.NumericSegment4,
            cn22Label.NumericSegment5 
            });
            stringBuilder.AppendFormat("^FO220,955^A0N,34,34^FD {0}^FS", (object)cn22Label.NumericFormattedSerial);
            // A fixed version tag in the small font B, placed just above the rule at y=735.
            stringBuilder.Append("^FO575,0721^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
            stringBuilder.Append("^FO030,0735^GB760,0,4^FS");
            // Three reference lines, each joining the label text and the field value with a space,
            // at 20-dot spacing from 1140 to 1180.
            stringBuilder.AppendFormat("^FO030,1140^ADN,18,10^FD{0} {1}^FS", (object)LabelRef1Text, (object)LabelRef1Field);
            stringBuilder.AppendFormat("^FO030,1160^ADN,18,10^FD{0} {1}^FS", (object)LabelRef2Text, (object)LabelRef2Field);
            stringBuilder.AppendFormat("^FO030,1180^ADN,18,10^FD{0} {1}^FS", (object)LabelRef3Text, (object)LabelRef3Field);
            // ^XZ ends the shipping label before the customs label is appended, so the string
            // holds two complete formats and the printer produces two labels in that order.
            stringBuilder.Append("^XZ");
            // The customs ZPL is used as a format string with no arguments, so any brace in it is
            // parsed: a doubled brace collapses to one, and a lone brace or a placeholder such as
            // {0} throws FormatException.
            stringBuilder.AppendFormat(cn22Label.ToZpl(), new object[0]);
            return stringBuilder.ToString();
        }

        /// <summary>
        /// New use QUIC version number 1.6
        /// </summary>
        [bsz.SdsVersion("2016")]
        public string ToZplQuic2016()
        {
            // Same steps as ToZplQuic2015 with a new layout: there is no ^LH command, sender lines
            // use the scalable font 28 dots apart from y=30, and later blocks move up, for example
            // SHIP TO from 280 to 230 and the framed band from 510-710 to 460-660.
            cn22Label = new WeltaZo.Carriers.Umi.Label.Templates.Cn22Label(DataMatrixMailManifestID, CN22ShipFromAddressLines, CN22ShipToAddressLines, CN22Export, CN22Commodities);
            StringBuilder stringBuilder = new StringBuilder();
            string[] strArray1 = ShuffleFromAddressLines(FromContact, FromCompany, FromAddress1, FromAddress2, string.Format("{0} {1} {2}", (object)this.FromCity, (object)this.FromState, (object)this.FromPostalCode), this.FromCountry);
            string[] strArray2 = ShuffleToAddressLines(ToContact, ToCompany, ToAddress1, ToAddress2);
            stringBuilder.Append("^XA");
            stringBuilder.AppendFormat("^FO040,030^A0N,24,24^FD{0}^FS", (object)strArray1[0]);
            stringBuilder.AppendFormat("^FO040,058^A0N,24,24^FD{0}^FS", (object)strArray1[1]);
            stringBuilder.AppendFormat("^FO040,086^A0N,24,24^FD{0}^FS", (object)strArray1[2]);
            stringBuilder.AppendFormat("^FO040,114^A0N,24,24^FD{0}^FS", (object)strArray1[3]);
            stringBuilder.AppendFormat("^FO040,142^A0N,24,24^FD{0}^FS", (object)strArray1[4]);
            stringBuilder.AppendFormat("^FO040,170^A0N,24,24^FD{0}^FS", (object)strArray1[5]);
            stringBuilder.Append("^FO040,230^A0N,38,36^FDSHIP^FS");
            stringBuilder.Append("^FO040,265^A0N,38,36^FDTO:^FS");
            stringBuilder.Append("^FO135,230^ADN,36,10^FD" + strArray2[0] + "^FS");
            stringBuilder.Append("^FO135,265^ADN,36,10^FD" + strArray2[1] + "^FS");
            stringBuilder.Append("^FO135,300^ADN,36,10^FD" + strArray2[2] + "^FS");
            stringBuilder.Append("^FO135,335^ADN,36,10^FD" + strArray2[3] + "^FS");
            stringBuilder.Append("^FO135,370^A0N,46,44^FD" + this.ToCity + " " + this.ToStateRegion + " " + this.ToPostalCode + "^FS");
            stringBuilder.Append("^FO135,410^A0N,46,44^FD" + this.ToCountry + "^FS");
            stringBuilder.Append("^FO030,460^GB760,0,4^FS");//Start of barcode 
            stringBuilder.Append("^FO045,475^BY2,2,2^BXN,4,200,,,,^FH^FD" + new DataMatrix((UmiDalsalorReadyLabel)this).ToMux() + "^FS");
            stringBuilder.Append("^FO235,460^GB0,200,4^FS");//Box right before label header text, total box height
            stringBuilder.Append("^FO265,495^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            // The header shows the mail manifest ID where the 2015 layout showed the reference
            // postal code.
            stringBuilder.Append("^FO265,550^ADN,26,12^FDMMID #: " + this.DataMatrixMailManifestID + "^FS");
            stringBuilder.Append("^FO265,580^ADN,26,12^FDPACKAGE ID #: " + this.PackageID + "^FS");
            stringBuilder.Append("^FO265,610^ADN,26,12^FDCOST CENTER #: " + this.CostCenter + "^FS");
            stringBuilder.Append("^FO030,660^GB760,0,4^FS");

            // The Code 128 barcode moves up 110 dots to y=720, and its serial to y=845, keeping
            // the 125-dot gap from the 2015 layout.
            stringBuilder.AppendFormat("^FO050,720^BY3,2.0^BCN,100,N,N,N^FD>:{0}>:{1}>:{2}>:{3}>:{4}^FS", new object[]{
            cn22Label.NumericSegment1,
            cn22Label.NumericSegment2,
            cn22Label.NumericSegment3,
            cn22Label.NumericSegment4,
            cn22Label.NumericSegment5
            });
            stringBuilder.AppendFormat("^FO220,845^A0N,34,34^FD {0}^FS", (object)cn22Label.NumericFormattedSerial);
            // The version tag comes from UmiLabelVersion.Version2016 instead of a literal string,
            // in font B just above the rule at y=685.
            stringBuilder.AppendFormat("^FO575,671^ABN,11,07^FD{0}^FS", (object)UmiLabelVersion.Version2016);
            stringBuilder.Append("^FO030,685^GB760,0,4^FS");
            // Reference lines use the scalable 24-dot font at 30-dot spacing, from 1070 to 1130.
            stringBuilder.AppendFormat("^FO030,1070^A0N,24,24^FD{0} {1}^FS", (object)LabelRef1Text, (object)LabelRef1Field);
            stringBuilder.AppendFormat("^FO030,1100^A0N,24,24^FD{0} {1}^FS", (object)LabelRef2Text, (object)LabelRef2Field);
            stringBuilder.AppendFormat("^FO030,1130^A0N,24,24^FD{0} {1}^FS", (object)LabelRef3Text, (object)LabelRef3Field);
            stringBuilder.Append("^XZ");
            // As in the 2015 method, the customs label follows the closing ^XZ and goes through
            // the same brace parsing.
            stringBuilder.AppendFormat(cn22Label.ToZpl(), new object[0]);
            return stringBuilder.ToString();
        }

        [bsz.SdsVersion("2018")]
        public string ToZplQuic2018()
        {
            // Builds the same layout as ToZplQuic2016 apart from the version tag; ToZpl does not
            // reach this method, since it calls the 2016 one.
            cn22Label = new WeltaZo.Carriers.Umi.Label.Templates.Cn22Label(DataMatrixMailManifestID, CN22ShipFromAddressLines, CN22ShipToAddressLines, CN22Export, CN22Commodities);
            StringBuilder stringBuilder = new StringBuilder();
            string[] strArray1 = ShuffleFromAddressLines(FromContact, FromCompany, FromAddress1, FromAddress2, string.Format("{0} {1} {2}", (object)this.FromCity, (object)this.FromState, (object)this.FromPostalCode), this.FromCountry);
            string[] strArray2 = ShuffleToAddressLines(ToContact, ToCompany, ToAddress1, ToAddress2);
            stringBuilder.Append("^XA");
            stringBuilder.AppendFormat("^FO040,030^A0N,24,24^FD{0}^FS", (object)strArray1[0]);
            stringBuilder.AppendFormat("^FO040,058^A0N,24,24^FD{0}^FS", (object)strArray1[1]);
            stringBuilder.AppendFormat("^FO040,086^A0N,24,24^FD{0}^FS", (object)strArray1[2]);
            stringBuilder.AppendFormat("^FO040,114^A0N,24,24^FD{0}^FS", (object)strArray1[3]);
            stringBuilder.AppendFormat("^FO040,142^A0N,24,24^FD{0}^FS", (object)strArray1[4]);
            stringBuilder.AppendFormat("^FO040,170^A0N,24,24^FD{0}^FS", (object)strArray1[5]);
            stringBuilder.Append("^FO040,230^A0N,38,36^FDSHIP^FS");
            stringBuilder.Append("^FO040,265^A0N,38,36^FDTO:^FS");
            stringBuilder.Append("^FO135,230^ADN,36,10^FD" + strArray2[0] + "^FS");
            stringBuilder.Append("^FO135,265^ADN,36,10^FD" + strArray2[1] + "^FS");
            stringBuilder.Append("^FO135,300^ADN,36,10^FD" + strArray2[2] + "^FS");
            stringBuilder.Append("^FO135,335^ADN,36,10^FD" + strArray2[3] + "^FS");
            stringBuilder.Append("^FO135,370^A0N,46,44^FD" + this.ToCity + " " + this.ToStateRegion + " " + this.ToPostalCode + "^FS");
            stringBuilder.Append("^FO135,410^A0N,46,44^FD" + this.ToCountry + "^FS");
            stringBuilder.Append("^FO030,460^GB760,0,4^FS");//Start of barcode 
            stringBuilder.Append("^FO045,475^BY2,2,2^BXN,4,200,,,,^FH^FD" + new DataMatrix((UmiDalsalorReadyLabel)this).ToMux() + "^FS");
            stringBuilder.Append("^FO235,460^GB0,200,4^FS");//Box right before label header text, total box height
            stringBuilder.Append("^FO265,495^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            stringBuilder.Append("^FO265,550^ADN,26,12^FDMMID #: " + this.DataMatrixMailManifestID + "^FS");
            stringBuilder.Append("^FO265,580^ADN,26,12^FDPACKAGE ID #: " + this.PackageID + "^FS");
            stringBuilder.Append("^FO265,610^ADN,26,12^FDCOST CENTER #: " + this.CostCenter + "^FS");
            stringBuilder.Append("^FO030,660^GB760,0,4^FS");

            stringBuilder.AppendFormat("^FO050,720^BY3,2.0^BCN,100,N,N,N^FD>:{0}>:{1}>:{2}>:{3}>:{4}^FS", new object[]{
            cn22Label.NumericSegment1,
            cn22Label.NumericSegment2,
            cn22Label.NumericSegment3,
            cn22Label.NumericSegment4,
            cn22Label.NumericSegment5
            });
            stringBuilder.AppendFormat("^FO220,845^A0N,34,34^FD {0}^FS", (object)cn22Label.NumericFormattedSerial);
            // Differs from the 2016 layout here: the tag prints UmiLabelVersion.Version2018 in
            // scalable font 0 at 14x18 instead of font B.
            stringBuilder.AppendFormat("^FO575,671^A0N,14,18^FD{0}^FS", (object)UmiLabelVersion.Version2018);
            stringBuilder.Append("^FO030,685^GB760,0,4^FS");
            stringBuilder.AppendFormat("^FO030,1070^A0N,24,24^FD{0} {1}^FS", (object)LabelRef1Text, (object)LabelRef1Field);
            stringBuilder.AppendFormat("^FO030,1100^A0N,24,24^FD{0} {1}^FS", (object)LabelRef2Text, (object)LabelRef2Field);
            stringBuilder.AppendFormat("^FO030,1130^A0N,24,24^FD{0} {1}^FS", (object)LabelRef3Text, (object)LabelRef3Field);
            stringBuilder.Append("^XZ");
            // Appended after ^XZ as a second label, with the same brace parsing as in the other
            // versions.
            stringBuilder.AppendFormat(cn22Label.ToZpl(), new object[0]);
            return stringBuilder.ToString();
        }
    }
}
