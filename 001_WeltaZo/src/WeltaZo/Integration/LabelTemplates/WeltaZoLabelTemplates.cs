#if UNBUILT_NAMESPACES // no built file declares the namespaces of these using lines
using WeltaZo.Common.Helpers;
using WeltaZo.Integration.Common.Helpers;
#endif
using WeltaZo.Integration.DataObjects;
using WeltaZo.Integration.DataObjects.Management;
using System;
using System.Text;

namespace WeltaZo.Integration.LabelTemplates
{
    #region Test Label Template
    [LabelTemplate(LabelTemplateOption.PELRETO_V50_TEST1)]
    internal class LabelTemplateV50_TEST1 : LabelTemplate
    {
        #region Constructor

        public LabelTemplateV50_TEST1() : base() { }
        #endregion

        #region Overridden Methods

        public override string GetLabelContentForPrint()
        {
            // The second input is always empty, which leaves a blank line between the location
            // number and the name.
            string[] lines_ShipTo = GetLinesFromAddress(new string[]
                { this.ShipToLocationNumber, string.Empty, this.ShipToName, this.ShipToAddress1, this.ShipToAddress2, this.ShipToAddress3 });
            // Four remark lines are printed later, so this result must hold at least four entries.
            string[] lines_Remark = GetOtherLinesFromAddress(new string[] { this.Remark1, this.Remark2, this.Remark3, this.Remark4 });

            StringBuilder zpl = new StringBuilder();

            // Both branches draw the same layout. They differ in QR position and size, the ship-to
            // line positions, the country line (only in the else branch), and the tracking text x
            // position.
            if (IsInsideOut)
            {
                // Field values are inserted into ^FD as they are, so a caret or tilde in the data
                // would be read as a printer command.
                zpl.Append("^XA");
                zpl.AppendFormat("^FO030,0040^A0N,28,28^FDShipped By Acct#: {0}^FS", this.ShipFromAccountNumber);
                zpl.AppendFormat("^FO020,0090^A0N,25,24^FD{0}^FS", this.ShipFromName);
                zpl.AppendFormat("^FO020,0120^A0N,25,24^FD{0}^FS", this.ShipFromAddress1);
                zpl.AppendFormat("^FO020,0150^A0N,25,24^FD{0} {1} {2}^FS", this.ShipFromCity, this.ShipFromState, this.ShipFromZip);
                zpl.AppendFormat("^FO020,0200^A0N,28,28^FDPhone: {0}^FS", this.ShipFromContactPhone);

                // An empty QR reference skips the code entirely and leaves the top right corner
                // blank.
                if (!string.IsNullOrEmpty(this.QrReference))
                {
                    zpl.AppendFormat("^FO580,0010^BQN,2,5^FDQ,A{0}^FS", this.QrReference);
                }

                zpl.AppendFormat("^FO450,0200^A0N,25,24^FD{0}^FS", this.DateText);

                zpl.AppendFormat("^FO015,0230^GB769,0,6^FS");

                if (!string.IsNullOrEmpty(this.BoxCommodity))
                {
                    zpl.AppendFormat("^FO450,0260^AV^FD{0}^FS", this.BoxCommodity);
                }

                // The box barcode is always drawn, even when BoxBarcodeCode is empty.
                zpl.AppendFormat("^FO450,0360^BY3,2.0^BCN,102,N,N^FD>;{0}^FS", this.BoxBarcodeCode);

                zpl.AppendFormat("^FO020,0285^A0N,30,30^FDShip To:^FS");
                if (!string.IsNullOrEmpty(this.ShipToContactPhone))
                {
                    // The recipient phone shares its y position with the city line but sits at x
                    // 450, so the two do not overlap.
                    zpl.AppendFormat(" ^FO450,0475^A0N,28,28^FDPhone: {0}^FS", this.ShipToContactPhone);
                }

                zpl.AppendFormat("^FO020,0295^A0N,28,28^FD{0}^FS", lines_ShipTo[0]);
                zpl.AppendFormat("^FO020,0325^A0N,28,28^FD{0}^FS", lines_ShipTo[1]);
                zpl.AppendFormat("^FO020,0355^A0N,28,28^FD{0}^FS", lines_ShipTo[2]);
                zpl.AppendFormat("^FO020,0385^A0N,28,28^FD{0}^FS", lines_ShipTo[3]);
                zpl.AppendFormat("^FO020,0415^A0N,28,28^FD{0}^FS", lines_ShipTo[4]);
                zpl.AppendFormat("^FO020,0445^A0N,28,28^FD{0}^FS", lines_ShipTo[5]);
                zpl.AppendFormat("^FO020,0475^A0N,28,28^FD{0} {1} {2}^FS", this.ShipToCity, this.ShipToState, this.ShipToZip);
                zpl.AppendFormat("^FO150,0515^A0N,60,38^FD{0}^FS", this.Service);

                zpl.AppendFormat("^FO015,0580^GB769,0,6^FS");
                // Without a tracking code, the barcode band between the rules at 580 and 806 stays
                // empty.
                if (!string.IsNullOrEmpty(this.TrackingCode))
                {
                    zpl.AppendFormat("^FO045,0600^BY3,2.0^BCN,150,N,N^FD{0}^FS", this.TrackingCode);
                    zpl.AppendFormat("^FO300,0775^A0N,28,28^FD{0}^FS", this.TrackingCode);
                }

                zpl.AppendFormat("^FO020,0806^GB768,0,6^FS");

                zpl.AppendFormat("^FO020,0815^A0N,28,28^FDWeight: {0}^FS", this.Weight);
                // Pieces prints as "BoxNumber / TotalBox", for example "2 / 5".
                zpl.AppendFormat("^FO350,0815^A0N,28,28^FDPieces: {0} / {1}^FS", this.BoxNumber, this.TotalBox);

                zpl.AppendFormat("^FO020,850^ADN,18,10^FD{0}^FS", lines_Remark[0]);
                zpl.AppendFormat("^FO020,870^ADN,18,10^FD{0}^FS", lines_Remark[1]);
                zpl.AppendFormat("^FO020,890^ADN,18,10^FD{0}^FS", lines_Remark[2]);
                zpl.AppendFormat("^FO020,910^ADN,18,10^FD{0}^FS", lines_Remark[3]);

                zpl.AppendFormat("^FO045,0950^BY3,2.0^BCN,150,N,N^^FD{0}^FS", this.FooterValue1);
                zpl.AppendFormat("^FO300,1120^A0N,28,28^FD{0}^FS", this.FooterValue1);

                zpl.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", this.FooterLabel2, this.FooterValue2);
                zpl.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", this.FooterLabel3, this.FooterValue3);

                zpl.Append("^^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
                zpl.Append("^XZ");
            }
            else
            {
                zpl.Append("^XA");
                zpl.AppendFormat("^FO030,0040^A0N,28,28^FDShipped By Acct#: {0}^FS", this.ShipFromAccountNumber);
                zpl.AppendFormat("^FO020,0090^A0N,25,24^FD{0}^FS", this.ShipFromName);
                zpl.AppendFormat("^FO020,0120^A0N,25,24^FD{0}^FS", this.ShipFromAddress1);
                zpl.AppendFormat("^FO020,0150^A0N,25,24^FD{0} {1} {2}^FS", this.ShipFromCity, this.ShipFromState, this.ShipFromZip);
                zpl.AppendFormat("^FO020,0200^A0N,28,28^FDPhone: {0}^FS", this.ShipFromContactPhone);

                if (!string.IsNullOrEmpty(this.QrReference))
                {
                    zpl.AppendFormat("^FO590,0030^BQ,2,6^FDQM,A{0}^FS", this.QrReference);
                }

                zpl.AppendFormat("^FO450,0200^A0N,25,24^FD{0}^FS", this.DateText);

                zpl.AppendFormat("^FO015,0230^GB769,0,6^FS");

                if (!string.IsNullOrEmpty(this.BoxCommodity))
                {
                    zpl.AppendFormat("^FO450,0260^AV^FD{0}^FS", this.BoxCommodity);
                }

                zpl.AppendFormat("^FO450,0340^BY3,2.0^BCN,102,N,N^FD{0}^FS", this.BoxBarcodeCode);

                zpl.AppendFormat("^FO020,0285^A0N,30,30^FDShip To:^FS");
                if (!string.IsNullOrEmpty(this.ShipToContactPhone))
                {
                    zpl.AppendFormat(" ^FO450,0475^A0N,28,28^FDPhone: {0}^FS", this.ShipToContactPhone);
                }

                zpl.AppendFormat("^FO020,0285^A0N,28,28^FD{0}^FS", lines_ShipTo[0]);
                zpl.AppendFormat("^FO020,0315^A0N,28,28^FD{0}^FS", lines_ShipTo[1]);
                zpl.AppendFormat("^FO020,0345^A0N,28,28^FD{0}^FS", lines_ShipTo[2]);
                zpl.AppendFormat("^FO020,0375^A0N,28,28^FD{0}^FS", lines_ShipTo[3]);
                zpl.AppendFormat("^FO020,0405^A0N,28,28^FD{0}^FS", lines_ShipTo[4]);
                zpl.AppendFormat("^FO020,0435^A0N,28,28^FD{0}^FS", lines_ShipTo[5]);
                zpl.AppendFormat("^FO020,0465^A0N,28,28^FD{0} {1} {2}^FS", this.ShipToCity, this.ShipToState, this.ShipToZip);
                zpl.AppendFormat("^FO020,0495^A0N,28,28^FD{0}^FS", this.ShipToCountry);
                zpl.AppendFormat("^FO150,0525^A0N,60,38^FD{0}^FS", this.Service);

                zpl.AppendFormat("^FO015,0580^GB769,0,6^FS");
                if (!string.IsNullOrEmpty(this.TrackingCode))
                {
                    zpl.AppendFormat("^FO040,0600^BY3,2.0^BCN,150,N,N^FD{0}^FS", this.TrackingCode);
                    zpl.AppendFormat("^FO260,0775^A0N,28,28^FD{0}^FS", this.TrackingCode);
                }

                zpl.AppendFormat("^FO020,0806^GB768,0,6^FS");

                zpl.AppendFormat("^FO020,0815^A0N,28,28^FDWeight: {0}^FS", this.Weight);
                zpl.AppendFormat("^FO350,0815^A0N,28,28^FDPieces: {0} / {1}^FS", this.BoxNumber, this.TotalBox);

                zpl.AppendFormat("^FO020,850^ADN,18,10^FD{0}^FS", lines_Remark[0]);
                zpl.AppendFormat("^FO020,870^ADN,18,10^FD{0}^FS", lines_Remark[1]);
                zpl.AppendFormat("^FO020,890^ADN,18,10^FD{0}^FS", lines_Remark[2]);
                zpl.AppendFormat("^FO020,910^ADN,18,10^FD{0}^FS", lines_Remark[3]);

                zpl.AppendFormat("^FO045,0950^BY3,2.0^BCN,150,N,N^^FD{0}^FS", this.FooterValue1);
                zpl.AppendFormat("^FO260,1120^A0N,28,28^FD{0}^FS", this.FooterValue1);

                zpl.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", this.FooterLabel2, this.FooterValue2);
                zpl.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", this.FooterLabel3, this.FooterValue3);

                zpl.Append("^^FO575,1180^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");
                zpl.Append("^XZ");
            }

            return zpl.ToString();
        }

        /// <summary>
        /// Monochrome output is an empty string here, so callers receive nothing to print rather
        /// than an exception.
        /// </summary>
        public override string GetLabelContentForMonochrome()
        {
            return string.Empty;
        }

        /// <summary>
        /// Colour output throws, so callers must not request it for this template.
        /// </summary>
        public override string GetLabelContentForColor()
        {
            throw new NotImplementedException();
        }
        #endregion
    }
    #endregion
    [LabelTemplate(LabelTemplateOption.Custom_v11)]
    internal class LabelTemplateV11 : LabelTemplate
    {

