/*
 * Builds raw thermal-printer command strings for two label options, each a template class derived
 * from LabelTemplateFactory.ThermalLabelTemplate. A caller assigns the inherited shipment
 * properties on an instance and then calls BuildZplLabel or BuildEplLabel. Each method reads those
 * properties, turns the consignee block into address lines through BuildAddressLines, and appends
 * one positioned command per printed element to a StringBuilder. Every build method branches on
 * IsDomestic: the international branch prints the same layout plus a ConsigneeCountry line, with a
 * few elements placed or sized differently. BuildOtherLabel throws NotSupportedException in both
 * classes, so only ZPL and EPL output is produced.
 */
namespace ThermalLabels
{
    using WeltaZo.Integration.DataObjects.Management;
    using System;
    using System.Text;

    /// <summary>
    /// Tags the class with the ThermalLabel1Piece4x6_204 value of LabelTemplateOption. The layout
    /// has a shipper header, a QR code, a routing barcode, the ship-to block, a PRO barcode, weight
    /// and piece counts, and three reference rows.
    /// </summary>
    [LabelTemplateFactory.LabelTemplate(WeltaZo.Integration.DataObjects.Management.LabelTemplateOption.ThermalLabel1Piece4x6_204)]
    internal class SinglePieceLabelTemplate : LabelTemplateFactory.ThermalLabelTemplate
    {
        /// <summary>
        /// Nothing is set up here. Every value printed comes from inherited properties, which must
        /// be assigned after construction and before a build call.
        /// </summary>
        public SinglePieceLabelTemplate()
        {
        }

