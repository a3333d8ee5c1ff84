/*
 * Produces one shipping label as printer command text in three dialects, ZPL, EPL and Datamax,
 * from inherited shipper, consignee, weight, piece, order, tracking and reference properties. Each
 * builder first turns the six consignee name and address fields into shipToAddrLns via
 * BuildAddressLines, then appends fixed-position commands to a StringBuilder and returns the whole
 * string. Every builder forks on IsDomestic: the domestic layout adds a ship-to postal code
 * section with a 420-prefixed barcode, while the other layout moves the address block up and
 * prints ConsigneeCountry. RouteCode, and in ZPL and EPL also ProNumber, turn optional regions on
 * or off.
 */
namespace ShippingLabels
{
    [ThermalLabels.LabelTemplateFactory.LabelTemplate(WeltaZo.Integration.DataObjects.Management.LabelTemplateOption.APL)]
    class AplShippingLabel : ThermalLabels.LabelTemplateFactory.ThermalLabelTemplate
    {
        /// <summary>
        /// Does no setup; every value on the label is read from inherited properties when a Build
        /// method runs.
        /// </summary>
        public AplShippingLabel()
        { }
        /// <summary>
        /// Label ZPL
        /// </summary>
        public override string BuildZplLabel()
        {
            // Ship-to address lines
            string[] shipToAddrLns = BuildAddressLines(ConsigneeName, ConsigneeAttention, ConsigneeCompany, ConsigneeAddress1, ConsigneeAddress2, ConsigneeAddress3);
            // Each ZPL field gets its own ^FO x,y origin, so the order of appends does not move
            // fields on the label.
            System.Text.StringBuilder eplBld = new System.Text.StringBuilder();
            // Both layouts share the header, PO, tracking and reference sections and differ only
            // between the header and the rule at y 620.
            if (IsDomestic)
            {
                // Create ZPL label
                // - Label starts with "^XA"
                // - End label with "^XZ"
                eplBld.Append("^XA" + "^LH000,00");

                // In ^ADN,36,10 the font is D, N is normal rotation, and 36 and 10 are height and
                // width in dots; weight and piece count sit at the top right, x 475 and 640.
                eplBld.AppendFormat("^FO475,0020^ADN,36,10^FD{0} LBS^FS", Weight);
                eplBld.AppendFormat("^FO640,0020^ADN,36,10^FD{0} OF {1}^FS", PieceNumber, PieceCount);

                // The shipper block uses the 18-dot font and steps 20 dots, y 20 to 80.
                eplBld.AppendFormat("^FO040,0020^ADN,18,10^FD{0}^FS", ShipperName);
                eplBld.AppendFormat("^FO040,0040^ADN,18,10^FD{0}^FS", ShipperAddress);
                eplBld.AppendFormat("^FO040,0060^ADN,18,10^FD{0} {1} {2}^FS", ShipperCity, ShipperState, ShipperZip);
                eplBld.AppendFormat("^FO040,0080^ADN,18,10^FD{0}^FS", ShipperPhone);

                eplBld.AppendFormat("^FO040,0173^A0N,45,38^FD{0}^FS", "SHIP");
                eplBld.AppendFormat("^FO040,0213^A0N,45,38^FD{0}^FS", "TO:");

                // Only entry 0 uses the 18-dot font; entries 1 to 5 use height 36 and step 35
                // dots, 208, 243 up to 348. BuildAddressLines must return at least six entries, or
                // these indexes throw IndexOutOfRangeException.
                eplBld.AppendFormat("^FO160,0173^ADN,18,10^FD{0}^FS", shipToAddrLns[0]);
                eplBld.AppendFormat("^FO160,0208^ADN,36,10^FD{0}^FS", shipToAddrLns[1]);
                eplBld.AppendFormat("^FO160,0243^ADN,36,10^FD{0}^FS", shipToAddrLns[2]);
                eplBld.AppendFormat("^FO160,0278^ADN,36,10^FD{0}^FS", shipToAddrLns[3]);
                eplBld.AppendFormat("^FO160,0313^ADN,36,10^FD{0}^FS", shipToAddrLns[4]);
                eplBld.AppendFormat("^FO160,0348^ADN,36,10^FD{0}^FS", shipToAddrLns[5]);
                // Scalable font 0 at 60 dots tall makes the city, state and zip line stand out at
                // y 385, below the last address line at 348.
                eplBld.AppendFormat("^FO158,0385^A0N,60,38^FD{0} {1} {2}^FS", ConsigneeCity, ConsigneeState, ConsigneeZip);

                // line between ship-to address and ship-to code barcode
                eplBld.AppendFormat("^FO030,0440^GB760,0,3^FS");
                // Ship To Code barcode
                eplBld.AppendFormat("^FO090,0465^ADN,36,10^FD{0}^FS", "SHIP TO CODE (420)");
                // The zip is printed here as text because the barcode below has no interpretation
                // line.
                eplBld.AppendFormat("^FO440,0465^ADN,36,10^FD{0}^FS", ConsigneeZip);
                // ^BY3 sets a 3-dot module; ^BCN,90,N,N is a Code 128 barcode 90 dots tall with no
                // text line. The >; selects subset C, which packs digits in pairs; ConsigneeZip
                // 12345 gives the data 42012345, matching the (420) caption.
                eplBld.AppendFormat("^FO090,0515^BY3,2.0^BCN,90,N,N^FD>;420{0}^FS", ConsigneeZip);

                // The vertical divider and sort code are drawn only when RouteCode has a value;
                // otherwise the barcode area stays full width.
                if (!string.IsNullOrEmpty(RouteCode))
                {
                    // vertical line
                    eplBld.AppendFormat("^FO550,440^GB0,195,1^FS", string.Empty);
                    // Sort Code
                    eplBld.AppendFormat("^FO625,0500^A0N,80,58^FD{0}^FS", RouteCode);
                }

                // ^GB760,0,14 draws a 760-dot rule 14 dots thick at y 620, closing the address and
                // barcode area.
                eplBld.AppendFormat("^FO030,0620^GB760,0,14^FS");

                // cust PO
                eplBld.AppendFormat("^FO040,0655^A0N,60,38^FD{0}^FS", PurchaseOrder);
                // Invoice number
                eplBld.AppendFormat("^FO040,0730^A0N,60,38^FD{0}^FS", OrderNumber);

                // The tracking text, rule and barcode are skipped when ProNumber is null or
                // empty, leaving that area blank.
                if (!string.IsNullOrEmpty(ProNumber)) // TRACKING #
                {
                    // ProNumber appears twice, once in this caption and once as barcode data, so
                    // both change together.
                    eplBld.AppendFormat("^FO040,0805^ADN,36,10^FD{0}^FS", "TRACKING #: " + ProNumber);
                    eplBld.AppendFormat("^FO030,0845^GB760,0,3^FS");
                    // The tracking barcode is 220 dots tall with no text line and no >; prefix,
                    // unlike the zip barcode.
                    eplBld.AppendFormat("^FO090,0870^BY3,2.0^BCN,220,N,N^FD{0}^FS", ProNumber);
                }

                // Heavy rule above the three reference lines; each line prints label, a space and
                // value, and a null value formats as empty text, leaving only the label.
                eplBld.AppendFormat("^FO030,01118^GB760,0,14^FS");
                // From address
                eplBld.AppendFormat("^FO040,1140^ADN,18,10^FD{0} {1}^FS", Reference1Label, Reference1Value);
                eplBld.AppendFormat("^FO040,1160^ADN,18,10^FD{0} {1}^FS", Reference2Label, Reference2Value);
                eplBld.AppendFormat("^FO040,1180^ADN,18,10^FD{0} {1}^FS", Reference3Label, Reference3Value);

                // Label version
                eplBld.AppendFormat("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");

                // Ending
                eplBld.Append("^XZ");
            }
            else
            {
                // Same header as the domestic layout; ^LH000,000 keeps the label home at the
                // top-left corner.
                eplBld.Append("^XA" + "^LH000,000");

                eplBld.AppendFormat("^FO475,0020^ADN,36,10^FD{0} LBS^FS", Weight);
                eplBld.AppendFormat("^FO640,0020^ADN,36,10^FD{0} OF {1}^FS", PieceNumber, PieceCount);

                eplBld.AppendFormat("^FO040,0020^ADN,18,10^FD{0}^FS", ShipperName);
                eplBld.AppendFormat("^FO040,0040^ADN,18,10^FD{0}^FS", ShipperAddress);
                eplBld.AppendFormat("^FO040,0060^ADN,18,10^FD{0} {1} {2}^FS", ShipperCity, ShipperState, ShipperZip);
                eplBld.AppendFormat("^FO040,0080^ADN,18,10^FD{0}^FS", ShipperPhone);

                // Without the postal code section, SHIP TO starts 31 dots higher than in the
                // domestic layout, 173 to 142.
                eplBld.AppendFormat("^FO040,0142^A0N,45,38^FD{0}^FS", "SHIP");
                eplBld.AppendFormat("^FO040,0182^A0N,45,38^FD{0}^FS", "TO:");

                // Entry 0 at y 131 in the 18-dot font leaves 20 dots before entry 1 at 151; the
                // rest step 35 dots, ending at 291.
                eplBld.AppendFormat("^FO160,0131^ADN,18,10^FD{0}^FS", shipToAddrLns[0]);
                eplBld.AppendFormat("^FO160,0151^ADN,36,10^FD{0}^FS", shipToAddrLns[1]);
                eplBld.AppendFormat("^FO160,0186^ADN,36,10^FD{0}^FS", shipToAddrLns[2]);
                eplBld.AppendFormat("^FO160,0221^ADN,36,10^FD{0}^FS", shipToAddrLns[3]);
                eplBld.AppendFormat("^FO160,0256^ADN,36,10^FD{0}^FS", shipToAddrLns[4]);
                eplBld.AppendFormat("^FO160,0291^ADN,36,10^FD{0}^FS", shipToAddrLns[5]);
                eplBld.AppendFormat("^FO158,0328^A0N,60,38^FD{0} {1} {2}^FS", ConsigneeCity, ConsigneeState, ConsigneeZip);
                // The country line takes y 385, the slot where the domestic layout prints city,
                // state and zip.
                eplBld.AppendFormat("^FO158,0385^A0N,60,38^FD{0}^FS", ConsigneeCountry);

                // Here the rule at y 440 is drawn only together with the route code, while the
                // domestic layout draws it always.
                if (!string.IsNullOrEmpty(RouteCode))
                {
                    // box lines
                    eplBld.Append("^FO030,0440^GB760,0,1^FS");

                    // vertical line
                    eplBld.AppendFormat("^FO550,440^GB0,195,1^FS", string.Empty);
                    eplBld.AppendFormat("^FO625,0500^A0N,80,58^FD{0}^FS", RouteCode);
                }

                // From this rule on, the layout matches the domestic branch.
                eplBld.AppendFormat("^FO030,0620^GB760,0,14^FS");

                // cust PO
                eplBld.AppendFormat("^FO040,0655^A0N,60,38^FD{0}^FS", PurchaseOrder);
                // Invoice number
                eplBld.AppendFormat("^FO040,0730^A0N,60,38^FD{0}^FS", OrderNumber);

                // As in the domestic layout, an empty ProNumber leaves the tracking area blank.
                if (!string.IsNullOrEmpty(ProNumber)) // TRACKING #
                {
                    eplBld.AppendFormat("^FO040,0805^ADN,36,10^FD{0}^FS", "TRACKING #: " + ProNumber);
                    eplBld.AppendFormat("^FO030,0845^GB760,0,3^FS");
                    eplBld.AppendFormat("^FO090,0870^BY3,2.0^BCN,220,N,N^FD{0}^FS", ProNumber);
                }

                eplBld.AppendFormat("^FO030,01118^GB760,0,14^FS");
                // From address
                eplBld.AppendFormat("^FO040,1140^ADN,18,10^FD{0} {1}^FS", Reference1Label, Reference1Value);
                eplBld.AppendFormat("^FO040,1160^ADN,18,10^FD{0} {1}^FS", Reference2Label, Reference2Value);
                eplBld.AppendFormat("^FO040,1180^ADN,18,10^FD{0} {1}^FS", Reference3Label, Reference3Value);

                // Label version
                eplBld.AppendFormat("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");

                // Ending
                eplBld.Append("^XZ");
            }
            return eplBld.ToString();
        }