        public LabelTemplateV11() : base() { }

        public override string GetLabelContentForPrint()
        {
            // In this layout the recipient phone takes the first address line instead of a
            // separate phone field.
            var lines_ShipTo = GetLinesFromAddress(new string[] { this.ShipToContactPhone, this.ShipToLocationNumber, this.ShipToName, this.ShipToAddress1, this.ShipToAddress2, this.ShipToAddress3 });

            // The builder starts with ^XA, so every appended command falls inside one label format
            // that ^XZ closes.
            StringBuilder zpl = new StringBuilder("^XA");

            zpl.AppendFormat("^FO020,0020^A0N,28,28^FDShipped By Acct#: {0}^FS", this.ShipFromAccountNumber);
            zpl.AppendFormat("^FO020,0056^A0N,25,24^FD{0}^FS", this.ShipFromName);
            zpl.AppendFormat("^FO020,0082^A0N,25,24^FD{0}^FS", this.ShipFromAddress1);
            zpl.AppendFormat("^FO020,0108^A0N,25,24^FD{0} {1} {2}^FS", this.ShipFromCity, this.ShipFromState, this.ShipFromZip);
            zpl.AppendFormat("^FO020,0134^A0N,28,28^FDPhone: {0}^FS", this.ShipFromContactPhone);
            zpl.AppendFormat("^FO450,0134^A0N,25,24^FD{0}^FS", this.DateText);
            zpl.Append("^FO015,0160^GB769,0,4^FS");

            zpl.AppendFormat("^FO450,0195^A0N,30,30^FD{0}^FS", this.SortText);
            zpl.AppendFormat("^FO450,0235^BY3,2.0^BCN,102,N,N^FD{0}^FS", this.PostalBarcodeData);

            zpl.Append("^FO020,0172^A0N,30,30^FDShip To:^FS");
            zpl.AppendFormat("^FO020,0204^A0N,28,28^FD{0}^FS", lines_ShipTo[0]);
            zpl.AppendFormat("^FO020,0230^A0N,28,28^FD{0}^FS", lines_ShipTo[1]);
            zpl.AppendFormat("^FO020,0256^A0N,28,28^FD{0}^FS", lines_ShipTo[2]);
            zpl.AppendFormat("^FO020,0282^A0N,28,28^FD{0}^FS", lines_ShipTo[3]);
            zpl.AppendFormat("^FO020,0308^A0N,28,28^FD{0}^FS", lines_ShipTo[4]);
            zpl.AppendFormat("^FO020,0334^A0N,28,28^FD{0}^FS", lines_ShipTo[5]);
            zpl.AppendFormat("^FO020,0360^A0N,28,28^FD{0} {1} {2}^FS", this.ShipToCity, this.ShipToState, this.ShipToZip);
            zpl.Append("^FO015,0392^GB769,0,4^FS");

            zpl.AppendFormat("^FO150,0400^A0N,60,38^FD{0}^FS", this.Service);
            zpl.Append("^FO015,0453^GB769,0,6^FS");

            zpl.AppendFormat("^FO045,0473^BY3,2.0^BCN,150,N,N^FD{0}^FS", this.TrackingCode);
            zpl.AppendFormat("^FO300,0648^A0N,28,28^FD{0}^FS", this.TrackingCode);
            zpl.Append("^FO020,0679^GB768,0,6^FS");

            zpl.AppendFormat("^FO020,0688^A0N,28,28^FDWeight: {0}^FS", this.Weight);
            zpl.AppendFormat("^FO350,0688^A0N,28,28^FDPieces: {0} / {1}^FS", this.BoxNumber, this.TotalBox);

            zpl.AppendFormat("^FO020,0718^ADN,18,10^FD{0} {1}^FS", this.FooterLabel1, this.FooterValue1);
            zpl.AppendFormat("^FO020,0738^ADN,18,10^FD{0} {1}^FS", this.FooterLabel2, this.FooterValue2);
            zpl.AppendFormat("^FO020,0758^ADN,18,10^FD{0} {1}^FS", this.FooterLabel3, this.FooterValue3);

            zpl.Append("^FO575,0758^ABN,11,07^FDDSE v5.0 Z200dpi 10/12^FS");

            // ^LH0,0 resets the label home before the format ends, so later labels start from the
            // top-left origin.
            zpl.Append("^LH0,0^XZ");

            return zpl.ToString();
        }