        /// <summary>
        /// Returns one complete ZPL format from ^XA to ^XZ. Coordinates are in dots from the
        /// top-left corner and run from y 30 down to y 1180.
        /// </summary>
        public override string BuildZplLabel()
        {
            // The phone slot is passed as an empty string because the consignee phone is printed
            // separately on the right. Indexes 0 to 5 are read below, so the returned array needs
            // at least six entries or an IndexOutOfRangeException is thrown.
            string[] textArray1 = BuildAddressLines(this.ConsigneeName, string.Empty, this.ConsigneeCompany, this.ConsigneeAddress1, this.ConsigneeAddress2, this.ConsigneeAddress3);
            StringBuilder builder1 = new StringBuilder();
            // Both branches emit the same commands in the same order, apart from the QR code, the
            // routing barcode position and the country line.
            if (this.IsDomestic)
            {
                // ^XA opens the label format. ^LH0,0 puts the label home at the corner, so every
                // ^FO below is an absolute position.
                builder1.Append("^XA^LH0,0");
                // ^FO sets the field origin as x,y in dots, and ^A0N,28,28 selects font 0,
                // unrotated, 28 dots high and wide. ^FD through ^FS carries the text. A null
                // property is formatted as an empty string, so only the fixed prefix prints.
                builder1.AppendFormat("^FO020,0030^A0N,28,28^FDShipped By Acct#: {0}^FS", this.AccountNumber);
                builder1.AppendFormat("^FO020,0090^A0N,25,24^FD{0}^FS", this.ShipperName);
                builder1.AppendFormat("^FO020,0120^A0N,25,24^FD{0}^FS", this.ShipperAddress);
                builder1.AppendFormat("^FO020,0150^A0N,25,24^FD{0} {1} {2}^FS", this.ShipperCity, this.ShipperState, this.ShipperZip);
                builder1.AppendFormat("^FO020,0200^A0N,28,28^FDPhone: {0}^FS", this.ShipperPhone);
                // The QR code is skipped when there is no data. ^BQN,2,5 is a model 2 QR code at
                // magnification 5, in the top-right corner beside the shipper block.
                if (!string.IsNullOrEmpty(this.QrCodeData))
                {
                    builder1.AppendFormat("^FO580,0010^BQN,2,5^FDQ,A{0}^FS", this.QrCodeData);
                }
                // The ship date shares row 200 with the shipper phone, in the right-hand column.
                builder1.AppendFormat("^FO450,0200^A0N,25,24^FD{0}^FS", this.ShipDate);
                // ^GB769,0,6 draws a box 769 dots wide, 0 high, with a 6-dot border: a horizontal
                // rule under the header. These strings have no placeholders, but they still go
                // through AppendFormat, so any literal brace added must be doubled or a
                // FormatException is thrown.
                builder1.AppendFormat("^FO015,0230^GB769,0,6^FS", new object[0]);
                // ServiceLevel is left out when it is null or empty. The EPL method prints it
                // unconditionally.
                if (!string.IsNullOrEmpty(this.ServiceLevel))
                {
                    builder1.AppendFormat("^FO400,0250^A0N,45,30^FD{0}^FS", this.ServiceLevel);
                }
                // ^BY3,2.0 sets a 3-dot module and a 2.0 wide-to-narrow ratio. ^BCN,102,N,N is a
                // Code 128 barcode 102 dots tall with no human-readable line. RoutingBarcodeData
                // is emitted without an emptiness check.
                builder1.AppendFormat("^FO400,0300^BY3,2.0^BCN,102,N,N^FD{0}^FS", this.RoutingBarcodeData);
                builder1.AppendFormat("^FO020,0285^A0N,30,30^FDShip To:^FS", new object[0]);
                if (!string.IsNullOrEmpty(this.ConsigneePhone))
                {
                    // The consignee phone sits in the right column at y 540, which is why the
                    // address lines are built without it.
                    builder1.AppendFormat(" ^FO450,0540^A0N,28,28^FDPhone: {0}^FS", this.ConsigneePhone);
                }
                // The six address rows step down by 40 dots: 315, 355, 395, 435, 475, 515. City,
                // state and zip follow at 555. The positions are fixed, so an empty array entry
                // leaves a blank row instead of moving later rows up.
                builder1.AppendFormat("^FO020,0315^A0N,28,28^FD{0}^FS", textArray1[0]);
                builder1.AppendFormat("^FO020,0355^A0N,28,28^FD{0}^FS", textArray1[1]);
                builder1.AppendFormat("^FO020,0395^A0N,28,28^FD{0}^FS", textArray1[2]);
                builder1.AppendFormat("^FO020,0435^A0N,28,28^FD{0}^FS", textArray1[3]);
                builder1.AppendFormat("^FO020,0475^A0N,28,28^FD{0}^FS", textArray1[4]);
                builder1.AppendFormat("^FO020,0515^A0N,28,28^FD{0}^FS", textArray1[5]);
                builder1.AppendFormat("^FO020,0555^A0N,28,28^FD{0} {1} {2}^FS", this.ConsigneeCity, this.ConsigneeState, this.ConsigneeZip);
                // The route code uses a large 60-by-38 font at y 645. It fills the space between
                // the address block and the rule at y 700.
                builder1.AppendFormat("^FO150,0645^A0N,60,38^FD{0}^FS", this.RouteCode);
                builder1.AppendFormat("^FO015,0700^GB769,0,6^FS", new object[0]);
                // The PRO barcode and its text are emitted together only when ProNumber is
                // present. The 150-dot bars run from y 720 to about 870, and the digits print at
                // 895, above the rule at 926.
                if (!string.IsNullOrEmpty(this.ProNumber))
                {
                    builder1.AppendFormat("^FO050,0720^BY3,2.0^BCN,150,N,N^FD{0}^FS", this.ProNumber);
                    builder1.AppendFormat("^FO300,0895^A0N,28,28^FD{0}^FS", this.ProNumber);
                }
                // This rule starts at x 20 and is 768 wide, while the two rules above start at x
                // 15 and are 769 wide.
                builder1.AppendFormat("^FO020,0926^GB768,0,6^FS", new object[0]);
                builder1.AppendFormat("^FO020,0935^A0N,28,28^FDWeight: {0}^FS", this.Weight);
                // For example, PieceNumber 2 and PieceCount 3 print "Pieces: 2 / 3".
                builder1.AppendFormat("^FO350,0935^A0N,28,28^FDPieces: {0} / {1}^FS", this.PieceNumber, this.PieceCount);
                // The reference rows use built-in font D, 18 by 10 dots, spaced 20 apart at 1140,
                // 1160 and 1180. A null label and value print as a single space.
                builder1.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", this.Reference1Label, this.Reference1Value);
                builder1.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", this.Reference2Label, this.Reference2Value);
                builder1.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", this.Reference3Label, this.Reference3Value);
                // A fixed footer in small font B shares row 1180 with the third reference row, on
                // the right.
                builder1.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
                // ^XZ closes the format. The printer does not print until it receives it.
                builder1.Append("^XZ");
            }
            else
            {
                builder1.Append("^XA^LH0,0");
                builder1.AppendFormat("^FO020,0030^A0N,28,28^FDShipped By Acct#: {0}^FS", this.AccountNumber);
                builder1.AppendFormat("^FO020,0090^A0N,25,24^FD{0}^FS", this.ShipperName);
                builder1.AppendFormat("^FO020,0120^A0N,25,24^FD{0}^FS", this.ShipperAddress);
                builder1.AppendFormat("^FO020,0150^A0N,25,24^FD{0} {1} {2}^FS", this.ShipperCity, this.ShipperState, this.ShipperZip);
                builder1.AppendFormat("^FO020,0200^A0N,28,28^FDPhone: {0}^FS", this.ShipperPhone);
                if (!string.IsNullOrEmpty(this.QrCodeData))
                {
                    // Here the QR code omits the orientation letter, uses magnification 6 at
                    // 590,30, and carries a different field-data prefix from the domestic branch.
                    builder1.AppendFormat("^FO590,0030^BQ,2,6^FDQM,A{0}^FS", this.QrCodeData);
                }
                builder1.AppendFormat("^FO450,0200^A0N,25,24^FD{0}^FS", this.ShipDate);
                builder1.AppendFormat("^FO015,0230^GB769,0,6^FS", new object[0]);
                if (!string.IsNullOrEmpty(this.ServiceLevel))
                {
                    builder1.AppendFormat("^FO400,0250^A0N,45,30^FD{0}^FS", this.ServiceLevel);
                }
                // The routing barcode moves to 450,350, 50 dots right and 50 lower than in the
                // domestic layout.
                builder1.AppendFormat("^FO450,0350^BY3,2.0^BCN,102,N,N^FD{0}^FS", this.RoutingBarcodeData);
                builder1.AppendFormat("^FO020,0285^A0N,30,30^FDShip To:^FS", new object[0]);
                if (!string.IsNullOrEmpty(this.ConsigneePhone))
                {
                    builder1.AppendFormat(" ^FO450,0540^A0N,28,28^FDPhone: {0}^FS", this.ConsigneePhone);
                }
                builder1.AppendFormat("^FO020,0315^A0N,28,28^FD{0}^FS", textArray1[0]);
                builder1.AppendFormat("^FO020,0355^A0N,28,28^FD{0}^FS", textArray1[1]);
                builder1.AppendFormat("^FO020,0395^A0N,28,28^FD{0}^FS", textArray1[2]);
                builder1.AppendFormat("^FO020,0435^A0N,28,28^FD{0}^FS", textArray1[3]);
                builder1.AppendFormat("^FO020,0475^A0N,28,28^FD{0}^FS", textArray1[4]);
                builder1.AppendFormat("^FO020,0515^A0N,28,28^FD{0}^FS", textArray1[5]);
                builder1.AppendFormat("^FO020,0555^A0N,28,28^FD{0} {1} {2}^FS", this.ConsigneeCity, this.ConsigneeState, this.ConsigneeZip);
                // The country line goes at y 595, 40 below city/state/zip. It uses the gap above
                // the route code at 645, which the domestic layout leaves empty.
                builder1.AppendFormat("^FO020,0595^A0N,28,28^FD{0}^FS", this.ConsigneeCountry);
                builder1.AppendFormat("^FO150,0645^A0N,60,38^FD{0}^FS", this.RouteCode);
                builder1.AppendFormat("^FO015,0700^GB769,0,6^FS", new object[0]);
                if (!string.IsNullOrEmpty(this.ProNumber))
                {
                    builder1.AppendFormat("^FO050,0720^BY3,2.0^BCN,150,N,N^FD{0}^FS", this.ProNumber);
                    builder1.AppendFormat("^FO300,0895^A0N,28,28^FD{0}^FS", this.ProNumber);
                }
                builder1.AppendFormat("^FO020,0926^GB768,0,6^FS", new object[0]);
                builder1.AppendFormat("^FO020,0935^A0N,28,28^FDWeight: {0}^FS", this.Weight);
                builder1.AppendFormat("^FO350,0935^A0N,28,28^FDPieces: {0} / {1}^FS", this.PieceNumber, this.PieceCount);
                builder1.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", this.Reference1Label, this.Reference1Value);
                builder1.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", this.Reference2Label, this.Reference2Value);
                builder1.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", this.Reference3Label, this.Reference3Value);
                builder1.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
                builder1.Append("^XZ");
            }
            // The result is a single string without line breaks, since ZPL separates commands with
            // carets.
            return builder1.ToString();
        }