        /// <summary>
        /// Label EPL
        /// </summary>
        public override string BuildEplLabel()
        {
            // Ship-to address lines
            string[] shipToAddrLns = BuildAddressLines(ConsigneeName, ConsigneeAttention, ConsigneeCompany, ConsigneeAddress1, ConsigneeAddress2, ConsigneeAddress3);
            // EPL commands are newline-terminated lines; setup commands come before any text, and
            // the label is finished by P1, which prints one copy.
            System.Text.StringBuilder eplBld = new System.Text.StringBuilder();
            if (IsDomestic)
            {
                // create EPL label
                eplBld.Append("M132,5,5\n");  // 132mm, mark, barcode 
                // N clears the image buffer so nothing from an earlier label is printed.
                eplBld.Append("N\n");
                // Q1230,24 sets a label length of 1230 dots with a 24-dot gap; R00,0 keeps the
                // reference point at the origin.
                eplBld.Append("Q1230,24\n");
                eplBld.Append("R00,0\n");
                // D10 sets print density and S6 print speed; ZB prints the image starting from the
                // bottom.
                eplBld.Append("D10\n");
                eplBld.Append("S6\n");
                eplBld.Append("ZB\n");

                // In A x,y,rotation,font,hmul,vmul,N,"data" the N means normal, not reversed,
                // print; shipper lines use font 2 and step 20 dots.
                eplBld.AppendFormat("A040,040,0,2,1,1,N,\"{0}\"\n", ShipperName);
                eplBld.AppendFormat("A040,060,0,2,1,1,N,\"{0}\"\n", ShipperAddress);
                eplBld.AppendFormat("A040,080,0,2,1,1,N,\"{0} {1} {2}\"\n", ShipperCity, ShipperState, ShipperZip);
                eplBld.AppendFormat("A040,100,0,2,1,1,N,\"{0}\"\n", ShipperPhone);

                // Vertical multiplier 2 doubles the height of font 3 for weight and piece fields.
                eplBld.AppendFormat("A0400,040,0,3,1,2,N,\"{0} LBS\"\n", Weight);
                eplBld.AppendFormat("A0590,040,0,3,1,2,N,\"{0} of {1}\"\n", PieceNumber, PieceCount);

                eplBld.Append("A040,190,0,3,1,2,N,\"SHIP\"\n");
                eplBld.Append("A040,235,0,3,1,2,N,\"TO:\"\n");

                // Entry 0 uses single height; entries 1 to 5 use vertical multiplier 2 and step 35
                // dots, 225 to 365. All six indexes must exist in the array.
                eplBld.AppendFormat("A140,190,0,2,1,1,N,\"{0}\"\n", shipToAddrLns[0]);
                eplBld.AppendFormat("A140,225,0,2,1,2,N,\"{0}\"\n", shipToAddrLns[1]);
                eplBld.AppendFormat("A140,260,0,2,1,2,N,\"{0}\"\n", shipToAddrLns[2]);
                eplBld.AppendFormat("A140,295,0,2,1,2,N,\"{0}\"\n", shipToAddrLns[3]);
                eplBld.AppendFormat("A140,330,0,2,1,2,N,\"{0}\"\n", shipToAddrLns[4]);
                eplBld.AppendFormat("A140,365,0,2,1,2,N,\"{0}\"\n", shipToAddrLns[5]);
                eplBld.AppendFormat("A140,400,0,4,1,2,N,\"{0} {1} {2}\"\n", ConsigneeCity, ConsigneeState, ConsigneeZip);

                // box for ship to address and code
                eplBld.Append("1X1100003670005L380002\r");

                eplBld.Append("131100003460015SHIP TO CODE (420)\r");
                eplBld.AppendFormat("131100003460240{0}\r", ConsigneeZip);
                eplBld.AppendFormat("1e3304502950015C;420{0}\r", ConsigneeZip);

                // box line and sort code
                if (!string.IsNullOrEmpty(RouteCode))
                {
                    // LE x,y,width,height draws in XOR mode: a 1-dot-wide, 185-dot-tall divider at
                    // x 550, left of the sort code.
                    eplBld.AppendFormat("LE550,450,1,185\n", string.Empty);
                    // Font 3 with both multipliers at 3 makes the route code the largest text on
                    // the label.
                    eplBld.AppendFormat("A615,515,0,3,3,3,N,\"{0}\"\n", RouteCode);
                }

                // A 12-dot-thick rule 760 dots wide at y 625 separates the upper area from PO and
                // order numbers.
                eplBld.Append("LE030,625,760,12\n");

                // PO uses font 4 and order number font 3, both at double height and 75 dots apart.
                eplBld.AppendFormat("A0040,655,0,4,1,2,N,\"{0}\"\n", PurchaseOrder);
                eplBld.AppendFormat("A0040,730,0,3,1,2,N,\"{0}\"\n", OrderNumber);

                if (!string.IsNullOrEmpty(ProNumber)) // TRACKING #
                {
                    eplBld.AppendFormat("A0040,795,0,3,1,2,N,\"{0}\"\n", "TRACKING #: " + ProNumber);
                    eplBld.Append("LE030,850,760,3\n");
                    // Code 128 subset B barcode 220 dots tall with no human-readable line, since
                    // the caption above already shows ProNumber.
                    eplBld.AppendFormat("B080,875,0,1B,3,3,220,N,\"{0}\"\n", ProNumber);
                }

                // Same 12-dot rule as at y 625, here above the reference lines at 1145, 1165 and
                // 1185.
                eplBld.Append("LE030,1125,760,12\n");

                eplBld.AppendFormat("A0040,1145,0,2,1,1,N,\"{0} {1}\"\n", Reference1Label, Reference1Value);
                eplBld.AppendFormat("A0040,1165,0,2,1,1,N,\"{0} {1}\"\n", Reference2Label, Reference2Value);
                eplBld.AppendFormat("A0040,1185,0,2,1,1,N,\"{0} {1}\"\n", Reference3Label, Reference3Value);

                // Label version
                eplBld.Append("A0550,1190,0,1,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");

                // Ending
                eplBld.Append("P1\n");
            }
            else
            {
                // Same setup commands as the domestic layout, so label length, density and speed
                // do not depend on IsDomestic.
                eplBld.Append("M132,5,5\n");  // 132mm, mark, barcode 
                eplBld.Append("N\n");
                eplBld.Append("Q1230,24\n");
                eplBld.Append("R00,0\n");
                eplBld.Append("D10\n");
                eplBld.Append("S6\n");
                eplBld.Append("ZB\n");

                eplBld.AppendFormat("A040,040,0,2,1,1,N,\"{0}\"\n", ShipperName);
                eplBld.AppendFormat("A040,060,0,2,1,1,N,\"{0}\"\n", ShipperAddress);
                eplBld.AppendFormat("A040,080,0,2,1,1,N,\"{0} {1} {2}\"\n", ShipperCity, ShipperState, ShipperZip);
                eplBld.AppendFormat("A040,100,0,2,1,1,N,\"{0}\"\n", ShipperPhone);

                eplBld.AppendFormat("A0400,040,0,3,1,2,N,\"{0} LBS\"\n", Weight);
                eplBld.AppendFormat("A0590,040,0,3,1,2,N,\"{0} of {1}\"\n", PieceNumber, PieceCount);

                // SHIP TO moves up 25 dots from the domestic layout, 190 to 165.
                eplBld.Append("A040,165,0,3,1,2,N,\"SHIP\"\n");
                eplBld.Append("A040,210,0,3,1,2,N,\"TO:\"\n");

                // Entry 0 at 160 leaves 20 dots to entry 1 at 180; entries then step 35 dots to
                // 320, followed by city at 355.
                eplBld.AppendFormat("A140,160,0,2,1,1,N,\"{0}\"\n", shipToAddrLns[0]);
                eplBld.AppendFormat("A140,180,0,2,1,2,N,\"{0}\"\n", shipToAddrLns[1]);
                eplBld.AppendFormat("A140,215,0,2,1,2,N,\"{0}\"\n", shipToAddrLns[2]);
                eplBld.AppendFormat("A140,250,0,2,1,2,N,\"{0}\"\n", shipToAddrLns[3]);
                eplBld.AppendFormat("A140,285,0,2,1,2,N,\"{0}\"\n", shipToAddrLns[4]);
                eplBld.AppendFormat("A140,320,0,2,1,2,N,\"{0}\"\n", shipToAddrLns[5]);
                eplBld.AppendFormat("A140,355,0,4,1,2,N,\"{0} {1} {2}\"\n", ConsigneeCity, ConsigneeState, ConsigneeZip);
                // The country line takes y 400, where the domestic layout prints city, state and
                // zip.
                eplBld.AppendFormat("A140,400,0,4,1,2,N,\"{0}\"\n", ConsigneeCountry);

                // box line and sort code
                if (!string.IsNullOrEmpty(RouteCode))
                {
                    // The horizontal rule at y 450 is drawn only here and only with a route code;
                    // the domestic EPL branch has no rule at that height.
                    eplBld.Append("LE030,450,760,1\n");
                    eplBld.AppendFormat("LE550,450,1,185\n", string.Empty);
                    eplBld.AppendFormat("A615,515,0,3,3,3,N,\"{0}\"\n", RouteCode);
                }

                eplBld.Append("LE030,625,760,12\n");

                eplBld.AppendFormat("A0040,655,0,4,1,2,N,\"{0}\"\n", PurchaseOrder);
                eplBld.AppendFormat("A0040,730,0,3,1,2,N,\"{0}\"\n", OrderNumber);

                if (!string.IsNullOrEmpty(ProNumber)) // TRACKING #
                {
                    eplBld.AppendFormat("A0040,795,0,3,1,2,N,\"{0}\"\n", "TRACKING #: " + ProNumber);
                    eplBld.Append("LE030,850,760,3\n");
                    eplBld.AppendFormat("B080,875,0,1B,3,3,220,N,\"{0}\"\n", ProNumber);
                }

                eplBld.Append("LE030,1125,760,12\n");

                eplBld.AppendFormat("A0040,1145,0,2,1,1,N,\"{0} {1}\"\n", Reference1Label, Reference1Value);
                eplBld.AppendFormat("A0040,1165,0,2,1,1,N,\"{0} {1}\"\n", Reference2Label, Reference2Value);
                eplBld.AppendFormat("A0040,1185,0,2,1,1,N,\"{0} {1}\"\n", Reference3Label, Reference3Value);

                // Label version
                eplBld.Append("A0550,1190,0,1,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");

                // Ending
                eplBld.Append("P1\n");
            }
            // The returned text contains no P1 other than the one at the end of the selected
            // branch.
            return eplBld.ToString();
        }

