/*
 * Holds the shipper, consignee, reference and option values for one label and renders them as
 * label-printer command text, where ^XA opens a format and ^XZ closes it. Most string getters turn
 * null into a default and upper-case the value, so the builders can format them without null
 * checks. BuildLabel is the entry point: it lays out the address block through BuildShipToLines
 * and GetFontSize, draws either a QR code or a BuildBarcode linear barcode for the tracking
 * number, and prints the two entries of SignatureLines. When CheckBox5Value is set, it also
 * appends a second format from BuildPickupSignatureReceipt. Values are read only when a builder
 * runs, so later property changes do not alter text already returned.
 */
using WeltaZo.Integration.DataObjects.Shipping;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace WeltaZo.TmsPelreto.Roadie
{
    internal class RoadieLabel
    {
        #region Properties
        public SiteService Service
        {
            get { return _service; }
            set
            {
                _service = value;
            }
        }
        /// <summary>
        /// The shipper and consignee getters all follow one pattern: null reads as an empty string
        /// and the text is upper-cased on every read, while the backing field keeps the caller's
        /// original casing.
        /// </summary>
        public string ShipperAddress1
        {
            get { return (_shipperAddress1 ?? String.Empty).ToUpper(); }
            set { _shipperAddress1 = value; }
        }
        public string ShipperName1
        {
            get { return (_shipperName1 ?? String.Empty).ToUpper(); }
            set { _shipperName1 = value; }
        }
        public string ShipperCity
        {
            get { return (_shipperCity ?? String.Empty).ToUpper(); }
            set { _shipperCity = value; }
        }
        public string ShipperState
        {
            get { return (_shipperState ?? String.Empty).ToUpper(); }
            set { _shipperState = value; }
        }
        public string ShipperPostalCode
        {
            get { return (_shipperPostalCode ?? String.Empty).ToUpper(); }
            set { _shipperPostalCode = value; }
        }
        public string ShipperCountry
        {
            get { return (_shipperCountry ?? String.Empty).ToUpper(); }
            set { _shipperCountry = value; }
        }
        public string ShipperPhone
        {
            get { return (_shipperPhone ?? String.Empty).ToUpper(); }
            set { _shipperPhone = value; }
        }
        public string ConsigneeName1
        {
            get { return (_consigneeName1 ?? String.Empty).ToUpper(); }
            set { _consigneeName1 = value; }
        }
        public string ConsigneeAddress1
        {
            get { return (_consigneeAddress1 ?? String.Empty).ToUpper(); }
            set { _consigneeAddress1 = value; }
        }
        public string ConsigneeAddress2
        {
            get { return (_consigneeAddress2 ?? String.Empty).ToUpper(); }
            set { _consigneeAddress2 = value; }
        }
        public string ConsigneeAddress3
        {
            get { return (_consigneeAddress3 ?? String.Empty).ToUpper(); }
            set { _consigneeAddress3 = value; }
        }
        public string ConsigneeAddress4
        {
            get { return (_consigneeAddress4 ?? String.Empty).ToUpper(); }
            set { _consigneeAddress4 = value; }
        }
        public string ConsigneeCity
        {
            get { return (_consigneeCity ?? String.Empty).ToUpper(); }
            set { _consigneeCity = value; }
        }
        public string ConsigneeState
        {
            get { return (_consigneeState ?? String.Empty).ToUpper(); }
            set { _consigneeState = value; }
        }
        public string ConsigneePostalCode
        {
            get { return (_consigneePostalCode ?? String.Empty).ToUpper(); }
            set { _consigneePostalCode = value; }
        }
        public string ConsigneeContact
        {
            get { return (_consigneeContact ?? String.Empty).ToUpper(); }
            set { _consigneeContact = value; }
        }
        public string ConsigneePhone
        {
            get { return (_consigneePhone ?? String.Empty).ToUpper(); }
            set { _consigneePhone = value; }
        }
        public string ReferenceValue
        {
            get { return (_referenceValue ?? String.Empty).ToUpper(); }
            set { _referenceValue = value; }
        }
        public string ConsigneeCountry
        {
            get { return (_consigneeCountry ?? String.Empty).ToUpper(); }
            set { _consigneeCountry = value; }
        }
        /// <summary>
        /// Null sequence values read as "1", so a label with neither value set prints "PKG 1 of 1".
        /// </summary>
        public string ShipmentSequenceNumber
        {
            get { return (_shipmentSequenceNumber ?? "1").ToUpper(); }
            set { _shipmentSequenceNumber = value; }
        }
        public string ShipmentSequenceTotal
        {
            get { return (_shipmentSequenceTotal ?? "1").ToUpper(); }
            set { _shipmentSequenceTotal = value; }
        }
        public string ServiceTag
        {
            get { return (_serviceTag ?? String.Empty).ToUpper(); }
            set { _serviceTag = value; }
        }
        /// <summary>
        /// Tracking number and dates are returned exactly as stored, with no upper-casing and no
        /// null default; a null prints as empty text because String.Format renders null arguments
        /// as empty.
        /// </summary>
        public string TrackingNumber
        {
            get { return _trackingNumber; }
            set { _trackingNumber = value; }
        }

        public string ShipDate
        {
            get { return _shipDate; }
            set { _shipDate = value; }
        }
        public string PickupDate
        {
            get { return _pickupDate; }
            set { _pickupDate = value; }
        }
        public string DeliveryDate
        {
            get { return _deliveryDate; }
            set { _deliveryDate = value; }
        }

        /// <summary>
        /// Reference labels fall back to "REF 1:" through "REF 3:" and the values fall back to
        /// empty, so each reference row prints at least its label; unlike the address getters these
        /// are not upper-cased.
        /// </summary>
        public string Reference1Label
        {
            get { return _reference1Label ?? "REF 1:"; }
            set { _reference1Label = value; }
        }
        public string Reference2Label
        {
            get { return _reference2Label ?? "REF 2:"; }
            set { _reference2Label = value; }
        }
        public string Reference3Label
        {
            get { return _reference3Label ?? "REF 3:"; }
            set { _reference3Label = value; }
        }

        public string Reference1Value
        {
            get { return _reference1Value ?? String.Empty; }
            set { _reference1Value = value; }
        }
        public string Reference2Value
        {
            get { return _reference2Value ?? String.Empty; }
            set { _reference2Value = value; }
        }
        public string Reference3Value
        {
            get { return _reference3Value ?? String.Empty; }
            set { _reference3Value = value; }
        }

        /// <summary>
        /// Checkboxes 1 to 4 feed SignatureText and checkbox 5 feeds PickupSignatureText; checkbox
        /// 5 also makes BuildLabel append the pickup receipt.
        /// </summary>
        public bool CheckBox1Value
        {
            get { return _checkBox1Value; }
            set { _checkBox1Value = value; }
        }
        public bool CheckBox2Value
        {
            get { return _checkBox2Value; }
            set { _checkBox2Value = value; }
        }
        public bool CheckBox3Value
        {
            get { return _checkBox3Value; }
            set { _checkBox3Value = value; }
        }
        public bool CheckBox4Value
        {
            get { return _checkBox4Value; }
            set { _checkBox4Value = value; }
        }
        public bool CheckBox5Value
        {
            get { return _checkBox5Value; }
            set { _checkBox5Value = value; }
        }

        /// <summary>
        /// The checks run in order and the first true one wins. Any of checkboxes 1 to 3 gives
        /// "SIGNATURE REQUIRED" even when checkbox 4 is also set, checkbox 4 alone gives "NO
        /// SIGNATURE REQUIRED", and none set gives an empty string.
        /// </summary>
        public string SignatureText
        {
            get
            {
                if (this.CheckBox1Value)
                {
                    return "SIGNATURE REQUIRED";
                }

                if (this.CheckBox2Value)
                {
                    return "SIGNATURE REQUIRED";
                }

                if (this.CheckBox3Value)
                {
                    return "SIGNATURE REQUIRED";
                }

                if (this.CheckBox4Value)
                {
                    return "NO SIGNATURE REQUIRED";
                }

                return String.Empty;
            }
        }

        public string PickupSignatureText
        {
            get
            {
                if (this.CheckBox5Value)
                {
                    return "PICKUP SIGNATURE REQUIRED";
                }

                return String.Empty;
            }
        }

        /// <summary>
        /// This always has exactly two entries, with the non-empty text first, so BuildLabel can
        /// index 0 and 1. For example, with only checkbox 5 set it gives ["PICKUP SIGNATURE
        /// REQUIRED", ""], and the pickup line moves up into the first signature row.
        /// </summary>
        public string[] SignatureLines
        {
            get { return makeSafeNonBlankParameters(SignatureText, PickupSignatureText); }
        }

        /// <summary>
        /// Printed in small type at the bottom right of the main label.
        /// </summary>
        public string VersionText
        {
            get { return "PELRETO V5.9 Z200dpi 06/22"; }
        }

        /// <summary>
        /// Selects the QR-code branch over the linear-barcode branch in BuildLabel.
        /// </summary>
        public bool UseQrCode
        {
            get { return _useQrCode; }
            set { _useQrCode = value; }
        }
        #endregion Properties

        /// <summary>
        /// Returns exactly six lines: every null or empty entry becomes an empty string at the top,
        /// and the rest keep the order contact, phone, name, three, two, one. Moving blanks upward
        /// packs the filled lines at the bottom, directly above the city line. For example, with
        /// three and two empty the result is ["", "", contact, phone, name, one]. As called by both
        /// builders, the arguments come out in the order ConsigneeAddress1, ConsigneePhone,
        /// ConsigneeName1, ConsigneeAddress4, ConsigneeAddress3, ConsigneeAddress2.
        /// </summary>
        private string[] BuildShipToLines(string contact, string phone,  string name, string one, string two, string three)
        {
            List<string> items = new List<string>(new []{contact, phone, name, three, two, one});
            List<string> filtered = items.Where(x => !String.IsNullOrEmpty(x)).ToList();
            int delta = (items.Count - filtered.Count);
            if (delta > 0)
            {
                for (int x = 0; x < delta; ++x)
                {
                    filtered.Insert(0, String.Empty);
                }
            }
            return filtered.ToArray();
        }

        /// <summary>
        /// Works like BuildShipToLines but pads at the other end. The output has the same length as
        /// the input, the non-empty values come first in their original order, and empty strings
        /// fill the rest; a null array yields an empty array.
        /// </summary>
        private string[] makeSafeNonBlankParameters(params string[] values)
        {
            List<string> all = new List<string>();
            if (values != null)
            {
                all = values.ToList();
            }
            var nonBlanks = all.Where(x => !String.IsNullOrEmpty(x)).ToList();
            int delta = (all.Count - nonBlanks.Count);
            if (delta > 0)
            {
                for (int x = 0; x < delta; ++x)
                {
                    nonBlanks.Add(String.Empty);
                }
            }
            return nonBlanks.ToArray();
        }

        /// <summary>
        /// Builds a separate format for the pickup receipt, with its own start and end commands,
        /// from the same shipper, consignee, tracking and reference values. It is produced only
        /// when BuildLabel finds CheckBox5Value set. Each ^GB705,0,40 draws a bar 40 dots thick,
        /// and the ^FR text placed over it prints reversed, giving light text on a dark band at the
        /// top and bottom.
        /// </summary>
        private string BuildPickupSignatureReceipt()
        {
            StringBuilder sb = new StringBuilder();

            sb.Append("^XA");
            sb.Append("^FO145,040^A0N,40,40^FDRoadie Pickup Signature Receipt^FS");
            sb.Append("^FT50,120^GB705,0,40^FS");
            sb.Append("^FT60,115^A0N,34,24^FR^FDTHIS IS NOT A SHIPPING LABEL.  PLEASE SAVE FOR YOUR RECORDS.^FS");
            sb.Append("^FO10,120^GB790,0,3^FS");

            sb.Append("^FO45,150^A0N,24,24^FDSHIP FROM:^FS");
            sb.AppendFormat("^FO90,180^A0N,23,28^FD{0}^FS", this.ShipperName1);
            sb.AppendFormat("^FO90,210^A0N,23,28^FD{0}^FS", this.ShipperAddress1);
            sb.AppendFormat("^FO90,240^A0N,23,28^FD{0}^FS", this.ShipperCity);
            sb.AppendFormat("^FO90,270^A0N,23,28^FD{0} {1} {2}^FS", this.ShipperState, this.ShipperPostalCode, this.ShipperCountry);
            sb.AppendFormat("^FO90,300^A0N,23,28^FD{0}^FS", this.ShipperPhone);
            sb.AppendFormat("^FO500,140^A0N,28,28^FDPICKUP DATE: {0}^FS", this.PickupDate);
            sb.AppendFormat("^FO500,180^A0N,28,28^FDPKG {0} of {1}^FS", this.ShipmentSequenceNumber, this.ShipmentSequenceTotal);

            sb.Append("^FO10,340^GB790,0,3^FS");

            // This is the same six-line ship-to array as in BuildLabel. The rows print at a fixed
            // 35-dot step from y=385 to y=560, and blank rows still take their slot, so the filled
            // lines sit just above the city row at y=595.
            string[] shipToValues = BuildShipToLines(ConsigneeAddress1, ConsigneePhone, ConsigneeName1, ConsigneeAddress2, ConsigneeAddress3, ConsigneeAddress4);

            sb.Append("^FO45,350^A0N,28,28^FDSHIP TO:^FS");
            sb.AppendFormat("^FO90,385^A0N,28,28^FD{0}^FS", shipToValues[0]);
            sb.AppendFormat("^FO90,420^A0N,28,28^FD{0}^FS", shipToValues[1]);
            sb.AppendFormat("^FO90,455^A0N,28,28^FD{0}^FS", shipToValues[2]);
            sb.AppendFormat("^FO90,490^A0N,28,28^FD{0}^FS", shipToValues[3]);
            sb.AppendFormat("^FO90,525^A0N,28,28^FD{0}^FS", shipToValues[4]);
            sb.AppendFormat("^FO90,560^A0N,28,28^FD{0}^FS", shipToValues[5]);
            sb.AppendFormat("^FO90,595^A0N,28,28^FD{0}, {1}, {2}^FS", ConsigneeCity, ConsigneeState, ConsigneePostalCode);

            sb.AppendFormat("^FO45,700^A0N,40,40^FDTRACKING: {0}^FS", TrackingNumber);

            // Prints the "Driver:" caption; the 550-dot rule drawn next to it is the line to sign
            // on.
            sb.AppendFormat("^FO045,860^A0N,28,28^FDDriver:^FS", string.Empty);
            sb.AppendFormat("^FO155,875^GB550,0,3^FS");

            sb.AppendFormat("^FO045,1000^A0N,28,28^FD{0} {1}^FS", this.Reference1Label, this.Reference1Value);
            sb.AppendFormat("^FO045,1030^A0N,28,28^FD{0} {1}^FS", this.Reference2Label, this.Reference2Value);
            sb.AppendFormat("^FO045,1060^A0N,28,28^FD{0} {1}^FS", this.Reference3Label, this.Reference3Value);

            sb.Append("^FO10,1100^GB790,0,3^FS");
            sb.Append("^FT50,1140^GB705,0,40^FS");
            sb.Append("^FT60,1135^A0N,34,24^FR^FDTHIS IS NOT A SHIPPING LABEL.  PLEASE SAVE FOR YOUR RECORDS.^FS");
            sb.Append("^XZ");

            return sb.ToString();
        }
        /// <summary>
        /// Assembles the main label in one top-to-bottom pass: logo and shipper block, ship-to
        /// block, ship date and package count, tracking code, delivery date, signature lines,
        /// references and version text. The returned string holds one format, or two when
        /// CheckBox5Value is set.
        /// </summary>
        public string BuildLabel()
        {
            string[] shipToValues = BuildShipToLines(ConsigneeAddress1, ConsigneePhone, ConsigneeName1, ConsigneeAddress2, ConsigneeAddress3, ConsigneeAddress4);

            StringBuilder sb = new StringBuilder();

            // ^LH places the label home at the origin, so every ^FO position below is measured
            // from the top-left corner.
            sb.Append("^XA^LH0000,000");
            // LogoGraphic already begins with its own graphic command, so it completes this field
            // directly after the position.
            sb.AppendFormat("^FO15,05{0}^FS", LogoGraphic); //  Logo
            sb.Append("^FO30,230^GB770,3,3^FS");   // The line under the Logo

            sb.AppendFormat("^FO330,50^A0N,23,28^FD{0}^FS", ShipperName1);
            sb.AppendFormat("^FO330,80^A0N,23,28^FD{0}^FS", ShipperAddress1);
            sb.AppendFormat("^FO330,110^A0N,23,28^FD{0}^FS", ShipperCity);
            sb.AppendFormat("^FO330,140^A0N,23,28^FD{0}, {1} {2}^FS", ShipperState, ShipperPostalCode, ShipperCountry);
            sb.AppendFormat("^FO330,170^A0N,23,28^FD{0}^FS", ShipperPhone);

            sb.AppendFormat("^FO045,250^A0N,28,28^FDSHIP TO:^FS", string.Empty);
            // Rows 0 to 4 take their size from GetFontSize, so the first non-blank row prints at
            // 32,32 and the others at 28,28. Row 5 is always 28,28, even when it is the only
            // filled row.
            sb.AppendFormat("^FO160,320^A0N,{0}^FD{1}^FS", GetFontSize(shipToValues, 0), shipToValues[0]);
            sb.AppendFormat("^FO160,350^A0N,{0}^FD{1}^FS", GetFontSize(shipToValues, 1), shipToValues[1]);
            sb.AppendFormat("^FO160,380^A0N,{0}^FD{1}^FS", GetFontSize(shipToValues, 2), shipToValues[2]);
            sb.AppendFormat("^FO160,410^A0N,{0}^FD{1}^FS", GetFontSize(shipToValues, 3), shipToValues[3]);
            sb.AppendFormat("^FO160,440^A0N,{0}^FD{1}^FS", GetFontSize(shipToValues, 4), shipToValues[4]);
            sb.AppendFormat("^FO160,470^A0N,28,28^FD{0}^FS", shipToValues[5]);
            sb.AppendFormat("^FO160,500^A0N,28,28^FD{0}, {1}, {2}^FS", ConsigneeCity, ConsigneeState, ConsigneePostalCode);

            sb.AppendFormat("^FO530,250^A0N,28,28^FDSHIP DATE: {0}^FS", ShipDate);
            sb.AppendFormat("^FO530,280^A0N,28,28^FDPKG {0} of {1}^FS", ShipmentSequenceNumber, ShipmentSequenceTotal);

            // On the QR path, ^BQN with magnification 6 encodes the tracking number after the QA,
            // prefix, and the readable number is centered in a 540-dot field block beneath it. On
            // the other path, BuildBarcode centers a linear code on x=400, y=700, and the number
            // is centered across the full 800-dot width.
            if (UseQrCode)
            {
                sb.AppendFormat("^FT300,720,0^BQN,2,6^FDQA,{0}^FS", TrackingNumber);
                // The C# escape yields \& in the output, which the field block treats as a line
                // break after the single text line.
                sb.AppendFormat("^FO105,745^FB540,1,0,C,0^A0N,28,28^FD{0}\\&^FS", TrackingNumber); // Human readable text.
            }
            else
            {
                sb.AppendFormat("{0}", (BuildBarcode(TrackingNumber, 3, 2.0F, 400, 700)));
                sb.AppendFormat("^FO0,0745^FB800,1,0,C,0^A0N,28,28^FD{0}\\&^FS", TrackingNumber); // Human readable text.
            }

            sb.AppendFormat("^FO105,820^A0N,28,28^FB400,1,0,R,0^FDDELIVERY DATE: {0}^FS", DeliveryDate);

            // SignatureLines is recomputed on each access; both reads see the same checkbox
            // values, so row 0 and row 1 come from one consistent pair.
            sb.AppendFormat("^FO045,900^A0N,28,28^FD{0}^FS", this.SignatureLines[0]);
            sb.AppendFormat("^FO045,940^A0N,28,28^FD{0}^FS", this.SignatureLines[1]);

            sb.AppendFormat("^FO045,1090^A0N,28,28^FD{0} {1}^FS", Reference1Label, Reference1Value);
            sb.AppendFormat("^FO045,1130^A0N,28,28^FD{0} {1}^FS", Reference2Label, Reference2Value);
            sb.AppendFormat("^FO045,1170^A0N,28,28^FD{0} {1}^FS", Reference3Label, Reference3Value);

            sb.AppendFormat("^FO600,1200^ABN,11,07^FD{0}^FS", VersionText);

            sb.Append("^XZ");

            // The receipt is appended after the main format's end command, so one returned string
            // carries two separate formats.
            if (this.CheckBox5Value)
            {
                sb.AppendFormat(BuildPickupSignatureReceipt());
            }

            return sb.ToString();
        }

        /// <summary>
        /// Returns a Code 128 field (^BC, 150 dots high, no printed interpretation line) positioned
        /// so the bars are centered on x. The width is estimated as (length + 3) × 11 × moduleWidth
        /// dots. For a 12-character number with moduleWidth 3 that is 15 × 11 × 3 = 495, so the
        /// field starts at 400 − 247.5, which is cast to 152. The ratio 2.0F formats as "2" in the
        /// ^BY command.
        /// </summary>
        protected string BuildBarcode(string trackingNumber, int moduleWidth, float wideToNarrowRatio, int x, int y)
        {
            int barCodeWidth = (trackingNumber.Length + 3) * 11 * moduleWidth;
            string toReturn = String.Format("^FT{0},{1},0^BY{2},{3},^BCN,150,N,N^FD>:{4}^FS", (int)(x - (barCodeWidth / 2.0F)), y, moduleWidth, wideToNarrowRatio, trackingNumber);
            return toReturn;
        }

        /// <summary>
        /// Returns the height,width pair placed after ^A0N: "32,32" for the first non-blank ship-to
        /// row and "28,28" for every other row.
        /// </summary>
        protected string GetFontSize(IEnumerable<string> values, int index)
        {
            if (IsFirstNonBlankLine(values, index))
            {
                return "32,32";
            }

            return "28,28";
        }

        /// <summary>
        /// Because BuildShipToLines pads blanks at the top, the first non-blank row is either row 0
        /// when it is non-blank, or a non-blank row directly after a blank one. For example, ["",
        /// "", "A", "B", "C", "D"] is true only at index 2. A null sequence returns false.
        /// Whitespace-only entries count as blank here, even though BuildShipToLines keeps them as
        /// text.
        /// </summary>
        protected bool IsFirstNonBlankLine(IEnumerable<string> values, int index)
        {
            if (values == null)
            {
                return false;
            }

            if (index > values.Count())
            {
                return false;
            }

            if (index == 0)
            {
                if (!String.IsNullOrWhiteSpace(values.ElementAt(index)))
                {
                    return true;
                }
            }
            else
            {
                if (String.IsNullOrWhiteSpace(values.ElementAt(index - 1)) && !String.IsNullOrWhiteSpace(values.ElementAt(index)))
                {
                    return true;
                }
            }

            return false;
        }

        #region Members
        /// <summary>
        /// The backing fields hold the raw values as set; null defaults and upper-casing are
        /// applied only by the property getters.
        /// </summary>
        private SiteService _service;
        private string _shipperAddress1;
        private string _shipperName1;
        private string _shipperCity;
        private string _shipperState;
        private string _shipperPostalCode;
        private string _shipperCountry;
        private string _shipperPhone;
        private string _consigneeName1;
        private string _consigneeAddress1;
        private string _consigneeAddress2;
        private string _consigneeAddress3;
        private string _consigneeAddress4;
        private string _consigneeCity;
        private string _consigneeState;
        private string _consigneePostalCode;
        private string _consigneePhone;
        private string _consigneeContact;
        private string _referenceValue;
        private string _consigneeCountry;
        private string _shipmentSequenceNumber;
        private string _shipmentSequenceTotal;
        private string _serviceTag;

        private string _trackingNumber;
        private string _shipDate;
        private string _pickupDate;
        private string _deliveryDate;

        private string _reference1Label;
        private string _reference1Value;
        private string _reference2Label;
        private string _reference2Value;
        private string _reference3Label;
        private string _reference3Value;

        private bool _checkBox1Value;
        private bool _checkBox2Value;
        private bool _checkBox3Value;
        private bool _checkBox4Value;
        private bool _checkBox5Value;
        private bool _useQrCode;

        /// <summary>
        /// Graphic data inserted unchanged into the logo field of BuildLabel; because it is a
        /// public field, callers can replace it before building.
        /// </summary>
        public string LogoGraphic = "^GFA,7272,7272,36,gT03IF,gS0LF8,gR07MF,gQ01NFE,gQ0PF8,gP03PFE,gP0RF8,gO01RFC,gO07SF,gO0TF8,gN03TFE,gN07UF,gN0VF8,gM01VFC,gM03VFE,gM07WF,gM0XF8,gL01XFC,gL03XFE,gL07YF,gL0gF8,:gK01gFC,gK03gFE,gK03gGF,gK07gGF,gK0gHF8,:gJ01gHFC,gJ01gHFE,gJ03gHFE,gJ07gIF,:gJ07gIF8,gJ0LFEM03OF8,gJ0LFEN03NF8,gI01LFEO0NFC,gI01LFEO03MFC,gI01LFEO01MFE,gI03LFEP0MFE,gI03LFEP07LFE,gI07LFEP07MF,gI07LFEP03MF,gI07LFEP01MF,:gI0MFEP01MF8,gI0MFEQ0MF8,gI0MFEI07FFCJ0MF8,gI0MFEI07IFJ0MF8,gH01MFEI07IF8I0MFC,gH01MFEI07IFCI0MFC,::gH01MFEI07IFEI0MFC,::gH01MFEI07IFCI0MFE,:gH03MFEI07IFC001MFE,gH03MFEI07IF8001MFE,gH03MFEI07IFI01MFE,gH01MFCI07FF8I03MFE,hG07MFE,hG0NFE,h01NFE,h03NFE,h0OFE,gH01gLFE,::gY0PFC,gY07OFC,gY03OFC,:gY01OFC,gH01MFEI07FJ0OFC,gI0MFEI07FJ0OFC,gI0MFEI07F8I07NF8,gI0MFEI07FCI03NF8,:gI0MFEI07FEI01NF8,gI07LFEI07FEI01NF,gI07LFEI07FFJ0NF,gI07LFEI07FFJ07MF,gI07LFEI07FF8I07MF,gI03LFEI07FFCI03LFE,gI03LFEI07FFCI01LFE,gI01LFEI07FFEI01LFE,gI01LFEI07FFEJ0LFC,gI01LFEI07IFJ0LFC,gJ0LFEI07IFJ07KF8,gJ0LFEI07IF8I03KF8,gJ07KFEI07IFCI03KF8,gJ07KFEI0JFEI03KF,gJ03gIF,gJ03gHFE,gJ01gHFE,gJ01gHFC,gK0gHF8,:gK07gGF,gK03gFE,:gK01gFC,gL0gF8,gL07YF8,gL07YF,gL03XFE,gL01XFC,gM0XF8,gM07WF,gM03VFE,gM01VFC,gN0VF8,gN07UF,gN03TFE,gO0TF8,gO07SF,gO01RFC,gP0RF8,gP03PFE,gQ0PF8,gQ03NFE,gR07MF,gS0LF8,gT07IF,,:::::::::::::::::::::::W03FE,LFCO01IFEP07FF8M0KFEN0IFJ07MFEMF8N07JF8O0IF8M0LFCM0IFJ07!MFEM01KFCO0IFCM0MFM0IFJ07!NFM07LFO0IFCM0MFCL0IFJ07!NF8L0MF8M01IFCM0NFL0IFJ07!NFCK01MFCM01IFEM0NF8K0IFJ07!NFEK03MFEM01IFEM0NFCK0IFJ07!OFK07NFM03IFEM0NFEK0IFJ07!OFK07NF8L03JFM0OFK0IFJ07!OF8J0OF8L07JFM0OFK0IFJ07!OF8I01OFCL07JF8L0OF8J0IFJ07!OF8I01JFDJFEL07JF8L0OFCJ0IFJ07MFEIF003IF8I03IFE01IFEL0KF8L0IF01JFCJ0IFJ07FF8,IFI0IFCI03IF800IFEL0KFCL0IF003IFEJ0IFJ07FF8,IFI07FFCI07IFI03IFL0KFCL0IFI0IFEJ0IFJ07FF8,IFI03FFCI07FFEI03IFK01KFCL0IFI07FFEJ0IFJ07FF8,IFI03FFCI07FFCI01IF8J01KFEL0IFI03IFJ0IFJ07FF8,IFI03FFCI07FF8J0IF8J01FFDFFEL0IFI01IFJ0IFJ07FF8,IFI03FFCI0IF8J0IF8J03FFDFFEL0IFI01IFJ0IFJ07FF8,IFI03FFCI0IF8J07FF8J03FFCIFL0IFJ0IFJ0IFJ07MF8IFI07FFCI0IFK07FF8J07FF8IFL0IFJ0IF8I0IFJ07MF8IFI07FF8I0IFK07FFCJ07FF87FF8K0IFJ0IF8I0IFJ07MF8IFI0IF8I0IFK07FFCJ07FF87FF8K0IFJ0IF8I0IFJ07MF8IF003IF8I0IFK07FFCJ0IF07FF8K0IFJ07FF8I0IFJ07MF8OF8I0IFK03FFCJ0IF07FFCK0IFJ07FF8I0IFJ07MF8OFJ0IFK03FFCJ0FFE03FFCK0IFJ07FF8I0IFJ07MF8OFJ0IFK07FFCI01FFE03FFCK0IFJ07FF8I0IFJ07MF8NFEJ0IFK07FFCI01FFE01FFEK0IFJ0IF8I0IFJ07MF8NFCJ0IFK07FF8I01FFE01FFEK0IFJ0IF8I0IFJ07MF8NF8J0IFK07FF8I03FFC01FFEK0IFJ0IFJ0IFJ07MF8NFK0IF8J07FF8I03NFK0IFJ0IFJ0IFJ07FF8,MFEK0IF8J0IF8I07NFK0IFI01IFJ0IFJ07FF8,MF8K07FFCJ0IF8I07NF8J0IFI01IFJ0IFJ07FF8,MFCK07FFCI01IF8I07NF8J0IFI03FFEJ0IFJ07FF8,MFCK07FFEI01IFJ0OF8J0IFI07FFEJ0IFJ07FF8,IF07FFEK07IFI03IFJ0OFCJ0IFI0IFEJ0IFJ07FF8,IF03FFEK03IF800IFEJ0OFCJ0IF003IFCJ0IFJ07FF8,IF01IFK03IFE01IFEI01OFCJ0IF01JFCJ0IFJ07FF8,IF01IF8J01OFCI01OFEJ0OF8J0IFJ07!IF00IF8J01OFCI01OFEJ0OF8J0IFJ07!IF00IFCK0OF8I03OFEJ0OFK0IFJ07!IF007FFCK07NF8I03FFCI01IFJ0NFEK0IFJ07!IF007FFEK07NFJ07FFCI01IFJ0NFEK0IFJ07!IF003IFK03MFEJ07FFCJ0IFJ0NFCK0IFJ07!IF001IFK01MFCJ07FF8J0IF8I0NF8K0IFJ07!IF001IF8K0MF8J0IF8J07FF8I0MFEL0IFJ07!IFI0IF8K03LFK0IF8J07FF8I0MFCL0IFJ07!IFI0IFCK01KFCK0IFK07FFCI0MFM0IFJ07!IFI07FFEL07JFK01IFK07FFCI0LF8M0IFJ07!IFI03FFEL01IFCK01FFEK03FFCI0KF8N07FFJ07!W03FE,";
        #endregion Members
    }
}