        /// <summary>
        /// Returns EPL commands, each ended by a newline, finishing with P1. Compared with the ZPL
        /// output there is no QR code, the barcode encodes ConsigneeZip instead of
        /// RoutingBarcodeData, and ServiceLevel is always printed.
        /// </summary>
        public override string BuildEplLabel()
        {
            string[] textArray1 = BuildAddressLines(this.ConsigneeName, string.Empty, this.ConsigneeCompany, this.ConsigneeAddress1, this.ConsigneeAddress2, this.ConsigneeAddress3);
            StringBuilder builder1 = new StringBuilder();
            if (this.IsDomestic)
            {
                builder1.Append("M132,5,5\n");
                // N clears the image buffer so nothing from an earlier label is carried over. It
                // must come before any drawing command.
                builder1.Append("N\n");
                // Q1230,24 sets a form length of 1230 dots and a 24-dot gap. The lowest element,
                // the footer at y 1200, fits inside it.
                builder1.Append("Q1230,24\n");
                // R00,0 sets the reference point to the corner, like ^LH0,0 in ZPL. D10 and S6 set
                // print density and speed, and ZB sets print orientation.
                builder1.Append("R00,0\n");
                builder1.Append("D10\n");
                builder1.Append("S6\n");
                builder1.Append("ZB\n");
                // The A fields are x, y, rotation 0, font 2, horizontal multiplier 1, vertical
                // multiplier 2, N for normal (not reverse) text, then the quoted data.
                builder1.AppendFormat("A020,0030,0,2,1,2,N,\"Shipped By: Acct# {0}\"\n", this.AccountNumber);
                builder1.AppendFormat("A020,0080,0,2,1,2,N,\"{0}\"\n", this.ShipperName);
                builder1.AppendFormat("A020,0120,0,2,1,2,N,\"{0}\"\n", this.ShipperAddress);
                builder1.AppendFormat("A020,0160,0,2,1,2,N,\"{0} {1} {2}\"\n", this.ShipperCity, this.ShipperState, this.ShipperZip);
                builder1.AppendFormat("A015,0200,0,2,1,2,N,\"Phone: {0}\"\n", this.ShipperPhone);
                builder1.AppendFormat("A450,0200,0,2,1,2,N,\"{0}\"\n", this.ShipDate);
                // LE draws a line by exclusive-or: start 10,230, 790 dots long and 5 thick.
                builder1.AppendFormat("LE010,0230,790,5\n", new object[0]);
                // This prints even when ServiceLevel is null, as an empty quoted string in font 3,
                // tripled both ways.
                builder1.AppendFormat("A450,0260,0,3,3,3,N,\"{0}\"\n", this.ServiceLevel);
                // B fields: rotation 0, type 1B for Code 128 subset B, narrow and wide bar widths
                // of 3, height 90, N for no human-readable text.
                builder1.AppendFormat("B450,0350,0,1B,3,3,90,N,\"{0}\"\n", this.ConsigneeZip);
                if (!string.IsNullOrEmpty(this.ConsigneePhone))
                {
                    // Unlike the ZPL path, the phone prints without a "Phone:" prefix.
                    builder1.AppendFormat("A450,0540,0,2,1,2,N,\"{0}\"\n", this.ConsigneePhone);
                }
                builder1.AppendFormat("A020,0285,0,2,1,2,N,\"SHIP TO:\"\n", new object[0]);
                builder1.AppendFormat("A020,0315,0,2,1,2,N,\"{0}\"\n", textArray1[0]);
                builder1.AppendFormat("A020,0355,0,2,1,2,N,\"{0}\"\n", textArray1[1]);
                builder1.AppendFormat("A020,0395,0,2,1,2,N,\"{0}\"\n", textArray1[2]);
                builder1.AppendFormat("A020,0435,0,2,1,2,N,\"{0}\"\n", textArray1[3]);
                builder1.AppendFormat("A020,0475,0,2,1,2,N,\"{0}\"\n", textArray1[4]);
                builder1.AppendFormat("A020,0515,0,2,1,2,N,\"{0}\"\n", textArray1[5]);
                builder1.AppendFormat("A020,0555,0,2,1,2,N,\"{0} {1} {2}\"\n", this.ConsigneeCity, this.ConsigneeState, this.ConsigneeZip);
                // The route code uses font 3 doubled, at y 655 instead of the ZPL 645.
                builder1.AppendFormat("A150,0655,0,3,2,2,N,\"{0}\"\n", this.RouteCode);
                builder1.AppendFormat("LE015,0700,790,5\n", new object[0]);
                if (!string.IsNullOrEmpty(this.ProNumber))
                {
                    // The PRO barcode starts at x 150 here, against x 50 in the ZPL layout. Its
                    // readable text stays at 300,895.
                    builder1.AppendFormat("B150,0720,0,1B,3,3,150,N,\"{0}\"\n", this.ProNumber);
                    builder1.AppendFormat("A300,0895,0,2,1,2,N,\"{0}\"\n", this.ProNumber);
                }
                builder1.AppendFormat("LE020,0926,790,5\n", new object[0]);
                builder1.AppendFormat("A020,0935,0,2,1,2,N,\"Weight: {0}\"\n", this.Weight);
                // The quoted text keeps a trailing space after the piece count.
                builder1.AppendFormat("A350,0935,0,2,1,2,N,\"Pieces: {0} / {1} \"\n", this.PieceNumber, this.PieceCount);
                // The reference rows use vertical multiplier 1, so the 20-dot spacing holds them
                // without overlap.
                builder1.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", this.Reference1Label, this.Reference1Value);
                builder1.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", this.Reference2Label, this.Reference2Value);
                builder1.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", this.Reference3Label, this.Reference3Value);
                // The footer goes 20 dots below the last reference row, at 500,1200.
                builder1.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
                // P1 prints one copy of everything drawn since N.
                builder1.Append("P1\n");
            }
            else
            {
                // International EPL path: it repeats the domestic commands and adds only the
                // country line at 197.
                builder1.Append("M132,5,5\n");
                builder1.Append("N\n");
                builder1.Append("Q1230,24\n");
                builder1.Append("R00,0\n");
                builder1.Append("D10\n");
                builder1.Append("S6\n");
                builder1.Append("ZB\n");
                builder1.AppendFormat("A020,0030,0,2,1,2,N,\"Shipped By: Acct# {0}\"\n", this.AccountNumber);
                builder1.AppendFormat("A020,0080,0,2,1,2,N,\"{0}\"\n", this.ShipperName);
                builder1.AppendFormat("A020,0120,0,2,1,2,N,\"{0}\"\n", this.ShipperAddress);
                builder1.AppendFormat("A020,0160,0,2,1,2,N,\"{0} {1} {2}\"\n", this.ShipperCity, this.ShipperState, this.ShipperZip);
                builder1.AppendFormat("A015,0200,0,2,1,2,N,\"Phone: {0}\"\n", this.ShipperPhone);
                builder1.AppendFormat("A450,0200,0,2,1,2,N,\"{0}\"\n", this.ShipDate);
                builder1.AppendFormat("LE010,0230,790,5\n", new object[0]);
                builder1.AppendFormat("A450,0260,0,3,3,3,N,\"{0}\"\n", this.ServiceLevel);
                builder1.AppendFormat("B450,0350,0,1B,3,3,90,N,\"{0}\"\n", this.ConsigneeZip);
                if (!string.IsNullOrEmpty(this.ConsigneePhone))
                {
                    builder1.AppendFormat("A450,0540,0,2,1,2,N,\"{0}\"\n", this.ConsigneePhone);
                }
                builder1.AppendFormat("A020,0285,0,2,1,2,N,\"SHIP TO:\"\n", new object[0]);
                builder1.AppendFormat("A020,0315,0,2,1,2,N,\"{0}\"\n", textArray1[0]);
                builder1.AppendFormat("A020,0355,0,2,1,2,N,\"{0}\"\n", textArray1[1]);
                builder1.AppendFormat("A020,0395,0,2,1,2,N,\"{0}\"\n", textArray1[2]);
                builder1.AppendFormat("A020,0435,0,2,1,2,N,\"{0}\"\n", textArray1[3]);
                builder1.AppendFormat("A020,0475,0,2,1,2,N,\"{0}\"\n", textArray1[4]);
                builder1.AppendFormat("A020,0515,0,2,1,2,N,\"{0}\"\n", textArray1[5]);
                builder1.AppendFormat("A020,0555,0,2,1,2,N,\"{0} {1} {2}\"\n", this.ConsigneeCity, this.ConsigneeState, this.ConsigneeZip);
                // The country prints at y 595, directly under city/state/zip, matching the ZPL
                // international layout.
                builder1.AppendFormat("A020,0595,0,2,1,2,N,\"{0}\"\n", this.ConsigneeCountry);
                builder1.AppendFormat("A150,0655,0,3,2,2,N,\"{0}\"\n", this.RouteCode);
                builder1.AppendFormat("LE015,0700,790,5\n", new object[0]);
                if (!string.IsNullOrEmpty(this.ProNumber))
                {
                    builder1.AppendFormat("B150,0720,0,1B,3,3,150,N,\"{0}\"\n", this.ProNumber);
                    builder1.AppendFormat("A300,0895,0,2,1,2,N,\"{0}\"\n", this.ProNumber);
                }
                builder1.AppendFormat("LE020,0926,790,5\n", new object[0]);
                builder1.AppendFormat("A020,0935,0,2,1,2,N,\"Weight: {0}\"\n", this.Weight);
                builder1.AppendFormat("A350,0935,0,2,1,2,N,\"Pieces: {0} / {1} \"\n", this.PieceNumber, this.PieceCount);
                builder1.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", this.Reference1Label, this.Reference1Value);
                builder1.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", this.Reference2Label, this.Reference2Value);
                builder1.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", this.Reference3Label, this.Reference3Value);
                builder1.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
                builder1.Append("P1\n");
            }
            // The returned string ends with the newline after P1.
            return builder1.ToString();
        }

