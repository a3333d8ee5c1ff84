/*
 * Builds ZPL print commands for the flat domestic label, pulling every value from properties
 * inherited from UmiDalsalorReadyLabel. Each layout method follows the same path: get the sender
 * and recipient lines from the base-class shuffle helpers, build a DataMatrix36Character from this
 * label, then append fields top to bottom between ^XA and ^XZ. The three dated layouts differ only
 * in coordinates, fonts and the reference line beside the matrix. ToZpl chooses which one is
 * printed. All properties must be set before ToZpl is called, because the layout is read from them
 * at that moment.
 */
using WeltaZo.Carriers.Umi.Label;

namespace WeltaZo.Carriers.Umi.Label.Endicia
{
    /// <summary>
    /// Registered under TemplateOption.DomesticFlat. Unlike the domestic template, this layout has
    /// no postage box and no USPS tracking barcode, only addresses, the DataMatrix block and
    /// reference lines.
    /// </summary>
    [Template(TemplateOption.DomesticFlat)]
    class DalsalorUmiDomesticFlatTemplate : UmiDalsalorReadyLabel
    {
        /// <summary>
        /// Sets the inherited IsFlatOrInternational flag to true. The domestic template sets the
        /// same flag to false, so the flag tells the two label kinds apart.
        /// </summary>
        public DalsalorUmiDomesticFlatTemplate()
        {
            IsFlatOrInternational= true;
        }
        /// <summary>
        /// Only the 2018 layout is printed by default. The 2015 and 2016 methods remain public and
        /// callable, so changing this expression is all it takes to print a different layout.
        /// </summary>
        public override string ToZpl() => this.DomesticZpl03012018();

