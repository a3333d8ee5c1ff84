/*
 * Turns the properties of GenericCarrierLabel into printer command text for one label layout,
 * registered with the factory through its attribute. GetZplLabel and GetEplLabel both bottom-align
 * the six recipient lines with AlignLinesToBottom, then branch on IsDomestic. The international
 * branch adds a country line under the city line, and only the ZPL output carries a QR code. DPL
 * output is not produced.
 */
using System;
using System.Text;
using WeltaZo.Integration.DataObjects.Management;
using LabelTemplates.GenericCarrier;

namespace LabelTemplates.GenericCarrier.Zpl
{
    [GenericCarrierLabel(LabelTemplateOption.ztA400innz4inLabel)]
    internal class ZplLabel : GenericCarrierLabel
    {
        public ZplLabel() { }

        public override String GetZplLabel()
        {
            // Bottom alignment puts the last filled address part directly above the city line at y
            // 775; when there are fewer than six parts, the upper ship-to slots print as empty
            // fields.
            var shipToLines = AlignLinesToBottom(new[] { ToCompany, ToAttention, ToContact, ToAddress1, ToAddress2, ToAddress3 });

            StringBuilder sb = new StringBuilder();
            if (IsDomestic)
            {
                // ^XA opens the ZPL format and ^LH0,0 sets the label home. Each field pairs ^FO
                // x,y with a font command and ^FD data ended by ^FS, and ^XZ closes the format.
                sb.Append("^XA^LH0,0");

                sb.AppendFormat("^FO020,0060^A0N,30,30^FD{0}^FS", FromCompany);
                sb.AppendFormat("^FO020,0090^A0N,30,30^FD{0}^FS", FromAddress1);
                sb.AppendFormat("^FO020,0120^A0N,30,30^FD{0}^FS", FromAddress2);
                sb.AppendFormat("^FO020,0150^A0N,30,30^FD{0} {1} {2}^FS", FromCity, FromState, FromPostalCode);
                // The QR code is drawn only when QrCodeData is non-empty; the domestic and
                // international branches place and size it differently.
                if (!String.IsNullOrEmpty(QrCodeData))
                    sb.AppendFormat("^FO580,0010^BQN,2,5^FDQ,A{0}^FS", QrCodeData);

                sb.AppendFormat("^FO225,0460^A0N,40,33^FDShip To:^FS");
                // The ship-to slots step 45 dots down, 505 + 45 × 5 = 730, leaving a gap below
                // each 40-dot-high line of text.
                sb.AppendFormat("^FO225,0505^A0N,40,33^FD{0}^FS", shipToLines[0]);
                sb.AppendFormat("^FO225,0550^A0N,40,33^FD{0}^FS", shipToLines[1]);
                sb.AppendFormat("^FO225,0595^A0N,40,33^FD{0}^FS", shipToLines[2]);
                sb.AppendFormat("^FO225,0640^A0N,40,33^FD{0}^FS", shipToLines[3]);
                sb.AppendFormat("^FO225,0685^A0N,40,33^FD{0}^FS", shipToLines[4]);
                sb.AppendFormat("^FO225,0730^A0N,40,33^FD{0}^FS", shipToLines[5]);
                sb.AppendFormat("^FO225,0775^A0N,40,33^FD{0} {1} {2}^FS", ToCity, ToState, ToPostalCode);

                // The reference lines sit 20 dots apart near the foot of the label; Reference1
                // falls back to ReferenceNumber.
                sb.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", Reference1Label, Reference1);
                sb.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", Reference2Label, Reference2);
                sb.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", Reference3Label, Reference3);
                // The footer is a fixed literal, not taken from any property.
                sb.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
                sb.Append("^XZ");
            }
            else
            {
                // Intl

                sb.Append("^XA^LH0,0");

                sb.AppendFormat("^FO020,0060^A0N,30,30^FD{0}^FS", FromCompany);
                sb.AppendFormat("^FO020,0090^A0N,30,30^FD{0}^FS", FromAddress1);
                sb.AppendFormat("^FO020,0120^A0N,30,30^FD{0}^FS", FromAddress2);
                sb.AppendFormat("^FO020,0150^A0N,30,30^FD{0} {1} {2}^FS", FromCity, FromState, FromPostalCode);
                if (!String.IsNullOrEmpty(QrCodeData))
                    sb.AppendFormat("^FO590,0030^BQ,6,6^FDQM,A{0}^FS", QrCodeData);

                sb.AppendFormat("^FO225,0460^A0N,40,33^FDShip To:^FS");
                sb.AppendFormat("^FO225,0505^A0N,40,33^FD{0}^FS", shipToLines[0]);
                sb.AppendFormat("^FO225,0550^A0N,40,33^FD{0}^FS", shipToLines[1]);
                sb.AppendFormat("^FO225,0595^A0N,40,33^FD{0}^FS", shipToLines[2]);
                sb.AppendFormat("^FO225,0640^A0N,40,33^FD{0}^FS", shipToLines[3]);
                sb.AppendFormat("^FO225,0685^A0N,40,33^FD{0}^FS", shipToLines[4]);
                sb.AppendFormat("^FO225,0730^A0N,40,33^FD{0}^FS", shipToLines[5]);
                // This city line uses a different font size (30 high, 40 wide) from the domestic
                // one, and the country follows 45 dots below.
                sb.AppendFormat("^FO225,0775^A0N,30,40^FD{0} {1} {2}^FS", ToCity, ToState, ToPostalCode);
                sb.AppendFormat("^FO225,0820^A0N,40,33^FD{0}^FS", ToCountry);

                sb.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", Reference1Label, Reference1);
                sb.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", Reference2Label, Reference2);
                sb.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", Reference3Label, Reference3);
                sb.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
                sb.Append("^XZ");
            }

            return sb.ToString();
        }