        /// <summary>
        /// The sort text falls back to the recipient ZIP when there is no box commodity.
        /// </summary>
        protected string SortText
        {
            get
            {
                if (string.IsNullOrEmpty(this.BoxCommodity))
                {
                    return this.ShipToZip;
                }
                return this.BoxCommodity;
            }
        }

        /// <summary>
        /// "&gt;;" starts Code 128 in subset C (digit pairs), and 420 is the GS1 ship-to postal
        /// code identifier. ZIP 12345 gives "&gt;;42012345".
        /// </summary>
        protected string PostalBarcodeData
        {
            get { return ">;420" + this.ShipToZip; }
        }

        public override string GetLabelContentForMonochrome()
        {
            throw new NotImplementedException();
        }

        public override string GetLabelContentForColor()
        {
            throw new NotImplementedException();
        }
    }

    [LabelTemplate(LabelTemplateOption.FedEx_ZebraV1)]
    internal class LabelTemplateFedEx_ZebraV1 : LabelTemplate
    {
        #region Constructor

        public LabelTemplateFedEx_ZebraV1() : base() { }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Six address inputs go in and six lines are read back, so the result must hold at least
        /// six entries or indexing throws.
        /// </summary>
        public override string GetLabelContentForPrint()
        {
            string[] lines_ShipTo = GetLinesFromAddress(new string[] { ShipToLocationNumber, ShipToContactPhone, ShipToName, ShipToAddress1, ShipToAddress2, ShipToAddress3 });

            StringBuilder zpl = new StringBuilder();

            zpl.Append("^XA");
            zpl.Append("^LH0,0");
            // ^CI28 switches field data to UTF-8, so names and addresses outside ASCII print as
            // sent.
            zpl.Append("^CI28");

            zpl.AppendFormat("^FO020,0030^A0N,30,30^FD{0}^FS", ShipFromName);
            zpl.AppendFormat("^FO020,0060^A0N,30,30^FD{0}^FS", ShipFromContactPhone);
            zpl.AppendFormat("^FO020,090^A0N,30,30^FD{0}^FS", ShipFromAddress1);
            zpl.AppendFormat("^FO020,0120^A0N,30,30^FD{0} {1} {2}^FS", ShipFromCity, ShipFromState, ShipFromZip);

            zpl.AppendFormat("^FO420,030^ADN,18,10^FDWeight: {0}^FS", Weight);
            zpl.AppendFormat("^FO420,060^ADN,18,10^FDPieces: {0}/{1}^FS", BoxNumber, TotalBox);

            // The large service code fills the band between the sender block and the headline at y
            // 300.
            zpl.AppendFormat("^FO020,0180^A0N,125,125^FD{0}^FS", SiteSettings.SiteServiceCode);

            if (!string.IsNullOrEmpty(QrReference))
            {
                // The QR sits at x 620, so its scale shrinks for longer references to keep it
                // inside the top right corner.
                zpl.AppendFormat("^FO620,0010^BQN,2,{0}^FDQA,{1}^FS", GetQrMagnification(QrReference), QrReference);
            }

            // Headlines over 50 characters use a smaller font in a three-line block. Shorter ones
            // use a larger font in two lines, and both use a 740-dot-wide box.
            if (HasLongHeadline)
            {
                zpl.AppendFormat("^FO020,0300^A0N,40,33^FB740,3,0,L^FD{0}^FS", HeadlineText);
            }
            else
            {
                zpl.AppendFormat("^FO020,0305^A0N,55,55^FB740,2,0,L^FD{0}^FS", HeadlineText);
            }

            zpl.Append("^FO020,0410^A0N,50,50^FDShip To:^FS");
            zpl.AppendFormat("^FO075,0470^A0N,40,33^FD{0}^FS", lines_ShipTo[0]);
            zpl.AppendFormat("^FO075,0510^A0N,40,33^FD{0}^FS", lines_ShipTo[1]);
            zpl.AppendFormat("^FO075,0550^A0N,40,33^FD{0}^FS", lines_ShipTo[2]);
            zpl.AppendFormat("^FO075,0590^A0N,40,33^FD{0}^FS", lines_ShipTo[3]);
            zpl.AppendFormat("^FO075,0630^A0N,40,33^FD{0}^FS", lines_ShipTo[4]);
            zpl.AppendFormat("^FO075,0670^A0N,40,33^FD{0}^FS", lines_ShipTo[5]);
            zpl.AppendFormat("^FO075,0710^A0N,40,33^FD{0} {1} {2}^FS", ShipToCity, ShipToState, ShipToZip);
            // The country line is printed only when the label is not inside-out.
            if (!IsInsideOut)
            {
                zpl.AppendFormat("^FO075,0750^A0N,40,33^FD{0}^FS", ShipToCountry);
            }

            zpl.Append("^FO020,0800^GB768,3,3^FS");
            // The barcode's left edge depends on the tracking code's length, so longer codes start
            // further left and stay within the 768-dot width.
            zpl.AppendFormat("^FO{0},0820^BY3,2.0^BCN,130,N,N^FD{1}^FS", GetTrackingBarcodeOffset(TrackingCode), TrackingCode);
            // The ^FB block centres the human-readable tracking code across 768 dots, and \& ends
            // the line inside the block.
            zpl.AppendFormat("^FO020,0970^ADN,18,10^FB768,1,0,C^FD{0}\\&^FS", TrackingCode);
            zpl.Append("^FO020,1000^GB768,3,3^FS");

            // Only Remark4 is printed here, wrapped to at most three lines in a 740-dot box.
            zpl.AppendFormat("^FO020,1040^A0N,30,24^FB740,3,0,L^FD{0}^FS", Remark4);

            zpl.AppendFormat("^FO020,1140^ADN,18,10^FD{0} {1}^FS", FooterLabel1, FooterValue1);
            zpl.AppendFormat("^FO020,1160^ADN,18,10^FD{0} {1}^FS", FooterLabel2, FooterValue2);
            zpl.AppendFormat("^FO020,1180^ADN,18,10^FD{0} {1}^FS", FooterLabel3, FooterValue3);

            zpl.Append("^FO620,1180^ABN,11,07^FDDSE v5.0 4/21^FS");

            zpl.Append("^XZ");

            return zpl.ToString();
        }