        [bsz.SdsVersion("2015")]
        public string DomesticZpl07162015()
        {
            var zpl = new System.Text.StringBuilder();
            // City, state and postal code are joined with single spaces into one line, and the
            // country comes last. The code reads indexes 0 to 5, so the helper must return at
            // least six entries.
            var from = this.ShuffleFromAddressLines(this.FromContact, this.FromCompany, this.FromAddress1, this.FromAddress2, $"{this.FromCity} {this.FromState} {this.FromPostalCode}", this.FromCountry);
            var to = this.ShuffleToAddressLines(this.ToContact, this.ToCompany, this.ToAddress1, this.ToAddress2);
            var barcode = new DataMatrix36Character(this);
            // ^LH000,000 sets the label home to the top-left corner, so every ^FO offset is
            // measured from there. The later layouts in this class leave ^LH out.
            zpl.Append("^XA^LH000,000");
            // FROM
            zpl.AppendFormat("^FO040,050^ADN,18,10^FD{0}^FS", from[0]);
            zpl.AppendFormat("^FO040,070^ADN,18,10^FD{0}^FS", from[1]);
            zpl.AppendFormat("^FO040,090^ADN,18,10^FD{0}^FS", from[2]);
            zpl.AppendFormat("^FO040,110^ADN,18,10^FD{0}^FS", from[3]);
            zpl.AppendFormat("^FO040,130^ADN,18,10^FD{0}^FS", from[4]);
            zpl.AppendFormat("^FO040,150^ADN,18,10^FD{0}^FS", from[5]);
            // SHIP TO
            zpl.Append(@"^FO040,280^A0N,38,36^FDSHIP^FS");
            zpl.Append(@"^FO040,315^A0N,38,36^FDTO:^FS");
            zpl.AppendFormat("^FO135,280^ADN,36,10^FD{0}^FS", to[0]);
            zpl.AppendFormat("^FO135,315^ADN,36,10^FD{0}^FS", to[1]);
            zpl.AppendFormat("^FO135,350^ADN,36,10^FD{0}^FS", to[2]);
            zpl.AppendFormat("^FO135,385^ADN,36,10^FD{0}^FS", to[3]);
            // AppendFormat prints a null property as empty text. If city, state and postal code
            // are all null, the line holds only two spaces.
            zpl.AppendFormat("^FO135,420^A0N,46,44^FD{0} {1} {2}^FS", this.ToCity, this.ToStateRegion, this.ToPostalCode);
            // barcode
            zpl.Append(@"^FO030,0510^GB760,0,4^FS");
            // ^BXN,4,200 draws an ECC 200 DataMatrix with 4-dot modules. ^FH enables hex escapes
            // in the data. The payload is concatenated, not passed through AppendFormat, so braces
            // in it are not read as format items.
            zpl.Append(@"^FO045,0525^BY2,2,2^BXN,4,200,,,,^FH^FD" + barcode.ToMux() + "^FS");
            // A vertical rule 200 dots tall at x=235 separates the matrix from the text block that
            // starts at x=265.
            zpl.Append(@"^FO235,0510^GB0,200,4^FS");
            zpl.Append(@"^FO265,0545^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            // Only the 2015 layout prints the reference postal code here. The 2016 and 2018
            // layouts print the mail manifest ID in this position instead.
            zpl.AppendFormat("^FO265,0600^ADN,26,12^FDPOSTAL CODE: {0}^FS", this.ReferencePostalCode);
            zpl.AppendFormat("^FO265,0630^ADN,26,12^FDPACKAGE ID #: {0}^FS", this.PackageID);
            zpl.AppendFormat("^FO265,0660^ADN,26,12^FDCOST CENTER #: {0}^FS", this.CostCenter);
            
        
            zpl.Append(@"^FO030,0710^GB760,0,4^FS");
            // The version text is a literal here, while the later layouts read it from
            // UmiLabelVersion.
            zpl.Append(@"^FO575,0721^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
            // Lables 1-3 here

            zpl.AppendFormat("^FO030,1140^ADN,18,10^FD{0} {1}^FS", this.LabelRef1Text, this.LabelRef1Field);
            zpl.AppendFormat("^FO030,1160^ADN,18,10^FD{0} {1}^FS", this.LabelRef2Text, this.LabelRef2Field);
            zpl.AppendFormat("^FO030,1180^ADN,18,10^FD{0} {1}^FS", this.LabelRef3Text, this.LabelRef3Field);


            // ^XZ closes the format, so nothing may be appended after it.
            zpl.Append(@"^XZ");
            return zpl.ToString();
        }
        [bsz.SdsVersion("2016")]
        public string DomesticZpl08292016()
        {
            var zpl = new System.Text.StringBuilder();
            var from = this.ShuffleFromAddressLines(this.FromContact, this.FromCompany, this.FromAddress1, this.FromAddress2, $"{this.FromCity} {this.FromState} {this.FromPostalCode}", this.FromCountry);
            var to = this.ShuffleToAddressLines(this.ToContact, this.ToCompany, this.ToAddress1, this.ToAddress2);
            var barcode = new DataMatrix36Character(this);
            zpl.Append("^XA");
            // FROM
            
            zpl.AppendFormat("^FO040,030^A0N,24,24^FD{0}^FS", from[0]);
            zpl.AppendFormat("^FO040,058^A0N,24,24^FD{0}^FS", from[1]);
            zpl.AppendFormat("^FO040,086^A0N,24,24^FD{0}^FS", from[2]);
            zpl.AppendFormat("^FO040,114^A0N,24,24^FD{0}^FS", from[3]);
            zpl.AppendFormat("^FO040,142^A0N,24,24^FD{0}^FS", from[4]);
            zpl.AppendFormat("^FO040,170^A0N,24,24^FD{0}^FS", from[5]);
            // SHIP TO
            zpl.Append(@"^FO040,230^A0N,38,36^FDSHIP^FS");
            zpl.Append(@"^FO040,265^A0N,38,36^FDTO:^FS");
            zpl.AppendFormat("^FO135,265^ADN,36,10^FD{0}^FS", to[0]);
            zpl.AppendFormat("^FO135,300^ADN,36,10^FD{0}^FS", to[1]);
            zpl.AppendFormat("^FO135,335^ADN,36,10^FD{0}^FS", to[2]);
            zpl.AppendFormat("^FO135,370^ADN,36,10^FD{0}^FS", to[3]);
            zpl.AppendFormat("^FO135,410^A0N,46,44^FD{0} {1} {2}^FS", this.ToCity, this.ToStateRegion, this.ToPostalCode);
            // barcode
            zpl.Append(@"^FO030,460^GB760,0,4^FS");
            zpl.Append(@"^FO045,475^BY2,2,2^BXN,4,200,,,,^FH^FD" + barcode.ToMux() + "^FS");
            zpl.Append(@"^FO235,460^GB0,200,4^FS");
            zpl.Append(@"^FO265,495^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            // DataMatrixMailManifestID replaces the reference postal code used by the 2015 layout.
            zpl.AppendFormat("^FO265,550^ADN,26,12^FDMMID #: {0}^FS", this.DataMatrixMailManifestID);
            zpl.AppendFormat("^FO265,580^ADN,26,12^FDPACKAGE ID #: {0}^FS", this.PackageID);
            zpl.AppendFormat("^FO265,610^ADN,26,12^FDCOST CENTER #: {0}^FS", this.CostCenter);

            zpl.Append(@"^FO030,660^GB760,0,4^FS");
            zpl.AppendFormat("^FO575,671^ABN,11,07^FD{0}^FS", UmiLabelVersion.Version2016);
            // Lables 1-3 here

            zpl.AppendFormat("^FO030,1070^A0N,24,24^FD{0} {1}^FS", this.LabelRef1Text, this.LabelRef1Field);
            zpl.AppendFormat("^FO030,1100^A0N,24,24^FD{0} {1}^FS", this.LabelRef2Text, this.LabelRef2Field);
            zpl.AppendFormat("^FO030,1130^A0N,24,24^FD{0} {1}^FS", this.LabelRef3Text, this.LabelRef3Field);


            zpl.Append(@"^XZ");
            return zpl.ToString();
        }
        [bsz.SdsVersion("2018")]
        public string DomesticZpl03012018()
        {
            var zpl = new System.Text.StringBuilder();
            var from = this.ShuffleFromAddressLines(this.FromContact, this.FromCompany, this.FromAddress1, this.FromAddress2, $"{this.FromCity} {this.FromState} {this.FromPostalCode}", this.FromCountry);
            var to = this.ShuffleToAddressLines(this.ToContact, this.ToCompany, this.ToAddress1, this.ToAddress2);
            var barcode = new DataMatrix36Character(this);
            zpl.Append("^XA");
            // FROM
            zpl.AppendFormat("^FO040,030^A0N,24,24^FD{0}^FS", from[0]);
            zpl.AppendFormat("^FO040,058^A0N,24,24^FD{0}^FS", from[1]);
            zpl.AppendFormat("^FO040,086^A0N,24,24^FD{0}^FS", from[2]);
            zpl.AppendFormat("^FO040,114^A0N,24,24^FD{0}^FS", from[3]);
            zpl.AppendFormat("^FO040,142^A0N,24,24^FD{0}^FS", from[4]);
            zpl.AppendFormat("^FO040,170^A0N,24,24^FD{0}^FS", from[5]);
            // SHIP TO
            zpl.Append(@"^FO040,230^A0N,38,36^FDSHIP^FS");
            zpl.Append(@"^FO040,265^A0N,38,36^FDTO:^FS");
            zpl.AppendFormat("^FO135,265^ADN,36,10^FD{0}^FS", to[0]);
            zpl.AppendFormat("^FO135,300^ADN,36,10^FD{0}^FS", to[1]);
            zpl.AppendFormat("^FO135,335^ADN,36,10^FD{0}^FS", to[2]);
            zpl.AppendFormat("^FO135,370^ADN,36,10^FD{0}^FS", to[3]);
            zpl.AppendFormat("^FO135,410^A0N,46,44^FD{0} {1} {2}^FS", this.ToCity, this.ToStateRegion, this.ToPostalCode);
            // barcode
            zpl.Append(@"^FO030,460^GB760,0,4^FS");
            zpl.Append(@"^FO045,475^BY2,2,2^BXN,4,200,,,,^FH^FD" + barcode.ToMux() + "^FS");
            zpl.Append(@"^FO235,460^GB0,200,4^FS");
            zpl.Append(@"^FO265,495^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            zpl.AppendFormat("^FO265,550^ADN,26,12^FDMMID #: {0}^FS", this.DataMatrixMailManifestID);
            zpl.AppendFormat("^FO265,580^ADN,26,12^FDPACKAGE ID #: {0}^FS", this.PackageID);
            zpl.AppendFormat("^FO265,610^ADN,26,12^FDCOST CENTER #: {0}^FS", this.CostCenter);
            zpl.Append(@"^FO030,660^GB760,0,4^FS");
            // The footer uses scalable font 0 (14 by 18) and UmiLabelVersion.Version2018 instead
            // of font B and the 2016 constant.
            zpl.AppendFormat("^FO575,671^A0N,14,18^FD{0}^FS", UmiLabelVersion.Version2018);
            // Lables 1-3 here

            zpl.AppendFormat("^FO030,1070^A0N,24,24^FD{0} {1}^FS", this.LabelRef1Text, this.LabelRef1Field);
            zpl.AppendFormat("^FO030,1100^A0N,24,24^FD{0} {1}^FS", this.LabelRef2Text, this.LabelRef2Field);
            zpl.AppendFormat("^FO030,1130^A0N,24,24^FD{0} {1}^FS", this.LabelRef3Text, this.LabelRef3Field);


            zpl.Append(@"^XZ");
            return zpl.ToString();
        }
    }
}
