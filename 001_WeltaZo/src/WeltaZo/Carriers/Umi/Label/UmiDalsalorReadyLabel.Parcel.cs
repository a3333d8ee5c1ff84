/*
 * Builds the Zebra (ZPL) print stream for a Parcel Select shipping label. It takes address,
 * tracking and reference values from the base label, then appends fixed boxes, text and barcodes
 * at set printer coordinates. The tracking number is split after its eighth character; both parts
 * feed a Code 128 barcode and two Data Matrix symbols, and a spaced form of the remainder is
 * printed under them.
 */
using System;
using System.Linq;
using System.Text;
using WeltaZo.Carriers.Umi.Label;
using WeltaZo.Carriers.Umi.Services;

namespace WeltaZo.Carriers.Umi.Label
{
    /// <summary>
    /// Parcel Select label layout.
    /// </summary>
    internal class UmiDalsalorReadyParcelLabel : UmiDalsalorReadyLabel
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="UmiDalsalorReadyParcelLabel"/> class.
        /// </summary>
        public UmiDalsalorReadyParcelLabel()
            : base()
        {
            // Sets the inherited flag to false for this layout before any rendering is done.
            this.IsFlatOrInternational = false;
        }

        /// <summary>
        /// Converts to label string.
        /// </summary>
        /// <returns></returns>
        public override string ToZpl()
        {
            // Parcel labels have a single layout, so ZPL output always comes from the standard
            // builder.
            return this.ToStandardZpl();
        }