        public override string GetLabelContentForMonochrome()
        {
            throw new NotSupportedException();
        }

        public override string GetLabelContentForColor()
        {
            throw new NotSupportedException();
        }

        #endregion

        /// <summary>
        /// A null headline counts as length 0, so it is never long.
        /// </summary>
        protected bool HasLongHeadline
        {
            get { return (HeadlineText ?? string.Empty).Length > 50; }
        }

        /// <summary>
        /// CommodityDescription wins when it is non-empty. Otherwise BoxCommodity is used, and it
        /// may itself be null.
        /// </summary>
        protected virtual string HeadlineText
        {
            get
            {
                if (!string.IsNullOrEmpty(CommodityDescription))
                {
                    return CommodityDescription;
                }
                return BoxCommodity;
            }
        }

        /// <summary>
        /// "d3" pads to three digits for ^FO. A 19-character code gives 40, written "040", and a
        /// 12-character code gives "160".
        /// </summary>
        protected virtual string GetTrackingBarcodeOffset(string trackingNumber)
        {
            return GetBarcodeOffsetForLength((trackingNumber ?? string.Empty).Length).ToString("d3");
        }

        protected virtual int GetQrMagnification(string qrReference)
        {
            return GetQrMagnificationForLength((qrReference ?? string.Empty).Length);
        }

