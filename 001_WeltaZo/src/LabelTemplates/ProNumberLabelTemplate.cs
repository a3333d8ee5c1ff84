using ThermalLabels;
#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using ccL;
#endif
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Text;

namespace LabelTemplates {
    [LabelTemplateFactory.LabelTemplate(LabelTemplateOption.Paper4x6AndEPLDirectSemi)]
    internal class ProNumberLabelTemplate : LabelTemplateFactory.ThermalLabelTemplate {
        /// <summary>
        /// Builds the ZPL job for the PRO-number layout. The else branch adds an aFZ line at y=870
        /// after the city line.
        /// </summary>
        public override string BuildZplLabel() {
            // The recipient lines must come back with at least six entries, because tc[0] to tc[5]
            // are read by position.
            string[] tc = BuildAddressLines(new string[] { ConsigneeName, ConsigneePhone, ConsigneeCompany, ConsigneeAddress1, ConsigneeAddress2, ConsigneeAddress3 });
            StringBuilder sb = new StringBuilder();
            if (IsDomestic) {
                sb.Append("^XA^LH0,0");
                sb.AppendFormat("^FO020,0030^A0N,30,30^FD{0}^FS", ShipperName);
                sb.AppendFormat("^FO020,0060^A0N,30,30^FD{0}^FS", ShipperPhone);
                sb.AppendFormat("^FO020,090^A0N,30,30^FD{0}^FS", ShipperAddress);
                sb.AppendFormat("^FO020,0120^A0N,30,30^FD{0} {1} {2}^FS", ShipperCity, ShipperState, ShipperZip);
                // ^BY3,2.0 sets a 3-dot module width and a 2.0 wide-to-narrow ratio. ^BCN,105,N,N
                // prints a 105-dot-high Code 128 barcode with no human-readable line, in the
                // top-right area starting at x=450.
                sb.AppendFormat("^FO450,0020^BY3,2.0^BCN,105,N,N^FD{0}^FS", CarrierAbbreviation);
                // bK is printed at 300 dots high, so it fills y=170 to about 470. The next field
                // starts at 420, so any change in this height must be checked against it.
                sb.AppendFormat("^FO020,0170^A0N,300,300^FD{0}^FS", CarrierAbbreviation);
                sb.AppendFormat("^FO020,0420^A0N,55,55^FD{0}^FS", ServiceSite);
                sb.AppendFormat("^FO020,0530^A0N,50,50^FDShip To:^FS");
                // The address is indented to x=75, under the "Ship To:" heading at x=20.
                sb.AppendFormat("^FO075,0590^A0N,40,33^FD{0}^FS", tc[0]);
                sb.AppendFormat("^FO075,0630^A0N,40,33^FD{0}^FS", tc[1]);
                sb.AppendFormat("^FO075,0670^A0N,40,33^FD{0}^FS", tc[2]);
                sb.AppendFormat("^FO075,0710^A0N,40,33^FD{0}^FS", tc[3]);
                sb.AppendFormat("^FO075,0750^A0N,40,33^FD{0}^FS", tc[4]);
                sb.AppendFormat("^FO075,0790^A0N,40,33^FD{0}^FS", tc[5]);
                sb.AppendFormat("^FO075,0830^A0N,40,33^FD{0} {1} {2}^FS", ConsigneeCity, ConsigneeState, ConsigneeZip);
                // The PRO caption and its barcode are printed only when VZ is non-empty, leaving
                // y=950 to 1115 blank otherwise.
                if (!string.IsNullOrEmpty(ProNumber)) {
                    sb.AppendFormat("^FO020,0950^A0N,55,55^FDPRO#: {0}^FS", ProNumber);
                    // A 105-dot barcode at y=1010 ends at 1115, just above the footer at 1140.
                    sb.AppendFormat("^FO020,1010^BY3,2.0^BCN,105,N,N^FD{0}^FS", ProNumber);
                }

                sb.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", Reference1Label, Reference1Value);
                sb.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", Reference2Label, Reference2Value);
                sb.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", Reference3Label, Reference3Value);
                sb.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
                sb.Append("^XZ");
            } else {
                sb.Append("^XA^LH0,0");
                sb.AppendFormat("^FO020,0030^A0N,30,30^FD{0}^FS", ShipperName);
                sb.AppendFormat("^FO020,0060^A0N,30,30^FD{0}^FS", ShipperPhone);
                sb.AppendFormat("^FO020,0090^A0N,30,30^FD{0}^FS", ShipperAddress);
                sb.AppendFormat("^FO020,0120^A0N,30,30^FD{0} {1} {2}^FS", ShipperCity, ShipperState, ShipperZip);
                sb.AppendFormat("^FO450,0020^BY3,2.0^BCN,105,N,N^FD{0}^FS", ServiceDescription);
                sb.AppendFormat("^FO020,0170^A0N,300,300^FD{0}^FS", CarrierAbbreviation);
                sb.AppendFormat("^FO020,0420^A0N,55,55^FD{0}^FS", ServiceSite);
                sb.AppendFormat("^FO020,0530^A0N,50,50^FDShip To:^FS");
                sb.AppendFormat("^FO075,0590^A0N,40,33^FD{0}^FS", tc[0]);
                sb.AppendFormat("^FO075,0630^A0N,40,33^FD{0}^FS", tc[1]);
                sb.AppendFormat("^FO075,0670^A0N,40,33^FD{0}^FS", tc[2]);
                sb.AppendFormat("^FO075,0710^A0N,40,33^FD{0}^FS", tc[3]);
                sb.AppendFormat("^FO075,0750^A0N,40,33^FD{0}^FS", tc[4]);
                sb.AppendFormat("^FO075,0790^A0N,40,33^FD{0}^FS", tc[5]);
                sb.AppendFormat("^FO075,0830^A0N,40,33^FD{0} {1} {2}^FS", ConsigneeCity, ConsigneeState, ConsigneeZip);
                sb.AppendFormat("^FO075,0870^A0N,40,33^FD{0}^FS", ConsigneeCountry);
                if (!string.IsNullOrEmpty(ProNumber)) {
                    sb.AppendFormat("^FO020,0950^A0N,55,55^FDPRO#: {0}^FS", ProNumber);
                    sb.AppendFormat("^FO020,1010^BY3,2.0^BCN,105,N,N^FD{0}^FS", ProNumber);
                }

                sb.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", Reference1Label, Reference1Value);
                sb.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", Reference2Label, Reference2Value);
                sb.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", Reference3Label, Reference3Value);
                sb.Append("^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
                sb.Append("^XZ");
            }
            return sb.ToString();
        }

        /// <summary>
        /// Builds the EPL job for the PRO-number layout, with the same y positions as cdq.
        /// </summary>
        public override string BuildEplLabel() {
            string[] tc = BuildAddressLines(new string[] { ConsigneeName, ConsigneePhone, ConsigneeCompany, ConsigneeAddress1, ConsigneeAddress2, ConsigneeAddress3 });
            StringBuilder sb = new StringBuilder();
            if (IsDomestic) {
                sb.Append("M132,5,5\n");
                sb.Append("N\n");
                // A form length of 1230 dots fits the 1200 footer row. Fields placed past 1230
                // would fall off the label.
                sb.Append("Q1230,24\n");
                sb.Append("R00,0\n");
                sb.Append("D10\n");
                sb.Append("S6\n");
                sb.Append("ZB\n");
                //Top Left
                sb.AppendFormat("A020,0030,0,2,1,1,N,\"{0}\"\n", ShipperName);
                sb.AppendFormat("A020,0060,0,2,1,1,N,\"{0}\"\n", ShipperPhone);
                sb.AppendFormat("A020,0090,0,2,1,1,N,\"{0}\"\n", ShipperAddress);
                sb.AppendFormat("A020,0120,0,2,1,1,N,\"{0} {1} {2}\"\n", ShipperCity, ShipperState, ShipperZip);
                // B draws a barcode. 1B selects Code 128 in EPL, the narrow and wide bars are 2
                // dots, the height is 90 dots, and N means no human-readable text.
                sb.AppendFormat("B450,0020,0,1B,2,2,90,N,\"{0}\"\n", ServiceDescription);
                // Font 5 at 4x4 magnification is the EPL counterpart of the 300-dot ZPL text.
                sb.AppendFormat("A020,0170,0,5,4,4,N,\"{0}\"\n", CarrierAbbreviation);
                sb.AppendFormat("A020,0420,0,4,2,2,N,\"{0}\"\n", ServiceSite);
                //Ship to
                sb.Append("A020,0530,0,3,2,2,N,\"SHIP TO:\"\n");
                sb.AppendFormat("A075,0590,0,4,1,1,N,\"{0}\"\n", tc[0]);
                sb.AppendFormat("A075,0630,0,3,1,2,N,\"{0}\"\n", tc[1]);
                sb.AppendFormat("A075,0670,0,3,1,2,N,\"{0}\"\n", tc[2]);
                sb.AppendFormat("A075,0710,0,3,1,2,N,\"{0}\"\n", tc[3]);
                sb.AppendFormat("A075,0750,0,3,1,2,N,\"{0}\"\n", tc[4]);
                sb.AppendFormat("A075,0790,0,3,1,2,N,\"{0}\"\n", tc[5]);
                sb.AppendFormat("A075,0830,0,3,1,2,N,\"{0} {1} {2}\"\n", ConsigneeCity, ConsigneeState, ConsigneeZip);
                // As in the ZPL output, the PRO block is omitted when VZ is null or empty.
                if (!string.IsNullOrEmpty(ProNumber)) {
                    sb.AppendFormat("A020,0950,0,3,1,2,N,\"Pro#:{0}\"\n", ProNumber);
                    // This barcode uses 3-dot bars with a 90-dot height, so it is wider than the
                    // top barcode. It starts at y=1010 and ends at 1100.
                    sb.AppendFormat("B020,1010,0,1B,3,3,90,N,\"{0}\"\n", ProNumber);
                }
                sb.AppendFormat("A020,1140,0,2,1,1,N,\"{0} {1}\"\n", Reference1Label, Reference1Value);
                sb.AppendFormat("A020,1160,0,2,1,1,N,\"{0} {1}\"\n", Reference2Label, Reference2Value);
                sb.AppendFormat("A020,1180,0,2,1,1,N,\"{0} {1}\"\n", Reference3Label, Reference3Value);
                sb.Append("A500,1200,0,2,1,1,N,\"PELRETO V5.0 E200DPI 10/12\"\n");
                // P1 prints a single copy.
                sb.Append("P1\n");
            } else {
                sb.Append("M132,5,5\n");
                sb.Append("N\n");
                sb.Append("Q1230,24\n");
                sb.Append("R00,0\n");
                sb.Append("D10\n");
                sb.Append("S6\n");
                sb.Append("ZB\n");
                //Top Left
                sb.AppendFormat("A020,0030,0,2,1,1,N,\"{0}\"\n", ShipperName);
                sb.AppendFormat("A020,0060,0,2,1,1,N,\"{0}\"\n", ShipperPhone);
                sb.AppendFormat("A020,0090,0,2,1,1,N,\"{0}\"\n", ShipperAddress);
                sb.AppendFormat("A020,0120,0,2,1,1,N,\"{0} {1} {2}\"\n", ShipperCity, ShipperState, ShipperZip);
                sb.AppendFormat("B450,0020,0,1B,2,2,90,N,\"{0}\"\n", ServiceDescription);
                sb.AppendFormat("A020,0170,0,5,4,4,N,\"{0}\"\n", CarrierAbbreviation);
                sb.AppendFormat("A020,0420,0,4,2,2,N,\"{0}\"\n", ServiceSite);
                //Ship to
                sb.Append("A020,0530,0,3,2,2,N,\"SHIP TO:\"\n");
                sb.AppendFormat("A075,0590,0,3,1,2,N,\"{0}\"\n", tc[0]);
                sb.AppendFormat("A075,0630,0,3,1,2,N,\"{0}\"\n", tc[1]);
                sb.AppendFormat("A075,0670,0,3,1,2,N,\"{0}\"\n", tc[2]);
                sb.AppendFormat("A075,0710,0,3,1,2,N,\"{0}\"\n", tc[3]);
                sb.AppendFormat("A075,0750,0,3,1,2,N,\"{0}\"\n", tc[4]);
                sb.AppendFormat("A075,0790,0,3,1,2,N,\"{0}\"\n", tc[5]);
                sb.AppendFormat("A075,0830,0,3,1,2,N,\"{0} {1} {2}\"\n", ConsigneeCity, ConsigneeState, ConsigneeZip);
                sb.AppendFormat("A075,0870,0,3,1,2,N,\"{0}\"\n", ConsigneeCountry);
                if (!string.IsNullOrEmpty(ProNumber)) {
                    sb.AppendFormat("A020,0950,0,3,1,2,N,\"Pro#:{0}\"\n", ProNumber);
                    sb.AppendFormat("B020,1010,0,1B,3,3,90,N,\"{0}\"\n", ProNumber);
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
        /// No output in the third format. Callers get NotSupportedException.
        /// </summary>
        public override string BuildOtherLabel() {
            throw new NotSupportedException();
        }
    }
}