        /// <summary>
        /// Label Datamax
        /// </summary>
        public override string BuildOtherLabel()
        {
            // Ship-to address lines
            string[] shipToAddrLns = BuildAddressLines(ConsigneeName, ConsigneeAttention, ConsigneeCompany, ConsigneeAddress1, ConsigneeAddress2, ConsigneeAddress3);
            System.Text.StringBuilder eplBld = new System.Text.StringBuilder();
            if (IsDomestic)
            {
                // Create datamax label for APL printer
                // - {STX}L and "E" to end
                eplBld.Append("\u0002L\r");
                eplBld.Append("W\r");
                // D11 sets dot width and height multipliers to 1 and 1; H20 sets the heat setting.
                eplBld.Append("D11\r");
                eplBld.Append("H20\r");

                // Top text
                eplBld.AppendFormat("131100005630180{0} LBS\r", Weight);
                // A text record is rotation, font, width and height multiplier, a three-digit
                // size, a four-digit row and a four-digit column, then the data: 131100005630282
                // is rotation 1, font 3, multipliers 1 and 1, size 000, row 0563, column 0282.
                eplBld.AppendFormat("131100005630282{0} OF {1}\r", PieceNumber, PieceCount);

                // From address
                eplBld.AppendFormat("121100005650015{0}\r", ShipperName);
                // Rows count up from the bottom, so values shrink down the label: shipper lines
                // step 12 rows, 565 to 529. Unlike ZPL and EPL, city and state are joined with a
                // comma.
                eplBld.AppendFormat("121100005530015{0}\r", ShipperAddress);
                eplBld.AppendFormat("121100005410015{0}, {1} {2}\r", ShipperCity, ShipperState, ShipperZip);
                eplBld.AppendFormat("121100005290015{0}\r", ShipperPhone);

                // SHIP TO label
                eplBld.AppendFormat("131100004790015SHIP\r");
                // TO: sits 21 rows below SHIP, both at column 0015, left of the address at column
                // 0060.
                eplBld.AppendFormat("131100004580015TO:\r");

                // Ship to address
                eplBld.AppendFormat("131100004790060{0}\r", shipToAddrLns[0]);
                // Ship-to lines step 17 rows, 479 down to 394, and the city line uses font 4 at
                // row 372; all six shipToAddrLns entries are read.
                eplBld.AppendFormat("131100004620060{0}\r", shipToAddrLns[1]);
                eplBld.AppendFormat("131100004450060{0}\r", shipToAddrLns[2]);
                eplBld.AppendFormat("131100004280060{0}\r", shipToAddrLns[3]);
                eplBld.AppendFormat("131100004110060{0}\r", shipToAddrLns[4]);
                eplBld.AppendFormat("131100003940060{0}\r", shipToAddrLns[5]);
                eplBld.AppendFormat("141100003720060{0} {1} {2}\r", ConsigneeCity, ConsigneeState, ConsigneeZip);

                // box around address and barcode
                eplBld.Append("1X1100003670005L380002\r");
                // Ship To Code barcode
                eplBld.AppendFormat("131100003460015SHIP TO CODE (420)\r");
                eplBld.AppendFormat("131100003460240{0}\r", ConsigneeZip);
                // Barcode record: rotation 1, type e, widths 3 and 3, height 045, row 0295, column
                // 0015; ConsigneeZip follows the fixed prefix, matching the caption at row 346.
                eplBld.AppendFormat("1e3304502950015C;420{0}\r", ConsigneeZip);

                // box around Cust PO, Invoice, tracking
                eplBld.Append("1X1100002800005L380007\r");

                // cust PO
                eplBld.AppendFormat("141100002450015{0}\r", PurchaseOrder);
                // Invoice number
                eplBld.AppendFormat("141100002100015{0}\r", OrderNumber);

                // Unlike the ZPL and EPL builders, Datamax prints the tracking caption, box and
                // barcode even when ProNumber is empty, so the layout stays fixed.
                eplBld.AppendFormat("131100001850015TRACKING #: {0}\r", ProNumber);

                // box around tracking barcode
                eplBld.Append("1X1100001750005L380002\r");

                // This barcode is emitted whether or not ProNumber has a value; an empty
                // value still produces the record.
                eplBld.AppendFormat("1e3311000550015{0}\r", ProNumber);

                // box encompassing tracking and can number
                eplBld.Append("1X1100000360005L380007\r");

                // From address
                eplBld.AppendFormat("102200000240015{0} {1}\r", Reference1Label, Reference1Value);
                // Reference lines use font 0 with multipliers 2 and 2 at rows 24, 12 and 0, so the
                // last one sits on the bottom row.
                eplBld.AppendFormat("102200000120015{0} {1}\r", Reference2Label, Reference2Value);
                eplBld.AppendFormat("102200000000015{0} {1}\r", Reference3Label, Reference3Value);

                // Label version
                eplBld.Append("101200000000305PELRETO v5.0 DPM200DPI 10/12\r");

                // Ending
                eplBld.Append("E\r");
            }
            else
            {
                // Create datamax label for APL printer
                // - {STX}L and "E" to end
                eplBld.Append("\u0002L\r");
                // Same W, D11 and H20 setup as the domestic layout.
                eplBld.Append("W\r");
                eplBld.Append("D11\r");
                eplBld.Append("H20\r");

                // Top text
                eplBld.AppendFormat("131100005630180{0} LBS\r", Weight);
                eplBld.AppendFormat("131100005630282{0} OF {1}\r", PieceNumber, PieceCount);

                // From address
                eplBld.AppendFormat("121100005650015{0}\r", ShipperName);
                eplBld.AppendFormat("121100005530015{0}\r", ShipperAddress);
                eplBld.AppendFormat("121100005410015{0}, {1} {2}\r", ShipperCity, ShipperState, ShipperZip);
                eplBld.AppendFormat("121100005290015{0}\r", ShipperPhone);

                // SHIP TO label
                eplBld.AppendFormat("131100005010015SHIP\r");
                // SHIP TO and the address move up 22 rows from the domestic layout, 479 to 501, so
                // the six entries end at 416 and city at 394.
                eplBld.AppendFormat("131100004800015TO:\r");

                // Ship to address
                eplBld.AppendFormat("131100005010060{0}\r", shipToAddrLns[0]);
                // Entries step 17 rows, the same spacing as the domestic layout.
                eplBld.AppendFormat("131100004840060{0}\r", shipToAddrLns[1]);
                eplBld.AppendFormat("131100004670060{0}\r", shipToAddrLns[2]);
                eplBld.AppendFormat("131100004500060{0}\r", shipToAddrLns[3]);
                eplBld.AppendFormat("131100004330060{0}\r", shipToAddrLns[4]);
                eplBld.AppendFormat("131100004160060{0}\r", shipToAddrLns[5]);
                eplBld.AppendFormat("141100003940060{0} {1} {2}\r", ConsigneeCity, ConsigneeState, ConsigneeZip);
                // The country line takes row 372, where the domestic layout prints city; no
                // ship-to code box or barcode follows, and the next record is the box at row 280.
                eplBld.AppendFormat("141100003720060{0}\r", ConsigneeCountry);

                // box around Cust PO, Invoice, tracking
                eplBld.Append("1X1100002800005L380007\r");

                // cust PO
                eplBld.AppendFormat("141100002450015{0}\r", PurchaseOrder);
                // Invoice number
                eplBld.AppendFormat("141100002100015{0}\r", OrderNumber);

                // As in the domestic layout, the caption is emitted even when ProNumber is empty.
                eplBld.AppendFormat("131100001850015TRACKING #: {0}\r", ProNumber);

                // box around tracking barcode
                eplBld.Append("1X1100001750005L380002\r");

                // This barcode record is also written whatever ProNumber holds.
                eplBld.AppendFormat("1e3311000550015{0}\r", ProNumber);

                // box encompassing tracking and canNo
                eplBld.Append("1X1100000360005L380007\r");

                // From address
                eplBld.AppendFormat("102200000240015{0} {1}\r", Reference1Label, Reference1Value);
                eplBld.AppendFormat("102200000120015{0} {1}\r", Reference2Label, Reference2Value);
                eplBld.AppendFormat("102200000000015{0} {1}\r", Reference3Label, Reference3Value);

                // Label version
                eplBld.Append("101200000000305PELRETO v5.0 DPM200DPI 10/12\r");

                // Ending
                eplBld.Append("E\r");
            }
            // Returns a single Datamax job from STX L to E.
            return eplBld.ToString();
        }
    }
}