        /// <summary>
        /// Converts to standard zpl label string.
        /// </summary>
        /// <returns></returns>
        public String ToStandardZpl()
        {
            StringBuilder sb = new StringBuilder();
            // The results are read at indexes 0 to 3 below, so both shuffle helpers must return at
            // least four entries. City, state and postal code are joined into one line with single
            // spaces.
            String[] fromLines = ShuffleFromAddressLines(String.Empty, this.FromCompany, this.FromAddress1, this.FromAddress2, String.Format("{0} {1} {2}", this.FromCity, this.FromState, this.FromPostalCode), String.Empty);
            String[] toLines = ShuffleToAddressLines(this.ToContact, this.ToCompany, this.ToAddress1, this.ToAddress2);
            // Substring throws ArgumentOutOfRangeException for a tracking number shorter than
            // eight characters. The first eight characters and the remainder are encoded as
            // separate barcode segments.
            String trackingFirstLine = TrackingNumber.Substring(0, 8);
            String trackingSecondLine = TrackingNumber.Substring(8, TrackingNumber.Length - 8);
            String formattedTracking = this.FormatTrackingNumber();

            // ^XA opens the label format and ^XZ at the end closes it; every field in between is
            // one ^FO/^FT ... ^FS group.
            sb.Append("^XA");
            sb.Append("^FO010,0020^GB220,173,3^FS");
            // In a ^FB field block, the C# literal "\\&" emits the ZPL "\&" line-break sequence.
            sb.Append("^FO0010,0040^FB210,,,C,^A0N,180,200^FDH\\&^FS");
            sb.Append("^FO450,0020^GB340,150,3^FS");
            sb.Append("^FO480,0040^ADN,24,10^FB300,1,0,C^FDPARCEL SELECT\\&^FS");
            sb.Append("^FO480,0070^ADN,24,10^FB300,1,0,C^FDU.S. POSTAGE PAID\\&^FS");
            sb.Append("^FO480,0100^ADN,24,10^FB300,1,0,C^FDUPS MAIL INNOVATIONS\\&^FS");
            sb.Append("^FO480,0130^ADN,24,10^FB300,1,0,C^FDeVS\\&^FS");
            sb.Append("^FO230,0190^GB565,3,3^FS");
            sb.Append("^FO150,0205^A0N,60,55^FDUSPS PARCEL SELECT^FS");
            sb.Append("^FO010,0260^GB785,3,3^FS");
            sb.AppendFormat("^FT20,295^A0N,24,24^FD{0}^FS", fromLines[0]);
            sb.AppendFormat("^FT20,325^A0N,24,24^FD{0}^FS", fromLines[1]);
            sb.AppendFormat("^FT20,355^A0N,24,24^FD{0}^FS", fromLines[2]);
            sb.AppendFormat("^FT20,385^A0N,24,24^FD{0}^FS", fromLines[3]);
            sb.AppendFormat("^FT30,410^A0N,24,24^FD{0}^FS", this.UspsEndorsement);
            sb.Append("^FO140,448^A0N,38,36^FDSHIP^FS");
            sb.Append("^FO140,483^A0N,38,36^FDTO:^FS");
            sb.AppendFormat("^FO235,418^A0N,30,30^FD{0}^FS", toLines[0]);
            sb.AppendFormat("^FO235,446^A0N,30,30^FD{0}^FS", toLines[1]);
            sb.AppendFormat("^FO235,474^A0N,30,30^FD{0}^FS", toLines[2]);
            sb.AppendFormat("^FO235,502^A0N,30,30^FD{0}^FS", toLines[3]);
            sb.AppendFormat("^FO235,535^A0N,40,30^FD{0} {1} {2}^FS", this.ToCity, this.ToStateRegion, this.ToPostalCode);
            sb.Append("^FO030,586^GB760,,15^FS");
            sb.Append("^FO30,611^FB750,,,C,^A0N,36,38^FDUSPS TRACKING # HAZMAT\\&^FS");
            // Code 128 barcode: >; and >8 are ZPL invocation codes placed before each tracking
            // part, and the trailing N parameters turn off the interpretation line under the bars.
            sb.AppendFormat("^FO45,666^BY3,2.0^BCN,155,N,N,N^FD>;>8{0}>;>8{1}^FS", trackingFirstLine, trackingSecondLine);
            sb.AppendFormat("^FO30,838^FB750,,,C,^A0N,32,32^FD{0}\\&^FS", formattedTracking);
            sb.Append("^FO030,871^GB760,,15^FS");
            sb.AppendFormat("^FO575,895^A0N,14,18^FD{0}^FS", UmiLabelVersion.Version2018);
            sb.Append("^FO030,910^GB760,4,4^FS");
            sb.Append("^FO435,910^GB4,180,4^FS");
            sb.Append("^FO030,930^A0N,42,36^FDUPS MAIL INNOVATIONS^FS");
            sb.AppendFormat("^FO030,990^ADN,26,12^FDMMID #: {0}^FS", this.DataMatrixMailManifestID);
            sb.AppendFormat("^FO030,1020^ADN,26,12^FDPACKAGE ID #: {0}^FS", this.PackageID);
            sb.AppendFormat("^FO030,1050^ADN,26,12^FDCOST CENTER #: {0}^FS", this.CostCenter);
            sb.Append("^FO030,1090^GB760,4,4^FS");
            // ^FH enables hex escapes in the field data, so the encoded string from ToMux can
            // carry characters ZPL would otherwise treat as commands.
            sb.Append("^FO475,925^BY2,2,2^BXN,4,200,,,,^FH^FD" + new DataMatrix36Character(this).ToMux() + "^FS");
            sb.AppendFormat("^FT30,1120^A0N,24,24^FD{0} {1}^FS", this.LabelRef1Text, this.LabelRef1Field);
            sb.AppendFormat("^FT30,1150^A0N,24,24^FD{0} {1}^FS", this.LabelRef2Text, this.LabelRef2Field);
            sb.AppendFormat("^FT30,1180^A0N,24,24^FD{0} {1}^FS", this.LabelRef3Text, this.LabelRef3Field);
            // These two Data Matrix symbols use '_' as the escape character, so each "_1" in the
            // data is a FNC1 ahead of a tracking segment.
            sb.AppendFormat("^FO27,460^BXN,4,200,20,20,6,_^FD_1{0}_1{1}^FS", trackingFirstLine, trackingSecondLine);
            sb.AppendFormat("^FO703,1110^BXN,4,200,20,20,6,_^FD_1{0}_1{1}^FS", trackingFirstLine, trackingSecondLine);
            sb.Append("^XZ");

            return sb.ToString();
        }

        /// <summary>
        /// Takes the tracking number from its 9th digit on and separates it into groups of 4 digits with single spaces.
        /// </summary>
        /// <returns></returns>
        private String FormatTrackingNumber()
        {
            // Each Insert index accounts for the spaces already added, so the digits come out in
            // groups of four. A 26-character remainder becomes "aaaa bbbb cccc dddd eeee ffff gg".
            // Insert throws when its index passes the current length, so the remainder needs at
            // least 24 characters.
            StringBuilder sb = new StringBuilder(this.TrackingNumber.Substring(8));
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
