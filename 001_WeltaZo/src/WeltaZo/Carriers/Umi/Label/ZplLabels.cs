/*
 * Builds a CN22 customs declaration as ZPL text. CustomsLabelZpl keeps its inputs and wraps the
 * export and commodities in a CustomsContents. ToZpl writes a shared header: DataMatrix, reference
 * line, IDs, tracking barcode, addresses, CN22 heading, category checkboxes and item column heads.
 * It then finishes the format with either the single-page or the two-page item layout, chosen by
 * how many customs lines there are. Four virtual hooks (reference line, barcode placement, barcode
 * encoding and second-page number) are overridden by MmidCustomsLabelZpl. It switches on its own
 * TrackingNumber and defers to the base behaviour when that starts with "LM".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WeltaZo.Carriers.Umi.Label
{
    internal class CustomsLabelZpl
    {
        /// <summary>
        /// Picks the barcode style: "LM" prefix, "8" prefix, or anything else. The substring
        /// properties below throw if it is shorter than the positions they read.
        /// </summary>
        protected readonly string SerialNumber;

        public readonly WeltaZo.Carriers.Umi.Label.AddressLines ShipTo;

        public readonly WeltaZo.Carriers.Umi.Label.AddressLines ShipFrom;

        public readonly WeltaZo.Carriers.Umi.Label.Templates.CustomsContents Customs;

        /// <summary>
        /// Rendered through ToMux as the square symbol at the top-left of the header.
        /// </summary>
        public readonly DataMatrix DataMatrix;

        public readonly string ReferencePostalCode;

        public readonly string PackageId;

        public readonly string CostCenter;

        public CustomsLabelZpl(string serialNumber, WeltaZo.Carriers.Umi.Label.AddressLines shipFrom, WeltaZo.Carriers.Umi.Label.AddressLines shipTo, WeltaZo.Carriers.Umi.Label.Export shipmentsExport, IEnumerable<WeltaZo.Carriers.Umi.Label.Commodity> packageCommodites, string referencePostalCode, string packageID, string costCenter, DataMatrix dataMatrix)
        {
            ShipFrom = shipFrom;
            ShipTo = shipTo;
            DataMatrix = dataMatrix;
            SerialNumber = serialNumber;
            ReferencePostalCode = referencePostalCode;
            PackageId = packageID;
            CostCenter = costCenter;
            // The number of Lines in this object decides between the one-page and two-page layouts
            // in ToZpl.
            Customs = new WeltaZo.Carriers.Umi.Label.Templates.CustomsContents(shipmentsExport, packageCommodites);
        }

        /// <summary>
        /// Each Insert index counts the spaces already added, giving groups of 2, 3, 3, 3 and the
        /// rest. For example, "LM123456789US" becomes "LM 123 456 789 US". It needs at least 11
        /// characters, or the last Insert throws.
        /// </summary>
        public string SpacedLmTrackingNumber => SerialNumber.Insert(2, " ").Insert(6, " ").Insert(10, " ").Insert(14, " ");

        /// <summary>
        /// The LM parts are: letters at 0 and 1, an 8-character serial at 2–9, one service
        /// character at 10, and two check characters at 11–12. The serial needs at least 13
        /// characters.
        /// </summary>
        public string LmFirstLetter => SerialNumber.Substring(0, 1);

        public string LmSecondLetter => SerialNumber.Substring(1, 1);

        public string LmSerial => SerialNumber.Substring(2, 8);

        public string LmServiceDigit => SerialNumber.Substring(10, 1);

        public string LmCheckDigits => SerialNumber.Substring(11, 2);

        /// <summary>
        /// Groups match NumericPart1–5 (1, 6, 3, 7 and 1 characters) because each index skips
        /// earlier spaces. For example, "812345678901234567" becomes "8 123456 789 0123456 7".
        /// </summary>
        public string SpacedNumericTrackingNumber => SerialNumber.Insert(1, " ").Insert(8, " ").Insert(12, " ").Insert(20, " ");

        public string NumericPart1 => SerialNumber.Substring(0, 1);

        public string NumericPart2 => SerialNumber.Substring(1, 6);

        public string NumericPart3 => SerialNumber.Substring(7, 3);

        public string NumericPart4 => SerialNumber.Substring(10, 7);

        public string NumericPart5 => SerialNumber.Substring(17, 1);

        /// <summary>
        /// On the 30×25 checkbox, a border of 25 fills the box so it prints as ticked, while 3
        /// draws only an outline. Only the box matching ContentCategory is filled.
        /// </summary>
        public string GiftCheckboxThickness => Customs.ContentCategory != WeltaZo.Carriers.Umi.Label.Templates.CustomsContents.Category.Gift ? "3" : "25";

        public string SampleCheckboxThickness => Customs.ContentCategory != WeltaZo.Carriers.Umi.Label.Templates.CustomsContents.Category.Sample ? "3" : "25";

        public string DocumentsCheckboxThickness => Customs.ContentCategory != WeltaZo.Carriers.Umi.Label.Templates.CustomsContents.Category.Documents ? "3" : "25";

        public string OtherCheckboxThickness => Customs.ContentCategory != WeltaZo.Carriers.Umi.Label.Templates.CustomsContents.Category.Other ? "3" : "25";

        /// <summary>
        /// Zero to three customs lines fit under the header on one label. More than three produce
        /// two complete ^XA…^XZ formats in the returned string.
        /// </summary>
        public string ToZpl()
        {
            StringBuilder stringBuilder = new StringBuilder();
            AppendHeader(stringBuilder);
            if (Customs.Lines.Count > 3)
            {
                AppendTwoPageItems(stringBuilder);
            }
            else
            {
                AppendSinglePageItems(stringBuilder);
            }
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Opens the format with ^XA but does not close it. ToZpl must always follow it with one of
        /// the item methods, which write the ^XZ.
        /// </summary>
        protected void AppendHeader(StringBuilder buffer)
        {
            buffer.Append("^XA");
            // ^FH lets the DataMatrix field data carry hex escapes.
            buffer.Append("^FO030,030^BY2,2,2^BXN,4,200,,,,^FH^FD" + DataMatrix.ToMux() + "^FS");
            buffer.Append("^FO200,050^A0N,51,48^FDUPS MAIL INNOVATIONS^FS");
            AppendReferenceLine(buffer);
            buffer.Append("^FO200,0118^ADN,26,12^FDPACKAGE ID #: " + PackageId + "^FS");
            buffer.Append("^FO200,0141^ADN,26,12^FDCOST CENTER #: " + CostCenter + "^FS");
            // A vertical rule at x=185 separates the DataMatrix from the header text. A 15-dot bar
            // at y=185 separates the header from the barcode area, which starts at y=215.
            buffer.Append("^FO185,0^GB0,185,3^FS");
            buffer.Append("^FO05,185^GB812,0,15^FS");
            AppendTrackingBarcode(buffer);
            // The y position advances after the heading: FROM at 392, Line1 at 422, then 25 lower
            // per line, so Line6 lands at 547. The ship-to column below repeats this at x=400.
            int num = 392;
            buffer.AppendFormat("^FT40,{0}^A0N,30,30^FDFROM^FS", num);
            buffer.AppendFormat("^FT40,{0}^A0N,30,20^FD{1}^FS", num += 30, ShipFrom.Line1);
            buffer.AppendFormat("^FT40,{0}^A0N,30,20^FD{1}^FS", num += 25, ShipFrom.Line2);
            buffer.AppendFormat("^FT40,{0}^A0N,30,20^FD{1}^FS", num += 25, ShipFrom.Line3);
            buffer.AppendFormat("^FT40,{0}^A0N,30,20^FD{1}^FS", num += 25, ShipFrom.Line4);
            buffer.AppendFormat("^FT40,{0}^A0N,30,20^FD{1}^FS", num += 25, ShipFrom.Line5);
            buffer.AppendFormat("^FT40,{0}^A0N,30,20^FD{1}^FS", num += 25, ShipFrom.Line6);
            int num2 = 392;
            buffer.AppendFormat("^FT400,{0}^A0N,30,30^FDSHIP TO^FS", num2);
            buffer.AppendFormat("^FT400,{0}^A0N,30,20^FD{1}^FS", num2 += 30, ShipTo.Line1);
            buffer.AppendFormat("^FT400,{0}^A0N,30,20^FD{1}^FS", num2 += 25, ShipTo.Line2);
            buffer.AppendFormat("^FT400,{0}^A0N,30,20^FD{1}^FS", num2 += 25, ShipTo.Line3);
            buffer.AppendFormat("^FT400,{0}^A0N,30,20^FD{1}^FS", num2 += 25, ShipTo.Line4);
            buffer.AppendFormat("^FT400,{0}^A0N,30,20^FD{1}^FS", num2 += 25, ShipTo.Line5);
            buffer.AppendFormat("^FT400,{0}^A0N,30,20^FD{1}^FS", num2 += 25, ShipTo.Line6);
            // Each y value is used twice, for a left and a right heading on the same row: rows at
            // 578 and 610, under a rule at 545.
            int num3 = 545;
            buffer.AppendFormat("^FO05,{0}^GB812,0,3^FS", num3);
            buffer.AppendFormat("^FT15,{0}^A0N,36,28^FDUnited States Postal Service^FS", num3 += 33);
            buffer.AppendFormat("^FT715,{0}^A0N,36,28^FDCN 22^FS", num3);
            buffer.AppendFormat("^FT15,{0}^A0N,36,28^FDCustoms Declaration^FS", num3 += 32);
            buffer.AppendFormat("^FT515,{0}^A0N,36,28^FDMay be opened officially^FS", num3);
            // Trace of y: rule 620, Gift and Sample boxes 630, their text 655, Documents and Other
            // boxes 665, their text 690, Other description 685, underline 693, Weight 720, column
            // heads 745, closing rule 748. The item rows in both layouts start at 780, below that
            // rule.
            int num4 = 620;
            buffer.AppendFormat("^FO05,{0}^GB812,0,3^FS", num4);
            buffer.AppendFormat("^FO20,{0}^GB30,25,{1},B,0^FS", num4 += 10, GiftCheckboxThickness);
            buffer.AppendFormat("^FT60,{0}^A0N,24,24^FDGift^FS", num4 += 25);
            buffer.AppendFormat("^FO300,{0}^GB30,25,{1},B,0^FS", num4 -= 25, SampleCheckboxThickness);
            buffer.AppendFormat("^FT340,{0}^A0N,24,24^FDCommercial Sample^FS", num4 += 25);
            buffer.AppendFormat("^FO20,{0}^GB30,25,{1},B,0^FS", num4 += 10, DocumentsCheckboxThickness);
            buffer.AppendFormat("^FT60,{0}^A0N,24,24^FDDocuments^FS", num4 += 25);
            buffer.AppendFormat("^FO300,{0}^GB30,25,{1},B,0^FS", num4 -= 25, OtherCheckboxThickness);
            buffer.AppendFormat("^FT340,{0}^A0N,24,24^FDOther:^FS", num4 += 25);
            buffer.AppendFormat("^FT420,{0}^A0N,24,24^FD{1}^FS", num4 -= 5, Customs.OtherDescription);
            buffer.AppendFormat("^FO420,{0}^GB384,0,3^FS", num4 += 8);
            buffer.AppendFormat("^FT495,{0}^A0N,24,24^FDWeight^FS", num4 += 27);
            buffer.AppendFormat("^FT15,{0}^A0N,24,24^FDQty^FS", num4 += 25);
            buffer.AppendFormat("^FT80,{0}^A0N,24,24^FDDetailed description of contents^FS", num4);
            buffer.AppendFormat("^FT490,{0}^A0N,24,24^FDLbs^FS", num4);
            buffer.AppendFormat("^FT555,{0}^A0N,24,24^FDOz^FS", num4);
            buffer.AppendFormat("^FT648,{0}^A0N,24,24^FDValue(US$)^FS", num4);
            buffer.AppendFormat("^FO05,{0}^GB812,0,3^FS", num4 += 3);
        }

        /// <summary>
        /// Sits in the y=95 slot between the title and the package ID. MmidCustomsLabelZpl replaces
        /// it for non-LM tracking numbers.
        /// </summary>
        protected virtual void AppendReferenceLine(StringBuilder buffer)
        {
            buffer.Append("^FO200,095^ADN,26,12^FDPOSTAL CODE: " + ReferencePostalCode + "^FS");
        }

        /// <summary>
        /// Draws the Code 128 barcode centred near x=400 or x=460, shifted left by 38, at y=215,
        /// with readable text at y=330. The branch is chosen by SerialNumber's prefix.
        /// </summary>
        protected virtual void AppendTrackingBarcode(StringBuilder buffer)
        {
            if (SerialNumber.StartsWith("LM"))
            {
                // In ZPL Code 128, ">5" switches to subset C, so the 8-digit serial is packed in
                // digit pairs, and ">6" switches back to subset B. For example, "LM123456789US"
                // becomes "LM>512345678>69US".
                string trackingNumber = SerialNumber.Substring(0, 2) + ">5" + SerialNumber.Substring(2, 8) + ">6" + SerialNumber.Substring(10);
                string value = BuildBarcode(trackingNumber, 3, 2f, 400, 215, -38);
                buffer.Append(value);
                buffer.AppendFormat("^FO220,330^A0N,34,34^FD {0}^FS", SpacedLmTrackingNumber);
            }
            else if (SerialNumber.StartsWith("8"))
            {
                // Puts the same ">:" code that BuildBarcode places at the start between the five
                // numeric parts. The numeric parts need at least 18 characters.
                string value2 = BuildBarcode(((((NumericPart1 + ">:" + NumericPart2) + ">:" + NumericPart3) + ">:" + NumericPart4) + ">:") + NumericPart5, 3, 2f, 460, 215, -38);
                buffer.Append(value2);
                buffer.AppendFormat("^FO220,330^A0N,34,34^FD {0}^FS", SpacedNumericTrackingNumber);
            }
            else
            {
                // Drops the first 8 characters and prefixes "8". It needs at least 16 characters;
                // the readable text comes from FormatTrackingNumber, placed further left at x=175.
                string value3 = BuildBarcode("8" + SerialNumber.Substring(8, 8) + SerialNumber.Substring(16, SerialNumber.Length - 16), 3, 2f, 460, 215, -38);
                buffer.Append(value3);
                buffer.AppendFormat("^FO175,330^A0N,34,34^FD {0}^FS", FormatTrackingNumber(SerialNumber));
            }
        }

        /// <summary>
        /// Estimates the symbol width so the barcode can be centred on x. It counts letters and
        /// digits, adds 3 extra symbols, and multiplies by 11 modules and the module width.
        /// Invocation codes add 1 for their digit, but not for '&gt;'. For example,
        /// "LM&gt;512345678&gt;69US" has 15 counted characters: (15+3)·11·3 = 594, so 400 − 297 −
        /// 38 = 65. The data is prefixed with "&gt;:" (start subset B), and the ^BC flags turn off
        /// the printed interpretation line.
        /// </summary>
        protected virtual string BuildBarcode(string trackingNumber, int moduleWidth, float wideToNarrowRatio, int x, int y, int xOffset = 0)
        {
            int externalWidth = (trackingNumber.Sum((char c) => char.IsLetterOrDigit(c) ? 1 : 0) + 3) * 11 * moduleWidth;
            return string.Format("^FO{0},{1},0^BY{2},{3},^BCN,100,N,N^FD>:{4}^FS", (int)((float)x - (float)externalWidth / 2f) + xOffset, y, moduleWidth, wideToNarrowRatio, trackingNumber);
        }

        /// <summary>
        /// Rows are 30 dots apart from 780, so at most three rows (780, 810, 840) fit above the
        /// rule at 842. Everything after that sits at fixed positions.
        /// </summary>
        protected void AppendSinglePageItems(StringBuilder buffer)
        {
            int num = 780;
            // Caps the loop at three rows even if called with more lines.
            int num2 = ((Customs.Lines.Count > 3) ? 3 : Customs.Lines.Count);
            for (int i = 0; i < num2; i++)
            {
                // PadLeft only widens short values and leaves longer ones as they are, so quantity
                // (3), pounds (3) and value (8) are padded to those widths.
                buffer.AppendFormat("^FT15,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Quantity.PadLeft(3, ' '));
                buffer.AppendFormat("^FT80,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Description);
                buffer.AppendFormat("^FT490,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Pounds.PadLeft(3, ' '));
                buffer.AppendFormat("^FT555,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Ounces);
                buffer.AppendFormat("^FT650,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Value.PadLeft(8, ' '));
                num += 30;
            }
            buffer.Append("^FO05,842^GB812,0,3^FS");
            buffer.Append("^FT20,868^A0N,24,24^FDFor commercial use only. If known, HS tariff^FS");
            buffer.Append("^FT650,868^A0N,24,24^FDTotal Value^FS");
            buffer.Append("^FT20,893^A0N,24,24^FDnumber and country of origin of goods.^FS");
            buffer.Append("^FT440,893/^A0N,24,24^FDTotal Weight^FS");
            buffer.Append("^FT704,893^A0N,24,24^FD(US$)^FS");
            buffer.Append("^FO05,900^GB812,0,3^FS");
            // Totals come from CustomsContents, not from summing the printed rows.
            buffer.AppendFormat("^FT440,923^ADN,18,10^FD{0} LBS {1} Oz^FS", Customs.TotalWeight.Pounds, Customs.TotalWeight.Ounces);
            buffer.AppendFormat("^FT650,923^ADN,18,10^FD{0}^FS", Customs.TotalValue.PadLeft(10, ' '));
            buffer.Append("^FO05,932^GB812,0,3^FS");
            buffer.Append("^FT15,965^A0N,28,28^FDExemption/Exclusion Legend^FS");
            buffer.Append("^FT535,965^A0N,28,28^FDNOEEI^FS");
            buffer.Append("^FT610,963^AFN,26,13^FDS^FS");
            buffer.Append("^FT608,971^AFN,26,13^FDS^FS");
            buffer.Append("^FT635,965^A0N,28,28^FD30.37 (a)^FS");
            buffer.Append("^FO05,975^GB812,0,3^FS");
            buffer.Append("^FT15,1003^A0N,24,23^FDI certify the particulars given in this customs declaration are correct. This item^FS");
            buffer.Append("^FT15,1028^A0N,24,23^FDdoes not contain any dangerous articles, or articles prohibited by legislation or by^FS");
            buffer.Append("^FT15,1053^A0N,24,23^FDpostal or customs regulations. I have met all applicable export filing requirements^FS");
            buffer.Append("^FT15,1078^A0N,24,23^FDunder the Foreign Trade Regulations.^FS");
            buffer.Append("^FO05,1088^GB812,0,3^FS");
            buffer.Append("^FT15,1117^A0N,24,24^FDSender's Signature and Date^FS");
            buffer.Append("^FO20,1165^GB765,0,3^FS");
            // ^PQ1,0,1,Y requests one copy, and ^XZ ends the format that AppendHeader opened.
            buffer.Append("^PQ1,0,1,Y^XZ");
        }

        /// <summary>
        /// Page one holds at most 12 rows: 780 to 1110, above the rule at 1120. Any remaining lines
        /// go on a second format that repeats the CN22 heading and footer. For example, 15 lines
        /// give 12 rows on page one and 3 rows on page two, at 232, 262 and 292.
        /// </summary>
        protected void AppendTwoPageItems(StringBuilder buffer)
        {
            int num = 780;
            int num2 = ((Customs.Lines.Count < 12) ? Customs.Lines.Count : 12);
            for (int i = 0; i < num2; i++)
            {
                buffer.AppendFormat("^FT15,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Quantity.PadLeft(3, ' '));
                buffer.AppendFormat("^FT80,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Description);
                buffer.AppendFormat("^FT490,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Pounds.PadLeft(3, ' '));
                buffer.AppendFormat("^FT555,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Ounces);
                buffer.AppendFormat("^FT650,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Value.PadLeft(8, ' '));
                num += 30;
            }
            // Closes the first format here, so page two starts a fresh ^XA. Page two has no
            // DataMatrix or barcode, only the readable tracking number.
            buffer.Append("^FO5,1120^GB812,0,3^FS");
            buffer.AppendFormat("^FT145,1195^A0N,40,30^FDLABEL 1 OF 2 PLEASE APPLY TO PACKAGE^FS");
            buffer.Append("^PQ1,0,1,Y^XZ");
            buffer.Append("^XA");
            AppendSecondPageTrackingNumber(buffer);
            buffer.Append("^FO05,75^GB812,0,3^FS");
            buffer.Append("^FT15,108^A0N,36,28^FDUnited States Postal Service^FS");
            buffer.Append("^FT715,108^A0N,36,28^FDCN 22^FS");
            buffer.Append("^FT15,140^A0N,36,28^FDCustoms Declaration^FS");
            buffer.Append("^FT515,140^A0N,36,28^FDMay be opened officially^FS");
            // Trace of y: rule 143, Weight 170, column heads 195, rule 198. The continued rows
            // start just below at 232.
            int num3 = 143;
            buffer.AppendFormat("^FO05,{0}^GB812,0,3^FS", num3);
            buffer.AppendFormat("^FT495,{0}^A0N,24,24^FDWeight^FS", num3 += 27);
            buffer.AppendFormat("^FT15,{0}^A0N,24,24^FDQty^FS", num3 += 25);
            buffer.AppendFormat("^FT80,{0}^A0N,24,24^FDDetailed description of contents^FS", num3);
            buffer.AppendFormat("^FT490,{0}^A0N,24,24^FDLbs^FS", num3);
            buffer.AppendFormat("^FT555,{0}^A0N,24,24^FDOz^FS", num3);
            buffer.AppendFormat("^FT648,{0}^A0N,24,24^FDValue(US$)^FS", num3);
            buffer.AppendFormat("^FO05,{0}^GB812,0,3^FS", num3 += 3);
            num = 232;
            // Starts where page one stopped and has no upper bound. Each extra line moves 30 dots
            // further down.
            for (int i = num2; i < Customs.Lines.Count; i++)
            {
                buffer.AppendFormat("^FT15,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Quantity.PadLeft(3, ' '));
                buffer.AppendFormat("^FT80,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Description);
                buffer.AppendFormat("^FT490,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Pounds.PadLeft(3, ' '));
                buffer.AppendFormat("^FT555,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Ounces);
                buffer.AppendFormat("^FT650,{0}^A0N,30,25^FD{1}^FS", num, Customs.Lines[i].Value.PadLeft(8, ' '));
                num += 30;
            }
            int num4 = 778;
            buffer.AppendFormat("^FO05,{0}^GB812,0,3^FS", num4);
            buffer.AppendFormat("^FT20,{0}^A0N,24,24^FDFor commercial use only. If known, HS tariff^FS", num4 += 25);
            buffer.AppendFormat("^FT650,{0}^A0N,24,24^FDTotal Value^FS", num4);
            buffer.AppendFormat("^FT20,{0}^A0N,24,24^FDnumber and country of origin of goods.^FS", num4 += 25);
            buffer.AppendFormat("^FT455,{0}^A0N,24,24^FDTotal Weight^FS", num4);
            buffer.AppendFormat("^FT704,{0}^A0N,24,24^FD(US$)^FS", num4);
            buffer.AppendFormat("^FO05,{0}^GB812,0,3^FS", num4 += 7);
            buffer.AppendFormat("^FT450,{0}^ADN,18,10^FD{1} LBS {2} Oz^FS", num4 += 23, Customs.TotalWeight.Pounds, Customs.TotalWeight.Ounces);
            buffer.AppendFormat("^FT650,{0}^ADN,18,10^FD{1}^FS", num4, Customs.TotalValue.PadLeft(10, ' '));
            buffer.AppendFormat("^FO05,{0}^GB812,0,3^FS", num4 += 9);
            buffer.AppendFormat("^FT15,{0}^A0N,28,28^FDExemption/Exclusion Legend^FS", num4 += 33);
            buffer.AppendFormat("^FT535,{0}^A0N,28,28^FDNOEEI^FS", num4);
            buffer.AppendFormat("^FT610,{0}^AFN,26,13^FDS^FS", num4 -= 2);
            buffer.AppendFormat("^FT608,{0}^AFN,26,13^FDS^FS", num4 += 8);
            buffer.AppendFormat("^FT635,{0}^A0N,28,28^FD30.37 (a)^FS", num4 -= 6);
            buffer.AppendFormat("^FO05,{0}^GB812,0,3^FS", num4 += 10);
            buffer.AppendFormat("^FT15,{0}^A0N,24,23^FDI certify the particulars given in this customs declaration are correct. This item^FS", num4 += 28);
            buffer.AppendFormat("^FT15,{0}^A0N,24,23^FDdoes not contain any dangerous articles, or articles prohibited by legislation or by^FS", num4 += 25);
            buffer.AppendFormat("^FT15,{0}^A0N,24,23^FDpostal or customs regulations. I have met all applicable export filing requirements^FS", num4 += 25);
            buffer.AppendFormat("^FT15,{0}^A0N,24,23^FDunder the Foreign Trade Regulations.^FS", num4 += 25);
            buffer.AppendFormat("^FO05,{0}^GB812,0,3^FS", num4 += 10);
            buffer.AppendFormat("^FT15,{0}^A0N,24,24^FDSender's Signature and Date^FS", num4 += 29);
            buffer.Append("^FO5,1120^GB812,0,3^FS");
            buffer.AppendFormat("^FT145,1195^A0N,40,30^FDLABEL 2 OF 2 PLEASE APPLY TO PACKAGE^FS");
            buffer.Append("^PQ1,0,1,Y^XZ");
        }

        /// <summary>
        /// Repeats only the readable tracking number, at y=35 on page two. It uses the same prefix
        /// test and x positions as AppendTrackingBarcode.
        /// </summary>
        protected virtual void AppendSecondPageTrackingNumber(StringBuilder buffer)
        {
            if (SerialNumber.StartsWith("LM"))
            {
                buffer.AppendFormat("^FO220,35^A0N,34,34^FD {0}^FS", SpacedLmTrackingNumber);
            }
            else if (SerialNumber.StartsWith("8"))
            {
                buffer.AppendFormat("^FO220,35^A0N,34,34^FD {0}^FS", SpacedNumericTrackingNumber);
            }
            else
            {
                buffer.AppendFormat("^FO175,35^A0N,34,34^FD {0}^FS", FormatTrackingNumber(SerialNumber));
            }
        }

        /// <summary>
        /// Drops the first 8 characters and splits the rest into groups of four. Each insert index
        /// allows for the spaces already added (4, 9, 14, …). Input shorter than 32 characters
        /// makes an Insert throw. With exactly 32, the last insert appends a trailing space.
        /// </summary>
        protected string FormatTrackingNumber(string trackingNumber)
        {
            StringBuilder stringBuilder = new StringBuilder(trackingNumber.Substring(8));
            stringBuilder.Insert(4, " ", 1);
            stringBuilder.Insert(9, " ", 1);
            stringBuilder.Insert(14, " ", 1);
            stringBuilder.Insert(19, " ", 1);
            stringBuilder.Insert(24, " ", 1);
            stringBuilder.Insert(29, " ", 1);
            return stringBuilder.ToString();
        }
    }
    /// <summary>
    /// Carries a second identifier, TrackingNumber, next to SerialNumber. When TrackingNumber
    /// starts with "LM", every hook defers to the base, which still tests SerialNumber. Otherwise
    /// the label shows TrackingNumber as the barcode and readable number, and SerialNumber on the
    /// "MMID #" line.
    /// </summary>
    internal class MmidCustomsLabelZpl : CustomsLabelZpl
    {
        public readonly string TrackingNumber;

        public MmidCustomsLabelZpl(string serialNumber, WeltaZo.Carriers.Umi.Label.AddressLines shipFrom, WeltaZo.Carriers.Umi.Label.AddressLines shipTo, WeltaZo.Carriers.Umi.Label.Export shipmentsExport, IEnumerable<WeltaZo.Carriers.Umi.Label.Commodity> packageCommodites, string referencePostalCode, string packageID, string costCenter, DataMatrix dataMatrix, string trackingNumber)
            : base(serialNumber, shipFrom, shipTo, shipmentsExport, packageCommodites, referencePostalCode, packageID, costCenter, dataMatrix)
        {
            TrackingNumber = trackingNumber;
        }

        protected override void AppendTrackingBarcode(StringBuilder buffer)
        {
            // The base method chooses its branch from SerialNumber's prefix, not from
            // TrackingNumber.
            if (TrackingNumber.StartsWith("LM"))
            {
                base.AppendTrackingBarcode(buffer);
                return;
            }
            // Centred near x=610 and shifted left 38. It goes through the override of BuildBarcode
            // below, which takes its non-LM path here.
            string value = BuildBarcode(TrackingNumber, 3, 2f, 610, 215, -38);
            buffer.Append(value);
            buffer.AppendFormat("^FO175,330^A0N,34,34^FD {0}^FS", FormatTrackingNumber(TrackingNumber));
        }

        /// <summary>
        /// For non-LM tracking numbers, it splits the data after 8 characters and starts each part
        /// with "&gt;;&gt;8" (subset C start, then FNC1 in ZPL Code 128), so it needs at least 8
        /// characters. The width estimate counts only the tracking number's characters. For
        /// example, 22 digits give (22+3)·11·3 = 825, so 610 − 412.5 truncates to 197, and 197 − 38
        /// = 159.
        /// </summary>
        protected override string BuildBarcode(string trackingNumber, int moduleWidth, float wideToNarrowRatio, int x, int y, int xOffset = 0)
        {
            if (TrackingNumber.StartsWith("LM"))
            {
                return base.BuildBarcode(trackingNumber, moduleWidth, wideToNarrowRatio, x, y, xOffset);
            }
            int externalWidth = (trackingNumber.Sum((char c) => char.IsLetterOrDigit(c) ? 1 : 0) + 3) * 11 * moduleWidth;
            return string.Format("^FO{0},{1},0^BY{2},{3},^BCN,100,N,N^FD>;>8{4}>;>8{5}^FS", (int)((float)x - (float)externalWidth / 2f) + xOffset, y, moduleWidth, wideToNarrowRatio, trackingNumber.Substring(0, 8), trackingNumber.Substring(8, trackingNumber.Length - 8));
        }

        protected override void AppendReferenceLine(StringBuilder buffer)
        {
            if (TrackingNumber.StartsWith("LM"))
            {
                base.AppendReferenceLine(buffer);
            }
            else
            {
                // Shows SerialNumber in the slot where the base prints the postal code.
                buffer.Append("^FO200,095^ADN,26,12^FDMMID #: " + SerialNumber + "^FS");
            }
        }

        protected override void AppendSecondPageTrackingNumber(StringBuilder buffer)
        {
            if (TrackingNumber.StartsWith("LM"))
            {
                base.AppendSecondPageTrackingNumber(buffer);
            }
            else
            {
                // Uses FormatTrackingNumber, so TrackingNumber needs at least 32 characters.
                buffer.AppendFormat("^FO175,35^A0N,34,34^FD {0}^FS", FormatTrackingNumber(TrackingNumber));
            }
        }
    }
}