        /// <summary>
        /// No third printer language is produced: any request other than ZPL or EPL ends in this
        /// exception.
        /// </summary>
        public override string BuildOtherLabel()
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Tags the class with the Thermal_USPSPrioritySingleParcel_204 option. The layout centres on
    /// ShippingService.SiteServiceCode, printed both as a barcode and as oversized text, and has no
    /// rules, QR code, weight, pieces or ship date.
    /// </summary>
    [LabelTemplateFactory.LabelTemplate(WeltaZo.Integration.DataObjects.Management.LabelTemplateOption.Thermal_USPSPrioritySingleParcel_204)]
    internal class SiteServiceLabelTemplate : LabelTemplateFactory.ThermalLabelTemplate
    {
        /// <summary>
        /// As with the other template, all printed values come from properties assigned before the
        /// build call.
        /// </summary>
        public SiteServiceLabelTemplate()
        {
        }

        /// <summary>
        /// The ZPL output runs from ^XA to ^XZ, like SinglePieceLabelTemplate, but with a different
        /// layout.
        /// </summary>
        public override string BuildZplLabel()
        {
            // ConsigneePhone goes into the address lines here. There is no separate phone field,
            // so the phone takes one of the six slots.
            string[] textArray1 = BuildAddressLines(this.ConsigneeName, this.ConsigneePhone, this.ConsigneeCompany, this.ConsigneeAddress1, this.ConsigneeAddress2, this.ConsigneeAddress3);
            StringBuilder builder1 = new StringBuilder();
            if (this.IsDomestic)
            {
                builder1.Append("^XA^LH0,0");
                // The shipper block uses a 30-dot font on rows 30, 60, 90 and 120, with the phone
                // on the second row.
                builder1.AppendFormat("^FO020,0030^A0N,30,30^FD{0}^FS", this.ShipperName);
                builder1.AppendFormat("^FO020,0060^A0N,30,30^FD{0}^FS", this.ShipperPhone);
                // The y value "090" is read as 90, the same position the international branch
                // writes as "0090".
                builder1.AppendFormat("^FO020,090^A0N,30,30^FD{0}^FS", this.ShipperAddress);
                builder1.AppendFormat("^FO020,0120^A0N,30,30^FD{0} {1} {2}^FS", this.ShipperCity, this.ShipperState, this.ShipperZip);
                // ShippingService is dereferenced without a null check, so this template requires a
                // ShippingService to be set before building; the same code is printed both as a Code
                // 128 barcode and as large text below it.
                builder1.AppendFormat("^FO450,0020^BY3,2.0^BCN,105,N,N^FD{0}^FS", this.ShippingService.SiteServiceCode);
                // The code is repeated as 250-dot text starting at y 190. The international branch
                // uses 300 dots starting at y 170.
                builder1.AppendFormat("^FO020,0190^A0N,250,250^FD{0}^FS", this.ShippingService.SiteServiceCode);
                // The route code prints in a 55-dot font at y 420, above "Ship To:" at 530.
                builder1.AppendFormat("^FO020,0420^A0N,55,55^FD{0}^FS", this.RouteCode);
                builder1.AppendFormat("^FO020,0530^A0N,50,50^FDShip To:^FS", new object[0]);
                // The address rows are indented to x 75 under the "Ship To:" heading. They run
                // from 590 to 790 in 40-dot steps, with city/state/zip at 830.
                builder1.AppendFormat("^FO075,0590^A0N,40,33^FD{0}^FS", textArray1[0]);
                builder1.AppendFormat("^FO075,0630^A0N,40,33^FD{0}^FS", textArray1[1]);
                builder1.AppendFormat("^FO075,0670^A0N,40,33^FD{0}^FS", textArray1[2]);
                builder1.AppendFormat("^FO075,0710^A0N,40,33^FD{0}^FS", textArray1[3]);
                builder1.AppendFormat("^FO075,0750^A0N,40,33^FD{0}^FS", textArray1[4]);
                builder1.AppendFormat("^FO075,0790^A0N,40,33^FD{0}^FS", textArray1[5]);
                builder1.AppendFormat("^FO075,0830^A0N,40,33^FD{0} {1} {2}^FS", this.ConsigneeCity, this.ConsigneeState, this.ConsigneeZip);
                // With a PRO number, the text comes first at y 950 and the 105-dot barcode at
                // 1010, ending near 1115, above the reference rows at 1140.
                if (!string.IsNullOrEmpty(this.ProNumber))
                {
                    builder1.AppendFormat("^FO020,0950^A0N,55,55^FDPRO#: {0}^FS", this.ProNumber);
                    builder1.AppendFormat("^FO020,1010^BY3,2.0^BCN,105,N,N^FD{0}^FS", this.ProNumber);
                }
                // The reference rows and footer use the same positions and fonts as the
                // single-piece template.
                builder1.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", this.Reference1Label, this.Reference1Value);
                builder1.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", this.Reference2Label, this.Reference2Value);
                builder1.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", this.Reference3Label, this.Reference3Value);
                builder1.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
                builder1.Append("^XZ");
            }
            else
            {
                builder1.Append("^XA^LH0,0");
                builder1.AppendFormat("^FO020,0030^A0N,30,30^FD{0}^FS", this.ShipperName);
                builder1.AppendFormat("^FO020,0060^A0N,30,30^FD{0}^FS", this.ShipperPhone);
                builder1.AppendFormat("^FO020,0090^A0N,30,30^FD{0}^FS", this.ShipperAddress);
                builder1.AppendFormat("^FO020,0120^A0N,30,30^FD{0} {1} {2}^FS", this.ShipperCity, this.ShipperState, this.ShipperZip);
                // The international branch keeps the same service-code barcode. Only the large
                // text below it changes size and position.
                builder1.AppendFormat("^FO450,0020^BY3,2.0^BCN,105,N,N^FD{0}^FS", this.ShippingService.SiteServiceCode);
                // The text is 300 dots at y 170: 50 dots larger and 20 higher than domestic.
                builder1.AppendFormat("^FO020,0170^A0N,300,300^FD{0}^FS", this.ShippingService.SiteServiceCode);
                builder1.AppendFormat("^FO020,0420^A0N,55,55^FD{0}^FS", this.RouteCode);
                builder1.AppendFormat("^FO020,0530^A0N,50,50^FDShip To:^FS", new object[0]);
                builder1.AppendFormat("^FO075,0590^A0N,40,33^FD{0}^FS", textArray1[0]);
                builder1.AppendFormat("^FO075,0630^A0N,40,33^FD{0}^FS", textArray1[1]);
                builder1.AppendFormat("^FO075,0670^A0N,40,33^FD{0}^FS", textArray1[2]);
                builder1.AppendFormat("^FO075,0710^A0N,40,33^FD{0}^FS", textArray1[3]);
                builder1.AppendFormat("^FO075,0750^A0N,40,33^FD{0}^FS", textArray1[4]);
                builder1.AppendFormat("^FO075,0790^A0N,40,33^FD{0}^FS", textArray1[5]);
                builder1.AppendFormat("^FO075,0830^A0N,40,33^FD{0} {1} {2}^FS", this.ConsigneeCity, this.ConsigneeState, this.ConsigneeZip);
                // The country prints at y 870, 40 below city/state/zip and above the PRO block at
                // 950.
                builder1.AppendFormat("^FO075,0870^A0N,40,33^FD{0}^FS", this.ConsigneeCountry);
                if (!string.IsNullOrEmpty(this.ProNumber))
                {
                    builder1.AppendFormat("^FO020,0950^A0N,55,55^FDPRO#: {0}^FS", this.ProNumber);
                    builder1.AppendFormat("^FO020,1010^BY3,2.0^BCN,105,N,N^FD{0}^FS", this.ProNumber);
                }
                builder1.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", this.Reference1Label, this.Reference1Value);
                builder1.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", this.Reference2Label, this.Reference2Value);
                builder1.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", this.Reference3Label, this.Reference3Value);
                builder1.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
                builder1.Append("^XZ");
            }
            return builder1.ToString();
        }

