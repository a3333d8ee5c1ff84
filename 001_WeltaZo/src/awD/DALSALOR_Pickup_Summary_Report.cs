/*
 * Renders a pickup summary report as a ZPL label, and builds the standard shipping-label data for
 * the carrier. PickupSummaryReportLabel reads an already loaded PickupSummaryReport. From it,
 * ToString writes fixed-position text, a Data Matrix symbol whose content comes from
 * BuildBarcodeData, and a Code 128 barcode of the application identifier and the check string.
 * DalsalorStandardLabelBuilder supplies a template only for the Gif label type, fills it through
 * DalsalorShippingLabel and, for access point templates, strips blank lines from the result. A
 * caller asks BuildLabelTemplate for a template first and then passes it to
 * BuildPrintableLabelData.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using awD;
using Bx;
using WeltaZo.Integration.Resources;
using Zd;

namespace awD
{
    /// <summary>
    /// Holds the report by reference and ToString reads its properties at call time, so Barcode and
    /// PackageCounts must already be set, as PickupSummaryReportRepository.Load does.
    /// </summary>
    internal class PickupSummaryReportLabel
    {
        protected readonly PickupSummaryReport data;

        public PickupSummaryReportLabel(PickupSummaryReport data)
        {
            this.data = data;
        }

        public override string ToString()
        {
            // Builds one ZPL format from ^XA to ^XZ; each field is an ^FO x,y position, a font or
            // barcode command, ^FD data and ^FS to end the field, and report values are inserted
            // as they stand.
            StringBuilder b = new StringBuilder();
            b.Append("^XA");
            b.Append("^FO020,0020^ARN^FDPICKUP SUMMARY BARCODE REPORT^FS");
            b.Append("^FO020,0060^A0N,25,24^FDSHIP DATE:^FS");
            b.AppendFormat("^FO140,0055^A0N,32,30^FD{0}^FS", data.ShipDateText);
            b.Append("^FO020,0090^A0N,25,24^FDSHIPPING RECORD:^FS");
            b.AppendFormat("^FO220,0085^A0N,32,30^FD{0}^FS", data.ShippingRecord);
            b.Append("^FO020,0120^A0N,25,24^FDACCOUNT NUMBER:^FS");
            b.AppendFormat("^FO220,0115^A0N,32,30^FD{0}^FS", data.FormattedAccountNumber);
            b.Append("^FO040,0150^A0N,25,24^FDCUSTOMER^FS");
            b.AppendFormat("^FO060,0180^A0N,25,24^FD{0}^FS", data.CustomerName);
            b.AppendFormat("^FO060,0210^A0N,25,24^FD{0}^FS", data.CustomerAddress);
            b.AppendFormat("^FO060,0240^A0N,25,24^FD{0}^FS", data.CustomerCityStateZip);
            // ^FH makes each underscore followed by two hex digits in the field data stand for one
            // byte, which is how BuildBarcodeData embeds its separators and control characters in
            // the Data Matrix symbol.
            b.AppendFormat("^FO480,0110^BY2,2,2^BXN,4,200,,,,^FH^FD{0}^FS", BuildBarcodeData());
            b.Append("^FO010,0270^GB790,,2^FS");
            b.Append("^FO020,0280^ATN^FDDRIVER SUMMARY^FS");
            // The "#,##0" format groups thousands and prints zero as 0, e.g. 1234 becomes 1,234;
            // the group separator follows the current culture.
            b.AppendFormat("^FO020,0320^ASN^FDTOTAL NUMBER OF PACKAGES =  {0}^FS", data.Barcode.PackageCount.ToString("#,##0"));
            // Printed only when the loaded control-log count was above zero; the fixed y positions
            // of the lines below stay the same either way, leaving a gap when it is absent.
            if (data.ControlLogRequired)
            {
                b.Append("^FO020,0355^ASN^FDUPS CONTROL LOG REQUIRED^FS");
            }
            b.AppendFormat("^FO020,0390^ASN^FD1DA   {0}^FS", data.PackageCounts.OneDayDomestic.ToString("#,##0"));
            b.AppendFormat("^FO020,0420^ASN^FD2DA   {0}^FS", data.PackageCounts.TwoDayDomestic.ToString("#,##0"));
            b.AppendFormat("^FO020,0450^ASN^FD3DS   {0}^FS", data.PackageCounts.ThreeDayDomestic.ToString("#,##0"));
            b.AppendFormat("^FO305,0390^ASN^FDINT'L PKGS   {0} / SHPTS {1}^FS", data.PackageCounts.InternationalPackages.ToString("#,##0"), data.PackageCounts.InternationalShipments.ToString("#,##0"));
            b.AppendFormat("^FO305,0420^ASN^FDCODS   {0}^FS", data.PackageCounts.CodPackages.ToString("#,##0"));
            b.Append("^FO010,0490^GB790,,12^FS");
            // Human-readable form of the check string, grouped 3-3-4-5-5 plus the check digit by
            // Load, printed between the two bars above the Code 128 barcode.
            b.AppendFormat("^FO175,0505^ASN^FD{0} {1}^FS", data.ApplicationIdentifier, data.Barcode.ReadableData);
            // The first seven check-string characters go in the default code set; >5 then switches
            // Code 128 to subset C for the next fourteen digits. The 7 + 14 split needs Data to be
            // at least 21 characters long; that holds with the 20-character apid plus the check
            // digit.
            b.AppendFormat("^FO080,0550^BY3,2.0^BCN,150,N,N^FD{0}{1}>5{2}^FS", data.ApplicationIdentifier, data.Barcode.Data.Substring(0, 7), data.Barcode.Data.Substring(7, 14));
            b.Append("^FO010,0720^GB790,,12^FS");
            b.Append("^FO090,0740^ADN,18,10^FDSHIPMENTS SUBJECT TO TERMS OF AGREEMENT ON FILE^FS");
            b.Append("^FO020,0760^ARN^FDReceived By:^FS");
            b.Append("^FO180,0785^GB390,,4^FS");
            // Set for four specific application identifier values; see
            // PickupSummaryReport.IsPendingPld.
            if (data.IsPendingPld)
            {
                b.Append("^FO585,0760^ARN^FDPENDING PLD^FS");
            }
            b.Append("^FO020,0800^ARN^FDPickup Time:^FS");
            b.Append("^FO180,0825^GB200,,4^FS");
            b.Append("^FO410,0800^ARN^FDPkgs:^FS");
            b.Append("^FO480,0825^GB200,,4^FS");
            b.AppendFormat("^FO680,0840^ABN,11,07^FD^FD{0}^FS", data.SoftwareVersion);
            b.Append("^XZ");
            return b.ToString();
        }

        /// <summary>
        /// Concatenates two format records for the Data Matrix symbol, writing every separator and
        /// control character as an ^FH hex escape so the ZPL source stays printable text. Values go
        /// in unpadded, except the account number, which uses its six-character padded form, and
        /// the ship day, which is always three digits.
        /// </summary>
        private string BuildBarcodeData()
        {
            var builder = new StringBuilder();

            builder.Append("_5B_29_3E_1E");   // Start of Format Header
            builder.Append("06_1D");          // Format Identifier "06"
            builder.Append("0Y_1D");
            builder.Append("30S15_1D");
            builder.Append("10YPSR_1D");
            builder.AppendFormat("21D{0}_1D", data.ShipDayOfYear);       // Ship day of year
            builder.AppendFormat("16S{0}_1D", data.ShipperId);       // Ship ID number of ORIGINATING Shipper
            builder.AppendFormat("11Y{0}", data.SoftwareVersion);       // Version Number
            builder.Append("_1E");            // End of format header
            builder.Append("06_1D");          // Format Identifier "06"
            builder.Append("1Y_1D");
            builder.AppendFormat("20Y{0}_1D", data.ApplicationIdentifier);       // Application Identifier
            builder.AppendFormat("15V{0}_1D", data.PaddedAccountNumber);       // Account Number
            builder.AppendFormat("21Y{0}_1D", data.InvoiceNumber);       // Invoice Number
            // TotalPackages uses default int formatting here, without the thousands grouping used
            // on the printed counts.
            builder.AppendFormat("QSM{0}_1D", data.PackageCounts.TotalPackages);     // Total Packages Picked Up
            builder.AppendFormat("22Y{0}", data.InvoiceCheckDigit);       // Invoice Check Digit
            builder.Append("_1E");            // End of Format Header
            builder.Append("_04");            // End of Transmission
            return builder.ToString();
        }
    }
}

namespace WeltaZo.Carriers.Dalsalor.Label
{
    /// <summary>
    /// Builds the template and printable text for ordinary labels; DalsalorLabelGenerator falls
    /// back to it when no other builder applies.
    /// </summary>
    [System.Reflection.Obfuscation(ApplyToMembers = true)]
    class DalsalorStandardLabelBuilder : WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelBuilder
    {
        /// <summary>
        /// Build DALSALOR Shipping Label Template
        /// </summary>
        /// <param name="labelType">Label Type</param>        
        /// <returns>DALSALOR Shipping Label</returns>
        public WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelTemplate BuildLabelTemplate(WeltaZo.Integration.DataObjects.Shipping.LabelType labelType)
        {
            // Only Gif is handled; any other label type ends in a NotSupportedException that names
            // the type, so a caller must pick a supported type before calling
            // BuildPrintableLabelData.
            if (labelType == Integration.DataObjects.Shipping.LabelType.Gif)
            {
                return new BackupLabelWriter.AccessPointLabel();
            }

            throw (new NotSupportedException(string.Format("Label format {0} is not supported", labelType)));
        }

        /// <summary>
        /// Build Printable DALSALOR Shipping Label
        /// </summary>
        /// <param name="shipment">Shipment object</param>
        /// <param name="package">Package object</param>
        /// <param name="template">Shipping Label Template</param>
        /// <returns>DALSALOR Shipping Label</returns>
        public string BuildPrintableLabelData(WeltaZo.Integration.DataObjects.Shipping.Shipment shipment, WeltaZo.Integration.DataObjects.Shipping.Package package, WeltaZo.Integration.Implementations.DALSALOR.Shipping.Label.ILabelTemplate template)
        {
            DalsalorShippingLabel label = new DalsalorShippingLabel(shipment, package, template);
            // Only output from an access point template passes through RemoveEmpty; any other
            // template's text is returned exactly as ToString produced it.
            if (template is BackupLabelWriter.AccessPointLabel)
            {
                string data = label.ToString();
                return RemoveEmpty(data);
            }
            return label.ToString();
        }

        /// <summary>
        /// Keeps, in order, every line that has a non-whitespace character and ends each with
        /// Environment.NewLine, so mixed line endings become uniform and a non-empty result always
        /// ends in a newline. Null or empty input, and input made only of blank lines, both give an
        /// empty string.
        /// </summary>
        protected virtual string RemoveEmpty(string content)
        {
            if (!string.IsNullOrEmpty(content))
            {
                StringBuilder buffer = new StringBuilder(content.Length);
                using (System.IO.StringReader reader = new System.IO.StringReader(content))
                {
                    string sLine = null;
                    while ((sLine = reader.ReadLine()) != null)
                    {
                        if (!string.IsNullOrWhiteSpace(sLine))
                        {
                            buffer.AppendLine(sLine);
                        }
                    }
                }
                return buffer.ToString();
            }
            return string.Empty;
        }
    }
}
