using ThermalLabels;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using ccL;
#endif
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Text;

namespace LabelTemplates {
    [LabelTemplateFactory.LabelTemplate(LabelTemplateOption.Paper4x6AndEPLDirect)]
    internal class OrderLabelTemplate : LabelTemplateFactory.ThermalLabelTemplate {
        /// <summary>
        /// Builds the ZPL job for this 4x6 label. The two branches differ only in that the else
        /// branch adds an aFZ line at y=790 under the recipient block. A layout change must be made
        /// in both branches.
        /// </summary>
        public override string BuildZplLabel() {
            // Six recipient lines are passed in a fixed order, and tc[0] to tc[5] below are read
            // by position. aZe must return at least six entries, or the indexing throws
            // IndexOutOfRangeException.
            string[] tc = BuildAddressLines(new string[] { ConsigneeName, ConsigneePhone, ConsigneeCompany, ConsigneeAddress1, ConsigneeAddress2, ConsigneeAddress3 });
            StringBuilder sb = new StringBuilder();
            if (IsDomestic) {
                // ^XA opens the label format and ^LH0,0 puts the label home at the top-left
                // corner, so every ^FO below is measured from that corner in dots.
                sb.Append("^XA^LH0,0");
                // The first field is the largest text (60 dots high), at y=40. The rows below
                // start at 120, 170 and 220, leaving room for this taller line.
                sb.AppendFormat("^FO040,00040^A0N,60,50^FD{0}^FS", ShipperName);
                sb.AppendFormat("^FO040,00120^A0N,40,33^FD{0}^FS", ShipperAddress);
                sb.AppendFormat("^FO040,0170^A0N,40,33^FD{0} {1} {2}^FS", ShipperCity, ShipperState, ShipperZip);
                sb.AppendFormat("^FO040,0220^A0N,40,33^FD{0}^FS", ShipperPhone);
                // ^GB780,7,7 draws a 780-dot-wide, 7-dot-thick bar used as a section divider. It
                // starts at x=20, so it runs to x=800.
                sb.AppendFormat("^FO020,0320^GB780,7,7^FS^");
                sb.AppendFormat("^FO040,0340^A0N,50,43^FDOrder Number:^FS");
                sb.AppendFormat("^FO040,0400^A0N,50,43^FD{0}^FS", OrderNumber);
                sb.AppendFormat("^FO020,0460^GB780,7,7^FS^");
                sb.AppendFormat("FO040,0470^A0N,40,33^FDShip To:^FS");
                // Each address line sits 40 dots below the previous one to match the 40-dot font
                // height. Six lines run from y=510 to 710, and the city line follows at 750.
                sb.AppendFormat("^FO040,0510^A0N,40,33^FD{0}^FS", tc[0]);
                sb.AppendFormat("^FO040,0550^A0N,40,33^FD{0}^FS", tc[1]);
                sb.AppendFormat("^FO040,0590^A0N,40,33^FD{0}^FS", tc[2]);
                sb.AppendFormat("^FO040,0630^A0N,40,33^FD{0}^FS", tc[3]);
                sb.AppendFormat("^FO040,0670^A0N,40,33^FD{0}^FS", tc[4]);
                sb.AppendFormat("^FO040,0710^A0N,40,33^FD{0}^FS", tc[5]);
                sb.AppendFormat("^FO040,0750^A0N,40,33^FD{0} {1} {2}^FS", ConsigneeCity, ConsigneeState, ConsigneeZip);
                sb.AppendFormat("^FO020,0850^GB780,7,7^FS");
                // The PO line is left out entirely when bEb is null or empty, so no bare "PO:"
                // label prints.
                if (!string.IsNullOrEmpty(PurchaseOrder)) {
                    sb.AppendFormat("^FO040,0900^A0N,50,40^FDPO: {0}^FS", PurchaseOrder);
                }
                if (!string.IsNullOrEmpty(ShippingInstructions)) {
                    // The note is split at 30 characters so it fits across the label at this font.
                    // For example, a 45-character note prints characters 0 to 29 at y=960 and the
                    // remaining 15 at y=1010. Substring(30) takes everything left, so the second
                    // line has no length limit.
                    if (ShippingInstructions.Length <= 30) {
                        sb.AppendFormat("^FO040,0960^A0N,50,40^FD{0}^FS", ShippingInstructions);
                    } else {
                        sb.AppendFormat("^FO040,0960^A0N,50,40^FD{0}^FS", ShippingInstructions.Substring(0, 30));
                        sb.AppendFormat("^FO040,1010^A0N,50,40^FD{0}^FS", ShippingInstructions.Substring(30));
                    }
                }
                // The font is 50 high by 70 wide, so kk prints wider than it is tall.
                sb.AppendFormat("^FO040,1090^A0N,50,70^FD{0}^FS", ServiceSite);
                // Three footer rows use the small ^AD font at 20-dot spacing (1140, 1160, 1180).
                // Each row pairs two values separated by a space.
                sb.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", Reference1Label, Reference1Value);
                sb.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", Reference2Label, Reference2Value);
                sb.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", Reference3Label, Reference3Value);
                sb.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
                // ^XZ closes the format. Nothing appended after it belongs to this label.
                sb.Append("^XZ");
            } else {
                sb.Append("^XA^LH0,0");
                sb.AppendFormat("^FO040,00040^A0N,60,50^FD{0}^FS", ShipperName);
                sb.AppendFormat("^FO040,00120^A0N,40,33^FD{0}^FS", ShipperAddress);
                sb.AppendFormat("^FO040,0170^A0N,40,33^FD{0} {1} {2}^FS", ShipperCity, ShipperState, ShipperZip);
                sb.AppendFormat("^FO040,0220^A0N,40,33^FD{0}^FS", ShipperPhone);
                sb.AppendFormat("^FO020,0320^GB780,7,7^FS^");
                sb.AppendFormat("^FO040,0340^A0N,50,43^FDOrder Number:^FS");
                sb.AppendFormat("^FO040,0400^A0N,50,43^FD{0}^FS", OrderNumber);
                sb.AppendFormat("^FO020,0460^GB780,7,7^FS^");
                sb.AppendFormat("FO040,0470^A0N,40,33^FDShip To:^FS");
                sb.AppendFormat("^FO040,0510^A0N,40,33^FD{0}^FS", tc[0]);
                sb.AppendFormat("^FO040,0550^A0N,40,33^FD{0}^FS", tc[1]);
                sb.AppendFormat("^FO040,0590^A0N,40,33^FD{0}^FS", tc[2]);
                sb.AppendFormat("^FO040,0630^A0N,40,33^FD{0}^FS", tc[3]);
                sb.AppendFormat("^FO040,0670^A0N,40,33^FD{0}^FS", tc[4]);
                sb.AppendFormat("^FO040,0710^A0N,40,33^FD{0}^FS", tc[5]);
                sb.AppendFormat("^FO040,0750^A0N,40,33^FD{0} {1} {2}^FS", ConsigneeCity, ConsigneeState, ConsigneeZip);
                sb.AppendFormat("^FO040,0790^A0N,40,33^FD{0}^FS", ConsigneeCountry);
                sb.AppendFormat("^FO020,0850^GB780,7,7^FS");
                if (!string.IsNullOrEmpty(PurchaseOrder)) {
                    sb.AppendFormat("^FO040,0900^A0N,50,40^FDPO#: {0}^FS", PurchaseOrder);
                }
                if (!string.IsNullOrEmpty(ShippingInstructions)) {
                    if (ShippingInstructions.Length <= 30) {
                        sb.AppendFormat("^FO040,0960^A0N,50,40^FD{0}^FS", ShippingInstructions);
                    } else {
                        sb.AppendFormat("^FO040,0960^A0N,50,40^FD{0}^FS", ShippingInstructions.Substring(0, 30));
                        sb.AppendFormat("^FO040,1010^A0N,50,40^FD{0}^FS", ShippingInstructions.Substring(30));
                    }
                }
                sb.AppendFormat("^FO040,1090^A0N,50,70^FD{0}^FS", ServiceSite);
                sb.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", Reference1Label, Reference1Value);
                sb.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", Reference2Label, Reference2Value);
                sb.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", Reference3Label, Reference3Value);
                sb.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
                sb.Append("^XZ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the EPL job for the same layout, using the same y positions as cdq so both
        /// printer languages print an equivalent label.
        /// </summary>
        public override string BuildEplLabel() {
            string[] tc = BuildAddressLines(new string[] { ConsigneeName, ConsigneePhone, ConsigneeCompany, ConsigneeAddress1, ConsigneeAddress2, ConsigneeAddress3 });
            StringBuilder sb = new StringBuilder();
            if (IsDomestic) {
                sb.Append("M132,5,5\n");
                // N clears the printer's image buffer, so fields left from a previous job are not
                // printed on this label.
                sb.Append("N\n");
                // Q sets the form length to 1230 dots with a 24-dot gap. Every y position below,
                // up to the 1200 footer, must stay within that length.
                sb.Append("Q1230,24\n");
                sb.Append("R00,0\n");
                sb.Append("D10\n");
                sb.Append("S6\n");
                // ZB sets the print orientation. All x and y values below assume it.
                sb.Append("ZB\n");
                //Top Left
                sb.AppendFormat("A040,0040,0,3,1,2,N,\"{0}\"\n", ShipperName);
                sb.AppendFormat("A040,0120,0,3,1,2,N,\"{0}\"\n", ShipperAddress);
                sb.AppendFormat("A040,0170,0,3,1,2,N,\"{0} {1} {2}\"\n", ShipperCity, ShipperState, ShipperZip);
                sb.AppendFormat("A040,0220,0,3,1,2,N,\"{0}\"\n", ShipperPhone);
                // LE draws a 780-by-7 line by XOR from x=10. These lines are the section dividers,
                // like the ^GB bars in the ZPL output.
                sb.AppendFormat("LE010,320,780,7\n");
                sb.AppendFormat("A040,0340,0,3,1,2,N,\"Order Number:\"\n");
                sb.AppendFormat("A040,0400,0,3,1,2,N,\"{0}\"\n", OrderNumber);
                sb.AppendFormat("LE010,460,780,7\n");
                //Ship to
                sb.Append("A040,0470,0,3,1,2,N,\"SHIP TO:\"\n");
                sb.AppendFormat("A040,0510,0,3,1,2,N,\"{0}\"\n", tc[0]);
                sb.AppendFormat("A040,0550,0,3,1,2,N,\"{0}\"\n", tc[1]);
                sb.AppendFormat("A040,0590,0,3,1,2,N,\"{0}\"\n", tc[2]);
                sb.AppendFormat("A040,0630,0,3,1,2,N,\"{0}\"\n", tc[3]);
                sb.AppendFormat("A040,0670,0,3,1,2,N,\"{0}\"\n", tc[4]);
                sb.AppendFormat("A040,0710,0,3,1,2,N,\"{0}\"\n", tc[5]);
                sb.AppendFormat("A040,0750,0,3,1,2,N,\"{0} {1} {2}\"\n", ConsigneeCity, ConsigneeState, ConsigneeZip);

                sb.AppendFormat("LE010,850,780,7\n");
                if (!string.IsNullOrEmpty(PurchaseOrder)) {
                    sb.AppendFormat("A040,0900,0,4,1,1,N,\"PO#: {0}\"\n", PurchaseOrder);
                }
                // Uses the same 30-character split as the ZPL output, so the note wraps at the
                // same point in both languages.
                if (!string.IsNullOrEmpty(ShippingInstructions)) {
                    if (ShippingInstructions.Length <= 30) {
                        sb.AppendFormat("A040,0960,0,4,1,1,N,\"{0}\"\n", ShippingInstructions);
                    } else {
                        sb.AppendFormat("A040,0960,0,4,1,1,N,\"{0}\"\n", ShippingInstructions.Substring(0, 30));
                        sb.AppendFormat("A040,1010,0,4,1,1,N,\"{0}\"\n", ShippingInstructions.Substring(30));
                    }
                }
                sb.AppendFormat("A040,1080,0,4,2,2,N,\"{0}\"\n", ServiceSite);
                sb.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", Reference1Label, Reference1Value);
                sb.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", Reference2Label, Reference2Value);
                sb.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", Reference3Label, Reference3Value);
                sb.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
                // P1 prints one copy of the formatted label.
                sb.Append("P1\n");
            } else {
                // The else branch repeats the same header and adds an aFZ line at y=790.
                sb.Append("M132,5,5\n");
                sb.Append("N\n");
                sb.Append("Q1230,24\n");
                sb.Append("R00,0\n");
                sb.Append("D10\n");
                sb.Append("S6\n");
                sb.Append("ZB\n");
                //Top Left
                sb.AppendFormat("A040,0040,0,3,1,2,N,\"{0}\"\n", ShipperName);
                sb.AppendFormat("A040,0120,0,3,1,2,N,\"{0}\"\n", ShipperAddress);
                sb.AppendFormat("A040,0170,0,3,1,2,N,\"{0} {1} {2}\"\n", ShipperCity, ShipperState, ShipperZip);
                sb.AppendFormat("A040,0220,0,3,1,2,N,\"{0}\"\n", ShipperPhone);
                sb.AppendFormat("LE010,320,780,7\n");
                sb.AppendFormat("A040,0340,0,3,1,2,N,\"Order Number:\"\n");
                sb.AppendFormat("A040,0400,0,3,1,2,N,\"{0}\"\n", OrderNumber);
                sb.AppendFormat("LE010,460,780,7\n");
                //Ship to
                sb.Append("A040,0470,0,3,1,2,N,\"SHIP TO:\"\n");
                sb.AppendFormat("A040,0510,0,3,1,2,N,\"{0}\"\n", tc[0]);
                sb.AppendFormat("A040,0550,0,3,1,2,N,\"{0}\"\n", tc[1]);
                sb.AppendFormat("A040,0590,0,3,1,2,N,\"{0}\"\n", tc[2]);
                sb.AppendFormat("A040,0630,0,3,1,2,N,\"{0}\"\n", tc[3]);
                sb.AppendFormat("A040,0670,0,3,1,2,N,\"{0}\"\n", tc[4]);
                sb.AppendFormat("A040,0710,0,3,1,2,N,\"{0}\"\n", tc[5]);
                sb.AppendFormat("A040,0750,0,3,1,2,N,\"{0} {1} {2}\"\n", ConsigneeCity, ConsigneeState, ConsigneeZip);
                sb.AppendFormat("A040,0790,0,3,1,2,N,\"{0}\"\n", ConsigneeCountry);

                if (!string.IsNullOrEmpty(PurchaseOrder)) {
                    sb.AppendFormat("A040,0900,0,4,1,1,N,\"PO#: {0}\"\n", PurchaseOrder);
                }
                if (!string.IsNullOrEmpty(ShippingInstructions)) {
                    if (ShippingInstructions.Length <= 30) {
                        sb.AppendFormat("A040,0960,0,4,1,1,N,\"{0}\"\n", ShippingInstructions);
                    } else {
                        sb.AppendFormat("A040,0960,0,4,1,1,N,\"{0}\"\n", ShippingInstructions.Substring(0, 30));
                        sb.AppendFormat("A040,1010,0,4,1,1,N,\"{0}\"\n", ShippingInstructions.Substring(30));
                    }
                }
                sb.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", Reference1Label, Reference1Value);
                sb.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", Reference2Label, Reference2Value);
                sb.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", Reference3Label, Reference3Value);
                sb.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
                sb.Append("P1\n");
            }
            return sb.ToString();
        }

        /// <summary>
        /// This template has no output in the third format. Callers get NotSupportedException.
        /// </summary>
        public override string BuildOtherLabel() {
            throw new NotSupportedException();
        }
    }
}