        /// <summary>
        /// A reference of 64 characters or fewer prints at magnification 4, and anything longer
        /// prints at 3. A 100-character reference therefore gets 3.
        /// </summary>
        private static int GetQrMagnificationForLength(int length)
        {
            return length <= 64 ? 4 : 3;
        }

        /// <summary>
        /// Lengths of 4 or less all share offset 300, and 20 or more all share 20. In between, the
        /// offset falls by 10 to 20 dots for each extra character.
        /// </summary>
        private static int GetBarcodeOffsetForLength(int length)
        {
            if (length <= 4)
            {
                return 300;
            }

            switch (length)
            {
                case 5: return 280;
                case 6: return 260;
                case 7: return 240;
                case 8: return 230;
                case 9: return 220;
                case 10: return 200;
                case 11: return 180;
                case 12: return 160;
                case 13: return 140;
                case 14: return 120;
                case 15: return 110;
                case 16: return 100;
                case 17: return 80;
                case 18: return 60;
                case 19: return 40;
                default: return 20;
            }
        }
    }

    #region Empty Template
    /// <summary>
    /// Every output of this template is an empty string, so selecting it sends no printer commands.
    /// </summary>
    [LabelTemplate(LabelTemplateOption.EmptyZebraLabel)]
    internal class LabelTemplateV50_EMPTY : LabelTemplate
    {
        #region Constructor

        public LabelTemplateV50_EMPTY() : base() { }
        #endregion

        #region Overridden Methods
        public override string GetLabelContentForPrint()
        {
            return string.Empty;
        } 
        public override string GetLabelContentForMonochrome()
        {
            return string.Empty;
        }

        public override string GetLabelContentForColor()
        {
            return string.Empty;
        }
        #endregion
    }
    #endregion
}