        /// <summary>
        /// EPL version of the same layout: same setup commands, element positions and P1 ending as
        /// the ZPL method.
        /// </summary>
        public override string BuildEplLabel()
        {
            string[] textArray1 = BuildAddressLines(this.ConsigneeName, this.ConsigneePhone, this.ConsigneeCompany, this.ConsigneeAddress1, this.ConsigneeAddress2, this.ConsigneeAddress3);
            StringBuilder builder1 = new StringBuilder();
            if (this.IsDomestic)
            {
                builder1.Append("M132,5,5\n");
                builder1.Append("N\n");
                builder1.Append("Q1230,24\n");
                builder1.Append("R00,0\n");
                builder1.Append("D10\n");
                builder1.Append("S6\n");
                builder1.Append("ZB\n");
                builder1.AppendFormat("A020,0030,0,2,1,1,N,\"{0}\"\n", this.ShipperName);
                builder1.AppendFormat("A020,0060,0,2,1,1,N,\"{0}\"\n", this.ShipperPhone);
                builder1.AppendFormat("A020,0090,0,2,1,1,N,\"{0}\"\n", this.ShipperAddress);
                builder1.AppendFormat("A020,0120,0,2,1,1,N,\"{0} {1} {2}\"\n", this.ShipperCity, this.ShipperState, this.ShipperZip);
                // This barcode uses narrow and wide widths of 2 and a height of 90, against a
                // 3-dot module and 105-dot height in ZPL.
                builder1.AppendFormat("B450,0020,0,1B,2,2,90,N,\"{0}\"\n", this.ShippingService.SiteServiceCode);
                // Font 5 with multipliers of 4 both ways gives the oversized service-code text.
                builder1.AppendFormat("A020,0170,0,5,4,4,N,\"{0}\"\n", this.ShippingService.SiteServiceCode);
                builder1.AppendFormat("A020,0420,0,4,2,2,N,\"{0}\"\n", this.RouteCode);
                // Plain Append is used here, so this literal has no format parsing.
                builder1.Append("A020,0530,0,3,2,2,N,\"SHIP TO:\"\n");
                // The domestic first address row uses font 4 without vertical doubling. The
                // international branch prints it in font 3, doubled vertically, like the other
                // rows.
                builder1.AppendFormat("A075,0590,0,4,1,1,N,\"{0}\"\n", textArray1[0]);
                builder1.AppendFormat("A075,0630,0,3,1,2,N,\"{0}\"\n", textArray1[1]);
                builder1.AppendFormat("A075,0670,0,3,1,2,N,\"{0}\"\n", textArray1[2]);
                builder1.AppendFormat("A075,0710,0,3,1,2,N,\"{0}\"\n", textArray1[3]);
                builder1.AppendFormat("A075,0750,0,3,1,2,N,\"{0}\"\n", textArray1[4]);
                builder1.AppendFormat("A075,0790,0,3,1,2,N,\"{0}\"\n", textArray1[5]);
                builder1.AppendFormat("A075,0830,0,3,1,2,N,\"{0} {1} {2}\"\n", this.ConsigneeCity, this.ConsigneeState, this.ConsigneeZip);
                if (!string.IsNullOrEmpty(this.ProNumber))
                {
                    // The label reads "Pro#:" with no space, unlike "PRO#: " in the ZPL output.
                    builder1.AppendFormat("A020,0950,0,3,1,2,N,\"Pro#:{0}\"\n", this.ProNumber);
                    // The PRO barcode is 90 dots tall, starting at y 1010.
                    builder1.AppendFormat("B020,1010,0,1B,3,3,90,N,\"{0}\"\n", this.ProNumber);
                }
                builder1.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", this.Reference1Label, this.Reference1Value);
                builder1.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", this.Reference2Label, this.Reference2Value);
                builder1.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", this.Reference3Label, this.Reference3Value);
                builder1.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
                // P1 prints one copy of everything drawn since N.
                builder1.Append("P1\n");
            }
            else
            {
                builder1.Append("M132,5,5\n");
                builder1.Append("N\n");
                builder1.Append("Q1230,24\n");
                builder1.Append("R00,0\n");
                builder1.Append("D10\n");
                builder1.Append("S6\n");
                builder1.Append("ZB\n");
                builder1.AppendFormat("A020,0030,0,2,1,1,N,\"{0}\"\n", this.ShipperName);
                builder1.AppendFormat("A020,0060,0,2,1,1,N,\"{0}\"\n", this.ShipperPhone);
                builder1.AppendFormat("A020,0090,0,2,1,1,N,\"{0}\"\n", this.ShipperAddress);
                builder1.AppendFormat("A020,0120,0,2,1,1,N,\"{0} {1} {2}\"\n", this.ShipperCity, this.ShipperState, this.ShipperZip);
                builder1.AppendFormat("B450,0020,0,1B,2,2,90,N,\"{0}\"\n", this.ShippingService.SiteServiceCode);
                builder1.AppendFormat("A020,0170,0,5,4,4,N,\"{0}\"\n", this.ShippingService.SiteServiceCode);
                builder1.AppendFormat("A020,0420,0,4,2,2,N,\"{0}\"\n", this.RouteCode);
                builder1.Append("A020,0530,0,3,2,2,N,\"SHIP TO:\"\n");
                // Here the first address row matches the remaining rows: font 3, doubled
                // vertically.
                builder1.AppendFormat("A075,0590,0,3,1,2,N,\"{0}\"\n", textArray1[0]);
                builder1.AppendFormat("A075,0630,0,3,1,2,N,\"{0}\"\n", textArray1[1]);
                builder1.AppendFormat("A075,0670,0,3,1,2,N,\"{0}\"\n", textArray1[2]);
                builder1.AppendFormat("A075,0710,0,3,1,2,N,\"{0}\"\n", textArray1[3]);
                builder1.AppendFormat("A075,0750,0,3,1,2,N,\"{0}\"\n", textArray1[4]);
                builder1.AppendFormat("A075,0790,0,3,1,2,N,\"{0}\"\n", textArray1[5]);
                builder1.AppendFormat("A075,0830,0,3,1,2,N,\"{0} {1} {2}\"\n", this.ConsigneeCity, this.ConsigneeState, this.ConsigneeZip);
                // The country prints at y 870, the same spot as in the ZPL international branch.
                builder1.AppendFormat("A075,0870,0,3,1,2,N,\"{0}\"\n", this.ConsigneeCountry);
                if (!string.IsNullOrEmpty(this.ProNumber))
                {
                    builder1.AppendFormat("A020,0950,0,3,1,2,N,\"Pro#:{0}\"\n", this.ProNumber);
                    builder1.AppendFormat("B020,1010,0,1B,3,3,90,N,\"{0}\"\n", this.ProNumber);
                }
                builder1.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", this.Reference1Label, this.Reference1Value);
                builder1.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", this.Reference2Label, this.Reference2Value);
                builder1.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", this.Reference3Label, this.Reference3Value);
                builder1.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
                builder1.Append("P1\n");
            }
            // The returned string ends with the newline after P1.
            return builder1.ToString();
        }

        /// <summary>
        /// As in the single-piece template, only ZPL and EPL are produced, and this path always
        /// throws.
        /// </summary>
        public override string BuildOtherLabel()
        {
            throw new NotSupportedException();
        }
    }
}