        public override String GetEplLabel()
        {
            // EPL uses the same bottom-aligned slots and the same coordinates as the ZPL layout,
            // so both printer languages place fields alike.
            var shipToLines = AlignLinesToBottom(new[] { ToCompany, ToAttention, ToContact, ToAddress1, ToAddress2, ToAddress3 });

            StringBuilder sb = new StringBuilder();

            if (IsDomestic)
            {
                // The setup commands come before any text field: N clears the image buffer before
                // drawing, and the closing P1 prints one copy.
                sb.Append("M132,5,5\n");
                sb.Append("N\n");
                sb.Append("Q1230,24\n");
                sb.Append("R00,0\n");
                sb.Append("D10\n");
                sb.Append("S6\n");
                sb.Append("ZB\n");

                // Each A command gives x, y, rotation, font, horizontal and vertical multipliers,
                // N for normal printing, then the quoted text, and ends with a newline.
                sb.AppendFormat("A020,060,0,2,1,1,N,\"{0}\"\n", FromCompany);
                sb.AppendFormat("A020,090,0,2,1,1,N,\"{0}\"\n", FromAddress1);
                sb.AppendFormat("A020,120,0,2,1,1,N,\"{0}\"\n", FromAddress2);
                sb.AppendFormat("A020,150,0,2,1,1,N,\"{0} {1} {2}\"\n", FromCity, FromState, FromPostalCode);
                sb.Append("A225,460,0,3,1,2,N,\"SHIP TO:\"\n");
                sb.AppendFormat("A225,505,0,3,1,2,N,\"{0}\"\n", shipToLines[0]);
                sb.AppendFormat("A225,550,0,3,1,2,N,\"{0}\"\n", shipToLines[1]);
                sb.AppendFormat("A225,595,0,3,1,2,N,\"{0}\"\n", shipToLines[2]);
                sb.AppendFormat("A225,640,0,3,1,2,N,\"{0}\"\n", shipToLines[3]);
                sb.AppendFormat("A225,685,0,3,1,2,N,\"{0}\"\n", shipToLines[4]);
                sb.AppendFormat("A225,730,0,3,1,2,N,\"{0}\"\n", shipToLines[5]);
                sb.AppendFormat("A225,775,0,3,1,2,N,\"{0} {1} {2}\"\n", ToCity, ToState, ToPostalCode);

                sb.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", Reference1Label, Reference1);
                sb.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", Reference2Label, Reference2);
                sb.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", Reference3Label, Reference3);

                sb.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
                sb.Append("P1\n");
            }
            else
            {
                // Intl

                sb.Append("M132,5,5\n");
                sb.Append("N\n");
                sb.Append("Q1230,24\n");
                sb.Append("R00,0\n");
                sb.Append("D10\n");
                sb.Append("S6\n");
                sb.Append("ZB\n");

                sb.AppendFormat("A020,060,0,2,1,1,N,\"{0}\"\n", FromCompany);
                sb.AppendFormat("A020,090,0,2,1,1,N,\"{0}\"\n", FromAddress1);
                sb.AppendFormat("A020,120,0,2,1,1,N,\"{0}\"\n", FromAddress2);
                sb.AppendFormat("A020,150,0,2,1,1,N,\"{0} {1} {2}\"\n", FromCity, FromState, FromPostalCode);
                sb.Append("A225,460,0,3,1,2,N,\"SHIP TO:\"\n");
                sb.AppendFormat("A225,505,0,3,1,2,N,\"{0}\"\n", shipToLines[0]);
                sb.AppendFormat("A225,550,0,3,1,2,N,\"{0}\"\n", shipToLines[1]);
                sb.AppendFormat("A225,595,0,3,1,2,N,\"{0}\"\n", shipToLines[2]);
                sb.AppendFormat("A225,640,0,3,1,2,N,\"{0}\"\n", shipToLines[3]);
                sb.AppendFormat("A225,685,0,3,1,2,N,\"{0}\"\n", shipToLines[4]);
                sb.AppendFormat("A225,730,0,3,1,2,N,\"{0}\"\n", shipToLines[5]);
                sb.AppendFormat("A225,775,0,3,1,2,N,\"{0} {1} {2}\"\n", ToCity, ToState, ToPostalCode);
                // The only difference from the domestic EPL branch is this country line at y 820,
                // and QrCodeData is not printed in EPL.
                sb.AppendFormat("A225,820,0,3,1,2,N,\"{0}\"\n", ToCountry);
                sb.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", Reference1Label, Reference1);
                sb.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", Reference2Label, Reference2);
                sb.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", Reference3Label, Reference3);

                sb.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
                sb.Append("P1\n");
            }

            return sb.ToString();
        }

        public override String GetDplLabel()
        {
            // Always throws, so callers must not ask this layout for DPL output.
            throw new NotSupportedException();
        }
    }
}
