/*
 * Turns one shipment piece's data into printer command text for DHL labels in three printer
 * languages: ZPL through BuildZplLabel, line-oriented record text through BuildDplLabel, and SATO
 * escape sequences through BuildSatoLabel. Callers set the write-only properties first, and many
 * of those setters uppercase their value. They then call one builder, which reads the private
 * fields and returns a single string ready to send to a printer. BuildZplLabel picks an
 * international or domestic layout and may chain several complete ^XA...^XZ formats in one string:
 * a temporary label, the main label, an archive copy, service alerts or a return label. Small
 * private helpers wrap substring, case, length and escape-character work for the builders.
 */
namespace dfx
{
    using System;

    /// <summary>
    /// Mutable per-piece builder that checks nothing on set. Missing or malformed values only
    /// surface when a builder parses or slices them, for example Convert.ToInt32 on productCode,
    /// Convert.ToDecimal on weightDecimal, or Mid on waybill and ZIP codes.
    /// </summary>
    internal class DhlLabelBuilder
    {
        /// <summary>
        /// Shipper fields. The express and worldwide ZPL layouts print them under FM:, the DPL and
        /// SATO layouts under FROM:, and the domestic return label moves them into its TO: area.
        /// </summary>
        private string shipperName;
        private string shipperContact;
        private string shipperAddress;
        private string shipperCity;
        private string shipperState;
        private string shipperZip;
        private string shipperPhone;
        private string shipperCountry;
        /// <summary>
        /// Recipient fields. Most layouts print the prebuilt recipientLines rather than these, but
        /// recipientZip, recipientCountry, recipientPhone, recipientAttention, recipientCity and
        /// recipientState are read directly by some layouts.
        /// </summary>
        private string recipientCompany;
        private string recipientAttention;
        private string recipientAddress1;
        private string recipientAddress2;
        private string recipientAddress3;
        private string recipientCity;
        private string recipientState;
        private string recipientZip;
        private string recipientCountry;
        private string recipientPhone;
        private string senderReference;
        /// <summary>
        /// pieceCount and pieceNumber drive the n/m piece counter and the temporary-label test,
        /// which compares pieceNumber with pieceCount. They also limit the archive, Saturday and
        /// neutral-delivery extras to piece 1.
        /// </summary>
        private int pieceCount;
        private int pieceNumber;
        private string shipmentKey;
        /// <summary>
        /// Three weight forms are kept apart. weightDecimal is parsed with Convert.ToDecimal for
        /// domestic express labels. weightPounds is parsed with Convert.ToInt32 on e-VS labels and
        /// has its length measured for DPL and SATO alignment. weightText is printed exactly as
        /// given on worldwide labels.
        /// </summary>
        private string weightDecimal;
        private string weightPounds;
        private string weightText;
        private string shipDate;
        private string labelDate;
        private string deliveryDay;
        private string deliveryDaySuffix;
        private string serviceName;
        private string serviceDescription;
        /// <summary>
        /// waybill is sliced with Mid in several ZPL layouts, so its length matters. The transport
        /// collect alerts need at least 10 characters, and the domestic e-VS layout needs at least
        /// 22.
        /// </summary>
        private string waybill;
        private string returnWaybill;
        private string productCode;
        private string originCode;
        private string returnOriginCode;
        private string destinationCode;
        private string accountNumber;
        /// <summary>
        /// specialHandling is trimmed in the worldwide, express, return and e-VS ZPL layouts, so it
        /// must be non-null whenever any of those is built. The exact value GHAZ gets a repeated
        /// banner and, on e-VS labels, an ORM-D bar.
        /// </summary>
        private string specialHandling;
        private string specialHandlingCode;
        /// <summary>
        /// Service option flags that add, move or swap printed fields. transportCollect works
        /// together with transportCollectType, which also selects the service type text and the
        /// alert labels.
        /// </summary>
        private bool returnServiceRequested;
        private bool undeliverableCheck;
        private bool carrierLeaveIfNoResponse;
        private bool deliveryConfirmation;
        private bool valueProtection;
        private string insuredValue;
        private bool collectOnDelivery;
        private string codAmount;
        private string codPaymentType;
        private string codPaymentDetail;
        private bool saturdayDelivery;
        private bool hsigService;
        private bool hsprService;
        private bool hsaoService;
        private bool hsasService;
        private bool neutralDelivery;
        private bool dutiesPaid;
        private bool transportCollect;
        private string transportCollectType;
        private string customsCurrency;
        private string customsValue;
        private string customsDescription;
        /// <summary>
        /// labelHeader and labelFooter are raw command text spliced unchanged into ZPL and DPL
        /// output, right after a format starts and just before it ends. They must therefore already
        /// be in the target printer language; a null value adds nothing.
        /// </summary>
        private string labelHeader;
        private string labelFooter;
        /// <summary>
        /// DDU fields fill the DHL DELIVER TO block of the domestic e-VS ZPL label and the AIRBORNE
        /// DELIVER TO block of the DPL 118/120 label. dduZip also supplies the e-VS routing
        /// barcode.
        /// </summary>
        private string dduLocation;
        private string dduAddress;
        private string dduCityState;
        private string dduZip;
        /// <summary>
        /// Inserted after the literal 2L in the domestic ZPL routing barcodes and their captions.
        /// </summary>
        private string routingPrefix;
        private bool hideCarrierLogo;
        private bool printReturnLabel;
        private bool showAccount;
        private bool copyRequested;
        private string referenceNote;
        private string contentsDescription;
        private bool worldwidePackage;
        private bool suppressTemporaryLabel;
        private string unitId;
        private bool suppressDeliveryDay;
        private bool printInvoice;
        private string invoiceNumber;
        private string sedText;
        private string serviceType;
        private string usdCharge;
        private string barcodeSuffix;
        private string extraLine;
        private string footerLine1;
        private string footerLine2;
        private string remarks;
        private bool printCustomsForm;
        private bool printPackingList;
        /// <summary>
        /// serviceCode is printed large in ZPL headers and in the DPL and SATO SERVICE field. The
        /// exact values WPX, EXP+, 2ND, GDS, EXP and &lt;&gt;&lt;&gt; switch the reverse-video
        /// boxes and font width in ZPL.
        /// </summary>
        private string serviceCode;
        /// <summary>
        /// isInternational picks the ZPL branch. When true, it allows the temporary and worldwide
        /// labels; when false, it selects the domestic express or e-VS layouts. It has no effect on
        /// DPL or SATO output.
        /// </summary>
        private bool isInternational;
        private string routeLine1;
        private string routeLine2;
        private string routeLine3;
        private string returnRouteLine1;
        private string returnRouteLine2;
        private string returnRouteLine3;
        /// <summary>
        /// evsDate is printed as Date on e-VS ZPL labels and as SHIP DATE in the DPL and SATO
        /// 118/120 layouts. The other DPL and SATO layouts print shipDate instead.
        /// </summary>
        private string evsDate;
        private string[] senderLines = new string[8];
        /// <summary>
        /// Eight prebuilt recipient lines. Layouts pick different index ranges: 0 to 5 on the
        /// temporary label, 1 to 7 on worldwide and express labels, 2 to 7 or 4 to 7 on e-VS
        /// labels, 3 to 6 on the return label and 0 to 4 in DPL and SATO. Unfilled slots are null,
        /// which string concatenation prints as empty.
        /// </summary>
        private string[] recipientLines = new string[8];

        /// <summary>
        /// Write-only, like most properties in this class. Uppercasing setters call ToUpper on the
        /// value, so passing null throws NullReferenceException, and the case mapping follows the
        /// current culture.
        /// </summary>
        public string ShipperName
        {
            set
            {
                this.shipperName = value.ToUpper();
            }
        }

        public string ShipperContact
        {
            set
            {
                this.shipperContact = value.ToUpper();
            }
        }

        public string ShipperAddress
        {
            set
            {
                this.shipperAddress = value.ToUpper();
            }
        }

        public string ShipperCity
        {
            set
            {
                this.shipperCity = value.ToUpper();
            }
        }

        public string ShipperState
        {
            set
            {
                this.shipperState = value.ToUpper();
            }
        }

        public string ShipperZip
        {
            set
            {
                this.shipperZip = value.ToUpper();
            }
        }

        public string ShipperPhone
        {
            set
            {
                this.shipperPhone = value.ToUpper();
            }
        }

        public string ShipperCountry
        {
            set
            {
                this.shipperCountry = value.ToUpper();
            }
        }

        public string RecipientCompany
        {
            set
            {
                this.recipientCompany = value.ToUpper();
            }
        }

        public string RecipientAttention
        {
            set
            {
                this.recipientAttention = value.ToUpper();
            }
        }

        public string RecipientAddress1
        {
            set
            {
                this.recipientAddress1 = value.ToUpper();
            }
        }

        public string RecipientAddress2
        {
            set
            {
                this.recipientAddress2 = value.ToUpper();
            }
        }

        public string RecipientAddress3
        {
            set
            {
                this.recipientAddress3 = value.ToUpper();
            }
        }

        public string RecipientCity
        {
            set
            {
                this.recipientCity = value.ToUpper();
            }
        }

        public string RecipientState
        {
            set
            {
                this.recipientState = value.ToUpper();
            }
        }

        public string RecipientZip
        {
            set
            {
                this.recipientZip = value.ToUpper();
            }
        }

        public string RecipientCountry
        {
            set
            {
                this.recipientCountry = value.ToUpper();
            }
        }

        public string RecipientPhone
        {
            set
            {
                this.recipientPhone = value.ToUpper();
            }
        }

        public string SenderReference
        {
            set
            {
                this.senderReference = value.ToUpper();
            }
        }

        /// <summary>
        /// Stored unchanged. BuildDplLabel and BuildSatoLabel read its Length, so it must be set
        /// before either runs.
        /// </summary>
        public string WeightPounds
        {
            set
            {
                this.weightPounds = value;
            }
        }

        public string WeightText
        {
            set
            {
                this.weightText = value;
            }
        }

        /// <summary>
        /// Stored unchanged. The express and return ZPL labels parse it with Convert.ToDecimal in
        /// the current culture and format it as ##,##0.00, so "1234.5" prints 1,234.50 LBS. A null
        /// value converts to zero and prints 0.00.
        /// </summary>
        public string WeightDecimal
        {
            set
            {
                this.weightDecimal = value;
            }
        }

        /// <summary>
        /// Compared with pieceCount and with 1. A value equal to pieceCount suppresses the
        /// temporary label, and only piece 1 receives the archive, Saturday and neutral-delivery
        /// extras.
        /// </summary>
        public int PieceNumber
        {
            set
            {
                this.pieceNumber = value;
            }
        }

        public string ShipmentKey
        {
            set
            {
                this.shipmentKey = value;
            }
        }

        public int PieceCount
        {
            set
            {
                this.pieceCount = value;
            }
        }

        public string ShipDate
        {
            set
            {
                this.shipDate = value;
            }
        }

        public string LabelDate
        {
            set
            {
                this.labelDate = value;
            }
        }

        public string DeliveryDay
        {
            set
            {
                this.deliveryDay = value;
            }
        }

        public string DeliveryDaySuffix
        {
            set
            {
                this.deliveryDaySuffix = value;
            }
        }

        public string ServiceName
        {
            set
            {
                this.serviceName = value;
            }
        }

        public string ServiceDescription
        {
            set
            {
                this.serviceDescription = value;
            }
        }

        /// <summary>
        /// Printed and barcoded in every layout. The ZPL alerts print it in 3-4-3 groups, so
        /// "1234567890" reads "123 4567 890".
        /// </summary>
        public string Waybill
        {
            set
            {
                this.waybill = value;
            }
        }

        /// <summary>
        /// Read only by the domestic express return label, where it is barcoded with a Z prefix.
        /// </summary>
        public string ReturnWaybill
        {
            set
            {
                this.returnWaybill = value;
            }
        }

        public string ProductCode
        {
            set
            {
                this.productCode = value;
            }
        }

        public string OriginCode
        {
            set
            {
                this.originCode = value;
            }
        }

        /// <summary>
        /// Printed as ORIGIN on the domestic return label in place of originCode.
        /// </summary>
        public string ReturnOriginCode
        {
            set
            {
                this.returnOriginCode = value;
            }
        }

        public string DestinationCode
        {
            set
            {
                this.destinationCode = value;
            }
        }

        public string AccountNumber
        {
            set
            {
                this.accountNumber = value;
            }
        }

        public bool ReturnServiceRequested
        {
            set
            {
                this.returnServiceRequested = value;
            }
        }

        public bool UndeliverableCheck
        {
            set
            {
                this.undeliverableCheck = value;
            }
        }

        public bool CarrierLeaveIfNoResponse
        {
            set
            {
                this.carrierLeaveIfNoResponse = value;
            }
        }

        public bool DeliveryConfirmation
        {
            set
            {
                this.deliveryConfirmation = value;
            }
        }

        /// <summary>
        /// One of the few properties with a getter. Builders compare it with GHAZ and, in most ZPL
        /// layouts, call Trim on it.
        /// </summary>
        public string SpecialHandling
        {
            get
            {
                return this.specialHandling;
            }
            set
            {
                this.specialHandling = value;
            }
        }

        public string SpecialHandlingCode
        {
            get
            {
                return this.specialHandlingCode;
            }
            set
            {
                this.specialHandlingCode = value;
            }
        }

        public bool ValueProtection
        {
            set
            {
                this.valueProtection = value;
            }
        }

        public string InsuredValue
        {
            set
            {
                this.insuredValue = value;
            }
        }

        public bool CollectOnDelivery
        {
            set
            {
                this.collectOnDelivery = value;
            }
        }

        /// <summary>
        /// Its Length chooses the horizontal start of the COD AMOUNT text in DPL and SATO output,
        /// so a longer amount starts further over.
        /// </summary>
        public string CodAmount
        {
            set
            {
                this.codAmount = value;
            }
        }

        public string CodPaymentType
        {
            set
            {
                this.codPaymentType = value;
            }
        }

        public string CodPaymentDetail
        {
            set
            {
                this.codPaymentDetail = value;
            }
        }

        public bool SaturdayDelivery
        {
            set
            {
                this.saturdayDelivery = value;
            }
        }

        public bool HsigService
        {
            set
            {
                this.hsigService = value;
            }
        }

        public bool HsprService
        {
            set
            {
                this.hsprService = value;
            }
        }

        public bool HsaoService
        {
            set
            {
                this.hsaoService = value;
            }
        }

        public bool HsasService
        {
            set
            {
                this.hsasService = value;
            }
        }

        public bool NeutralDelivery
        {
            set
            {
                this.neutralDelivery = value;
            }
        }

        public bool DutiesPaid
        {
            set
            {
                this.dutiesPaid = value;
            }
        }

        public bool TransportCollect
        {
            set
            {
                this.transportCollect = value;
            }
        }

        public string TransportCollectType
        {
            set
            {
                this.transportCollectType = value;
            }
        }

        public string CustomsCurrency
        {
            set
            {
                this.customsCurrency = value;
            }
        }

        public string CustomsValue
        {
            set
            {
                this.customsValue = value;
            }
        }

        public string CustomsDescription
        {
            set
            {
                this.customsDescription = value;
            }
        }

        /// <summary>
        /// Spliced verbatim after the format start in ZPL and DPL output. An empty value adds
        /// nothing to the job.
        /// </summary>
        public string LabelHeader
        {
            set
            {
                this.labelHeader = value;
            }
        }

        public string LabelFooter
        {
            set
            {
                this.labelFooter = value;
            }
        }

        public string DduLocation
        {
            set
            {
                this.dduLocation = value;
            }
        }

        public string DduAddress
        {
            set
            {
                this.dduAddress = value;
            }
        }

        public string DduCityState
        {
            set
            {
                this.dduCityState = value;
            }
        }

        public string DduZip
        {
            set
            {
                this.dduZip = value;
            }
        }

        public string RoutingPrefix
        {
            set
            {
                this.routingPrefix = value;
            }
        }

        public bool HideCarrierLogo
        {
            set
            {
                this.hideCarrierLogo = value;
            }
        }

        public bool PrintReturnLabel
        {
            set
            {
                this.printReturnLabel = value;
            }
        }

        public bool ShowAccount
        {
            set
            {
                this.showAccount = value;
            }
        }

        public bool CopyRequested
        {
            set
            {
                this.copyRequested = value;
            }
        }

        public string ReferenceNote
        {
            set
            {
                this.referenceNote = value;
            }
        }

        /// <summary>
        /// Uppercased on set. The domestic ZPL layouts omit the Description line when it is left
        /// unset or empty.
        /// </summary>
        public string ContentsDescription
        {
            set
            {
                this.contentsDescription = value.ToUpper();
            }
        }

        public bool WorldwidePackage
        {
            set
            {
                this.worldwidePackage = value;
            }
        }

        public bool SuppressTemporaryLabel
        {
            set
            {
                this.suppressTemporaryLabel = value;
            }
        }

        /// <summary>
        /// Uppercased. Printed as UnitID on barcoded labels and inside the No. line of the
        /// transport collect alerts.
        /// </summary>
        public string UnitId
        {
            set
            {
                this.unitId = value.ToUpper();
            }
        }

        public bool SuppressDeliveryDay
        {
            set
            {
                this.suppressDeliveryDay = value;
            }
        }

        public bool PrintInvoice
        {
            set
            {
                this.printInvoice = value;
            }
        }

        public string InvoiceNumber
        {
            set
            {
                this.invoiceNumber = value.ToUpper();
            }
        }

        public string SedText
        {
            set
            {
                this.sedText = value.ToUpper();
            }
        }

        /// <summary>
        /// The stored value is replaced by AppendServiceType whenever the worldwide body covers
        /// products 316 to 318. A value set here therefore does not reach that label.
        /// </summary>
        public string ServiceType
        {
            set
            {
                this.serviceType = value.ToUpper();
            }
        }

        public string UsdCharge
        {
            set
            {
                this.usdCharge = value.ToUpper();
            }
        }

        /// <summary>
        /// Uppercased. Appended to originCode and destinationCode to form the data of the worldwide
        /// Code 128 barcode.
        /// </summary>
        public string BarcodeSuffix
        {
            set
            {
                this.barcodeSuffix = value.ToUpper();
            }
        }

        /// <summary>
        /// Has a getter. The domestic express layout prints it at row 525, the same origin the COD
        /// amount line uses.
        /// </summary>
        public string ExtraLine
        {
            get
            {
                return this.extraLine;
            }
            set
            {
                this.extraLine = value.ToUpper();
            }
        }

        public string FooterLine1
        {
            set
            {
                this.footerLine1 = value.ToUpper();
            }
        }

        public string FooterLine2
        {
            set
            {
                this.footerLine2 = value.ToUpper();
            }
        }

        public string Remarks
        {
            set
            {
                this.remarks = value.ToUpper();
            }
        }

        public bool PrintCustomsForm
        {
            set
            {
                this.printCustomsForm = value;
            }
        }

        public bool PrintPackingList
        {
            set
            {
                this.printPackingList = value;
            }
        }

        /// <summary>
        /// VB-style Mid with a 1-based index: Mid("1234567890", 8, 3) calls Substring(7, 3) and
        /// returns "890". Unlike VB, it throws ArgumentOutOfRangeException when the string is
        /// shorter than index - 1 + length, and NullReferenceException on null.
        /// </summary>
        private string Mid(string str, int index, int length)
        {
            return str.Substring(index - 1, length);
        }

        /// <summary>
        /// Uppercases with the current culture; null throws.
        /// </summary>
        private string Upper(string str)
        {
            return str.ToUpper();
        }

        /// <summary>
        /// Strips leading and trailing white space. It is used on the first five ZIP characters
        /// before they go into routing barcodes.
        /// </summary>
        private string TrimText(string str)
        {
            return str.Trim();
        }

        /// <summary>
        /// Returns the string length; a null string throws rather than yielding zero.
        /// </summary>
        private int LengthOf(string str)
        {
            return str.Length;
        }

        /// <summary>
        /// Casts a numeric code to a char. The builders call it only with 27, the ESC control
        /// character that prefixes every SATO command.
        /// </summary>
        private char CharFromCode(int code)
        {
            return (char)code;
        }

        /// <summary>
        /// Builds one SATO text item as five ESC-prefixed commands: horizontal position, vertical
        /// position, scale, pitch and text. For example, SatoField("H0820", "V1195", "L0202",
        /// "P01", "UFROM:") yields ESC H0820 ESC V1195 ESC L0202 ESC P01 ESC UFROM:. The text
        /// argument carries its own leading command letters, such as U or WB1.
        /// </summary>
        private string SatoField(string horizontal, string vertical, string scale, string pitch, string text)
        {
            string esc = this.CharFromCode(27).ToString();
            return esc + horizontal + esc + vertical + esc + scale + esc + pitch + esc + text;
        }

        private string AppendServiceType(string label)
        {
            this.serviceType = "DDU";
            // Transport collect types P and S map straight to their own codes and skip the neutral
            // and duties checks.
            if (this.transportCollect)
            {
                if (this.transportCollectType == "P")
                {
                    this.serviceType = "TC-PC";
                }
                else if (this.transportCollectType == "S")
                {
                    this.serviceType = "TC-SC";
                }
                else if (this.transportCollectType == "I" | this.transportCollectType == "T")
                {
                    if (this.neutralDelivery)
                    {
                        this.serviceType = "NDS";
                    }
                    // Tested after neutral delivery, so DDP overrides NDS when both flags are set.
                    if (this.dutiesPaid)
                    {
                        this.serviceType = "DDP";
                    }
                }
            }
            else
            {
                if (this.neutralDelivery)
                {
                    this.serviceType = "NDS";
                }
                if (this.dutiesPaid)
                {
                    this.serviceType = "DDP";
                }
            }
            label = label + "^FO020,0520^ADN,18,10^FDService: " + this.serviceType + "^FS";
            label = label + "^FO020,0540^ADN,18,10^FDSED: " + this.sedText + "^FS";
            return label;
        }

        /// <summary>
        /// Appends the customs line at row 560. Neutral delivery prints See Attached Invoice.
        /// Otherwise, a non-empty customsValue prints in USD with a piece count when pieceCount is
        /// above 1; for example, 250 with 3 pieces gives Customs Value: 250 USD for 3 pcs. An empty
        /// or null value keeps the caption with blank space before USD.
        /// </summary>
        private string AppendCustomsValue(string label)
        {
            if (this.neutralDelivery)
            {
                label = label + "^FO020,0560^ADN,18,10^FDSee Attached Invoice^FS";
            }
            else if (!string.IsNullOrEmpty(this.customsValue))
            {
                if (this.pieceCount > 1)
                {
                    label = label + "^FO020,0560^ADN,18,10^FDCustoms Value: " + this.customsValue + " USD for " + this.pieceCount.ToString() + " pcs^FS";
                }
                else
                {
                    label = label + "^FO020,0560^ADN,18,10^FDCustoms Value: " + this.customsValue + " USD^FS";
                }
            }
            else
            {
                label = label + "^FO020,0560^ADN,18,10^FDCustoms Value:          USD^FS";
            }
            return label;
        }

        /// <summary>
        /// Returns the body of the worldwide label, from the piece counter down to the footer
        /// lines, without ^XA or ^XZ. BuildZplLabel can therefore wrap it for both the main label
        /// and the piece-1 archive copy. It reads fields only, except that AppendServiceType
        /// overwrites serviceType.
        /// </summary>
        private string BuildWorldwideBody()
        {
            string label = "";
            // ^FR with ^GB draws a filled box in reverse-field mode over the service code cell, so
            // WPX prints white on black.
            if (this.serviceCode == "WPX")
            {
                label = label + "^FO288,0000^FR^GB302,87,48^FS";
            }
            label = label + "^FO605,0010^ADN,18,10^FDPieces:^FS";
            // Piece counter such as 2/3, built from pieceNumber and pieceCount.
            label = label + "^FO625,0035^A0N,60,40^FD" + this.pieceNumber.ToString() + "/" + this.pieceCount.ToString() + "^FS";
            label = label + "^FO020,0095^ADN,18,10^FDFM:^FS";
            label = label + "^FO070,0095^ADN,18,10^FD" + this.shipperName + "^FS";
            label = label + "^FO070,0115^ADN,18,10^FD" + this.shipperContact + "^FS";
            label = label + "^FO070,0135^ADN,18,10^FD" + this.shipperAddress + ", " + this.shipperState + "^FS";
            label = label + "^FO070,0155^ADN,18,10^FD" + this.shipperCity + ", " + this.shipperState + "^FS";
            label = label + "^FO070,0175^ADN,18,10^FD" + this.shipperZip + ",  " + this.shipperCountry + "^FS";
            label = label + "^FO070,0195^ADN,18,10^FDPHONE: " + this.shipperPhone + "^FS";
            // The account number appears only when showAccount is set.
            if (this.showAccount)
            {
                label = label + "^FO485,0095^ADN,18,10^FDACCT: " + this.accountNumber + "^FS";
            }
            label = label + "^FO695,0095^ADN,18,10^FDORIGIN:^FS";
            label = label + "^FO705,0125^A0N,60,40^FD" + this.originCode + "^FS";
            label = label + "^FO623,0200^ADN,18,10^FDSENDER'S REF:^FS";
            label = label + "^FO485,0225^ADN,18,10^FD" + this.senderReference + "^FS";
            label = label + "^FO650,0250^ADN,18,10^FDDESTINATION:^FS";
            // The destination code is the largest text on the label, at font height 120.
            label = label + "^FO600,0280^A0N,120,80^FD" + this.destinationCode + "^FS";
            label = label + "^FO020,0220^AON,18,10^FDTO:^FS";
            // The recipient block uses slots 1 through 7. Slots 3 to 7 use a taller 36-dot font,
            // with rows 32 dots apart.
            label = label + "^FO070,0220^ADN,18,10^FD" + this.recipientLines[1] + "^FS";
            label = label + "^FO070,0241^ADN,18,10^FD" + this.recipientLines[2] + "^FS";
            label = label + "^FO070,0262^ADN,36,10^FD" + this.recipientLines[3] + "^FS";
            label = label + "^FO070,0294^ADN,36,10^FD" + this.recipientLines[4] + "^FS";
            label = label + "^FO070,0326^ADN,36,10^FD" + this.recipientLines[5] + "^FS";
            label = label + "^FO070,0358^ADN,36,10^FD" + this.recipientLines[6] + "^FS";
            label = label + "^FO070,0390^ADN,36,10^FD" + this.recipientLines[7] + "^FS";
            label = label + "^FO525,0404^AON,18,10^FDTEL:^FS";
            label = label + "^FO572,0390^ADN,36,10^FD" + this.recipientPhone + "^FS";
            // A ^GB with zero height draws a horizontal rule 790 dots wide and 3 thick, separating
            // the address area from the handling band.
            label = label + "^FO005,0425^GB790,0,3^FS";
            // Trim throws on a null specialHandling. Blank text leaves the band empty and skips
            // the reverse box.
            if (this.specialHandling.Trim().Length > 0)
            {
                label = label + "^FO030,0433^A0N,70,70^FD" + this.specialHandling + "^FS";
                // The reverse box is drawn after the text, so the handling code prints inverted.
                label = label + "^FO005,0428^FR^GB640,62,38^FS";
            }
            label = label + "^FO645,0425^GB0,065,3^FS";
            // Only product 316 shows the delivery day, in the cell right of the vertical rule at x
            // 645.
            if (this.productCode == "316")
            {
                label = label + "^FO750,0430^ADN,18,10^FDDay^FS";
                label = label + "^FO680,0455^ADN,36,20^FD" + this.deliveryDay + "^FS";
            }
            label = label + "^FO005,0490^GB790,0,3^FS";
            label = label + "^FO020,0500^ADN,18,10^FDDescription: " + this.contentsDescription + "^FS";
            // Products 316, 317 and 318 carry service type and customs lines; other codes leave
            // rows 520 to 560 empty. recipientCountry is compared with the full word CANADA, and
            // Canada always gets a customs line. Outside Canada, 317 and 318 print NVD while 316
            // prints the customs value.
            if (this.productCode == "316" | this.productCode == "317" | this.productCode == "318")
            {
                label = this.AppendServiceType(label);
                if (this.recipientCountry == "CANADA")
                {
                    label = this.AppendCustomsValue(label);
                }
                else if (this.productCode == "317" | this.productCode == "318")
                {
                    label = label + "^FO020,0560^ADN,18,10^FDNVD^FS";
                }
                else
                {
                    label = this.AppendCustomsValue(label);
                }
            }
            // The weight text is printed unparsed. With more than one piece, it is labeled as
            // covering all of them, for example WGT: 12 lb for 3 pcs.
            if (this.pieceCount > 1)
            {
                label = label + "^FO495,0530^ADN,18,10^FDWGT: " + this.weightText + " lb for " + this.pieceCount.ToString() + " pcs^FS";
            }
            else
            {
                label = label + "^FO495,0530^ADN,18,10^FDWGT: " + this.weightText + " lb^FS";
            }
            label = label + "^FO495,0555^ADN,18,10^FDDATE: " + this.shipDate + "^FS";
            label = label + "^FO020,0580^A0N,20,18^FDThese commodities, technology, or software were exported from the United States in accordance with the^FS";
            label = label + "^FO020,0600^A0N,20,18^FDExport administration regulations.  Division contrary to U.S law prohibitied. Shipment may be carried via^FS";
            label = label + "^FO020,0620^A0N,20,18^FDintermediate stopping places which DHL deems appropriate.  DHL standard terms and conditions apply.^FS";
            // Code 128 barcode (^BC) of origin, destination and barcode suffix concatenated. The
            // same string is printed beneath it as text.
            label = label + "^FO250,0678^BY4,3.0^BCN,210,N,N^FD" + this.originCode + this.destinationCode + this.barcodeSuffix + "^FS";
            label = label + "^FO250,0898^ADN,18,10^FD" + this.originCode + this.destinationCode + this.barcodeSuffix + "^FS";
            label = label + "^FO440,0898^ADN,18,10^FDUnitID: " + this.unitId + "^FS";
            // Code 39 barcode (^B3) of the waybill; the caption below repeats it as text.
            label = label + "^FO100,0923^BY3,3.0^B3N,N,210,N,N^FD" + this.waybill + "^FS";
            label = label + "^FO100,1143^ADN,36,10^FDWAYBILL: " + this.waybill + "^FS";
            label = label + "^FO385,1150^ADN,18,10^FD(Non-negotiable)^FS";
            label = label + "^FO020,1182^ADN,18,10^FD" + this.footerLine1 + "^FS";
            label = label + "^FO020,1202^ADN,18,10^FD" + this.footerLine2 + "^FS";
            // Fixed version stamp in small text at the bottom right, repeated on most ZPL formats
            // built here.
            label = label + "^FO600,1200^ABN,11,07^FDRSE v3.0 Z300dpi 07/07^FS";
            return label;
        }

        /// <summary>
        /// Opens a new ZPL format for a one-page service alert. It prints the optional logo, the
        /// instruction to affix it to piece 1, the waybill and a thick reverse-field frame. It does
        /// not close the format: each caller adds its alert text and then ^XZ.
        /// </summary>
        private string BuildAlertHeader()
        {
            string label = "^XA^LH000,000^PRD";
            if (!this.hideCarrierLogo)
            {
                label = label + "^FO025,0010^A0N,60,40^FD==DHL==^FS";
                label = label + "^FO070,0060^ABN,22,14^FDEXPRESS^FS";
            }
            label = label + "^FO290,0020^A0N,40,40^FDAffix to piece 1 of Shipment^FS";
            label = label + "^FO200,0155^A0N,40,40^FDWAYBILL: " + this.waybill + "^FS";
            label = label + "^FO010,0200^FR^GB785,787,60^FS";
            return label;
        }

        /// <summary>
        /// Produces the ZPL job for the current piece, possibly several labels in one string.
        /// International pieces can get a temporary label and, when worldwidePackage is set, a
        /// worldwide label plus optional archive and alert labels. Domestic pieces get an express
        /// layout for product codes up to 309 or an e-VS layout above that, and the express layout
        /// can be followed by a return label. An international piece without worldwidePackage gets
        /// only the temporary label, or an empty string when that is suppressed or this is the last
        /// piece.
        /// </summary>
        internal string BuildZplLabel()
        {
            string label = "";
            // The & operator evaluates all three operands. The temporary label is made for every
            // piece except the last: with pieceCount 3, pieces 1 and 2 get one and piece 3 does
            // not.
            if (this.isInternational & !this.suppressTemporaryLabel & !(this.pieceNumber == this.pieceCount))
            {
                // ^XA starts a format, ^LH000,000 puts the label home at the top-left corner and
                // ^PR sets the print rate. Every format here ends with ^XZ, so formats can be
                // chained in one string.
                label = label + "^XA^LH000,000^PRD";
                label = label + "^FO030,0070^ADN,90,25^FDDHL TEMPORARY LABEL^FS";
                label = label + "^FO030,0170^ADN,90,25^FD*******************^FS";
                label = label + "^FO030,0320^ADN,36,20^FDPACKAGE # " + this.pieceNumber.ToString() + " OF " + this.pieceCount.ToString() + "^FS";
                label = label + "^FO030,0380^ADN,36,20^FDTRACKING # " + this.waybill + "^FS";
                label = label + "^FO020,0585^AON,23,10^FDTO:^FS";
                // The temporary label uses recipient slots 0 to 5, followed by country and ZIP on
                // the last line.
                label = label + "^FO060,0585^AON,23,10^FD" + this.recipientLines[0] + "^FS";
                label = label + "^FO060,0610^AON,23,10^FD" + this.recipientLines[1] + "^FS";
                label = label + "^FO060,0635^AON,23,10^FD" + this.recipientLines[2] + "^FS";
                label = label + "^FO060,0660^AON,23,10^FD" + this.recipientLines[3] + "^FS";
                label = label + "^FO060,0685^AON,23,10^FD" + this.recipientLines[4] + "^FS";
                label = label + "^FO060,0710^AON,23,10^FD" + this.recipientLines[5] + "^FS";
                label = label + "^FO060,0735^AON,23,10^FD" + this.recipientCountry + "  " + this.recipientZip + "^FS";
                label = label + "^FO130,0820^ADN,90,25^FDPLACE ACTUAL^FS";
                label = label + "^FO130,0940^ADN,90,25^FDCARRIER LABEL^FS";
                label = label + "^FO130,1060^ADN,90,25^FDOVER THIS LABEL^FS";
                label = label + "^FO600,1200^ABN,11,07^FDRSE v3.0 Z300dpi 07/07^FS";
                label = label + "^XZ";
            }
            // The worldwide label draws its header band here; everything from the piece counter
            // down comes from BuildWorldwideBody.
            if (this.isInternational & this.worldwidePackage)
            {
                label = label + "^XA^LH000,000^PRD";
                label = label + this.labelHeader;
                label = label + "^FO005,0087^GB790,0,3^FS";
                label = label + "^FO285,0000^GB0,087,3^FS";
                label = label + "^FO590,0000^GB0,087,3^FS";
                if (!this.hideCarrierLogo)
                {
                    label = label + "^FO025,0010^A0N,60,40^FD==DHL==^FS";
                    label = label + "^FO070,0060^ABN,22,14^FDEXPRESS^FS";
                }
                // Service code in the middle header cell, between the vertical rules at x 285 and
                // 590.
                label = label + "^FO360,0009^A0N,100,95^FD" + this.serviceCode + "^FS";
                label = label + this.BuildWorldwideBody();
                label = label + this.labelFooter;
                label = label + "^XZ";
                // Archive copy for piece 1 of product 316, printed without labelHeader or
                // labelFooter. Because & does not short-circuit, Convert.ToInt32(productCode) runs
                // for every piece and throws FormatException on non-numeric codes.
                if (this.pieceNumber == 1 & Convert.ToInt32(this.productCode) == 316)
                {
                    label = label + "^XA^LH000,000^PRD";
                    label = label + "^FO005,0087^GB790,0,3^FS";
                    label = label + "^FO285,0000^GB0,087,3^FS";
                    label = label + "^FO590,0000^GB0,087,3^FS";
                    if (!this.hideCarrierLogo)
                    {
                        label = label + "^FO025,0010^A0N,60,40^FD==DHL==^FS";
                        label = label + "^FO070,0060^ABN,22,14^FDEXPRESS^FS";
                    }
                    // The archive copy replaces the large service code with ARCHIVE WPX and Place
                    // in Pouch.
                    label = label + "^FO322,0010^A0N,40,40^FDARCHIVE WPX^FS";
                    label = label + "^FO320,0053^A0N,40,40^FDPlace in Pouch^FS";
                    label = label + this.BuildWorldwideBody();
                    label = label + "^XZ";
                }
                // The Saturday and neutral-delivery alerts each print once, on piece 1, and both
                // can appear in the same job.
                if (this.saturdayDelivery & this.pieceNumber == 1)
                {
                    label = label + this.BuildAlertHeader();
                    label = label + "^FO080,0280^A0N,100,100^FDSERVICE ALERT^FS";
                    label = label + "^FO085,0480^A0N,140,140^FDSATURDAY^FS";
                    label = label + "^FO110,0620^A0N,140,140^FDDELIVERY^FS";
                    label = label + "^FO600,1200^ABN,11,07^FDRSE v3.0 Z300dpi 07/07^FS";
                    label = label + "^XZ";
                }
                if (this.neutralDelivery & this.pieceNumber == 1)
                {
                    label = label + this.BuildAlertHeader();
                    label = label + "^FO080,0280^A0N,100,100^FDSERVICE ALERT^FS";
                    label = label + "^FO130,0480^A0N,140,140^FDNEUTRAL^FS";
                    label = label + "^FO110,0620^A0N,140,140^FDDELIVERY^FS";
                    label = label + "^FO600,1200^ABN,11,07^FDRSE v3.0 Z300dpi 07/07^FS";
                    label = label + "^XZ";
                }
                // Shipper-controlled transport collect alert. No piece number is tested, so it is
                // emitted for every piece. The waybill is shown in 3-4-3 groups and its characters
                // 8 to 10 repeat on the No. line: unitId ABC with waybill 1234567890 gives No. ABC
                // A 890.
                if (this.transportCollect & this.transportCollectType == "S")
                {
                    label = label + this.BuildAlertHeader();
                    label = label + "^FO0095,0280^A0N,70,65^FDSHIPPER CONTROLLED^FS";
                    label = label + "^FO0115,0350^A0N,70,65^FDTRANSPORT COLLECT^FS";
                    label = label + "^FO070,0410^GB665,0,3^FS";
                    label = label + "^FO0080,0420^A0N,27,27^FDTRANSPORT CHARGES FOR THIS PACKAGE ARE PAYABLE^FS";
                    label = label + "^FO0130,0450^A0N,27,27^FDBY THE RECEIVER AT THE SHIPPERS'S REQUEST^FS";
                    label = label + "^FO070,0480^GB665,0,3^FS";
                    label = label + "^FO0080,0490^A0N,35,35^FDWB No.^FS";
                    label = label + "^FO0500,0490^A0N,35,35^FD" + this.Mid(this.waybill, 1, 3) + " " + this.Mid(this.waybill, 4, 4) + " " + this.Mid(this.waybill, 8, 3) + "^FS";
                    label = label + "^FO070,0525^GB665,0,3^FS";
                    label = label + "^FO080,0545^A0N,35,35^FDSHIPMENT VALUE PROTECTION^FS";
                    // YES or NO inside a small reverse box reports value protection.
                    if (this.valueProtection)
                    {
                        label = label + "^FO590,0545^A0N,35,35^FDYES^FS";
                    }
                    else
                    {
                        label = label + "^FO587,0545^A0N,35,35^FDNO^FS";
                    }
                    label = label + "^FO580,0535^FR^GB75,45,03^FS";
                    label = label + "^FO070,0590^GB665,0,3^FS";
                    label = label + "^FO0080,0600^A0N,35,35^FDAcc No.^FS";
                    label = label + "^FO0500,0600^A0N,35,35^FD" + this.accountNumber + "^FS";
                    label = label + "^FO070,0635^GB665,0,3^FS";
                    label = label + "^FO080,0650^A0N,35,35^FDTOTAL ORIGIN CHARGE^FS";
                    label = label + "^FO100,0685^A0N,30,20^FD(LOCAL CURRENCY)^FS";
                    label = label + "^FO080,0720^A0N,35,35^FDUS$ CHARGE^FS";
                    // The US dollar charge prints as set, after a fixed US$ prefix.
                    label = label + "^FO470,0720^A0N,35,35^FDUS$ " + this.usdCharge + "^FS";
                    label = label + "^FO070,0760^GB665,0,3^FS";
                    label = label + "^FO080,0775^A0N,35,35^FDAMOUNT PAYABLE^FS";
                    label = label + "^FO080,0815^A0N,33,35^FDBY RECEIVER^FS";
                    label = label + "^FO070,0855^GB665,0,3^FS";
                    label = label + "^FO150,0875^A0N,50,50^FDNo. " + this.unitId + " A " + this.Mid(this.waybill, 8, 3) + "^FS";
                    label = label + "^FO600,1200^ABN,11,07^FDRSE v3.0 Z300dpi 07/07^FS";
                    label = label + "^XZ";
                }
                // Plain transport collect alert. It has the same frame, but a courier notice
                // replaces the account and charge fields.
                if (this.transportCollect & this.transportCollectType == "P")
                {
                    label = label + this.BuildAlertHeader();
                    label = label + "^FO0130,0280^A0N,110,110^FDTRANSPORT^FS";
                    label = label + "^FO0200,0380^A0N,110,110^FDCOLLECT^FS";
                    label = label + "^FO070,0470^GB665,0,3^FS";
                    label = label + "^FO0080,0480^A0N,27,27^FDTRANSPORT CHARGES FOR THIS PACKAGE ARE PAYABLE^FS";
                    label = label + "^FO0130,0510^A0N,27,27^FDBY THE RECEIVER AT THE SHIPPERS'S REQUEST^FS";
                    label = label + "^FO070,0540^GB665,0,3^FS";
                    label = label + "^FO0080,0565^A0N,35,35^FDWB No.^FS";
                    label = label + "^FO0500,0565^A0N,35,35^FD" + this.Mid(this.waybill, 1, 3) + " " + this.Mid(this.waybill, 4, 4) + " " + this.Mid(this.waybill, 8, 3) + "^FS";
                    label = label + "^FO070,0610^GB665,0,3^FS";
                    label = label + "^FO080,0645^A0N,30,30^FDSHIPMENT VALUE PROTECTION^FS";
                    if (this.valueProtection)
                    {
                        label = label + "^FO580,0645^A0N,35,35^FDYES^FS";
                    }
                    else
                    {
                        label = label + "^FO587,0645^A0N,35,35^FDNO^FS";
                    }
                    label = label + "^FO570,0630^FR^GB75,55,03^FS";
                    label = label + "^FO070,0700^GB665,0,3^FS";
                    label = label + "^FO080,0710^A0N,30,30^FDNotice to delivery couriers: do no deliver the^FS";
                    label = label + "^FO080,0740^A0N,30,30^FDshipment without a notice of chages due unless^FS";
                    label = label + "^FO080,0770^A0N,30,30^FDauthorized by a supervisor.^FS";
                    label = label + "^FO070,0800^GB665,0,3^FS";
                    label = label + "^FO150,0850^A0N,50,50^FDNo. " + this.unitId + " A " + this.Mid(this.waybill, 8, 3) + "^FS";
                    label = label + "^XZ";
                }
            }
            // Domestic layouts: product code 309 or lower gets the express label, and higher codes
            // get the e-VS label with postage indicia. Convert.ToInt32 returns 0 for a null
            // string, so a null code takes the express branch, while non-numeric text throws
            // FormatException.
            if (!this.isInternational)
            {
                if (Convert.ToInt32(this.productCode) <= 309)
                {
                    label = label + "^XA^LH000,000^PRD";
                    label = label + this.labelHeader;
                    label = label + "^FO005,0087^GB790,0,3^FS";
                    label = label + "^FO285,0000^GB0,087,3^FS";
                    label = label + "^FO590,0000^GB0,087,3^FS";
                    if (!this.hideCarrierLogo)
                    {
                        label = label + "^FO025,0010^A0N,60,40^FD==DHL==^FS";
                        label = label + "^FO070,0060^ABN,22,14^FDEXPRESS^FS";
                    }
                    label = label + "^FO360,0007^A0N,100,95^FD" + this.serviceCode + "^FS";
                    // These three service codes get the reverse box, so they print white on black.
                    if (this.serviceCode == "EXP+" | this.serviceCode == "2ND" | this.serviceCode == "GDS")
                    {
                        label = label + "^FO288,0000^FR^GB302,87,48^FS";
                    }
                    label = label + "^FO605,0010^ADN,18,10^FDPieces:^FS";
                    label = label + "^FO625,0035^A0N,60,40^FD" + this.pieceNumber.ToString() + "/" + this.pieceCount.ToString() + "^FS";
                    label = label + "^FO020,0095^ADN,18,10^FDFM:^FS";
                    label = label + "^FO070,0095^ADN,18,10^FD" + this.shipperName + "^FS";
                    label = label + "^FO070,0115^ADN,18,10^FD" + this.shipperContact + "^FS";
                    label = label + "^FO070,0135^ADN,18,10^FD" + this.shipperAddress + "^FS";
                    label = label + "^FO070,0155^ADN,18,10^FD" + this.shipperCity + ", " + this.shipperState + "^FS";
                    label = label + "^FO070,0175^ADN,18,10^FD" + this.shipperZip + ",  " + this.shipperCountry + "^FS";
                    // With undeliverableCheck, the phone line is replaced by a return-address
                    // instruction and the SENDER'S REF caption is dropped. The reference value
                    // still prints.
                    if (this.undeliverableCheck)
                    {
                        label = label + "^FO070,0195^ADN,18,10^FDIF UNDELIVERABLE, CHECK SERV/SERA FOR RETURN ADDRESS^FS";
                    }
                    else
                    {
                        label = label + "^FO070,0195^ADN,18,10^FDPHONE: " + this.shipperPhone + "^FS";
                    }
                    if (this.showAccount)
                    {
                        label = label + "^FO485,0095^ADN,18,10^FDACCT: " + this.accountNumber + "^FS";
                    }
                    label = label + "^FO695,0095^ADN,18,10^FDORIGIN:^FS";
                    label = label + "^FO705,0125^A0N,60,40^FD" + this.originCode + "^FS";
                    if (!this.undeliverableCheck)
                    {
                        label = label + "^FO623,0200^ADN,18,10^FDSENDER'S REF:^FS";
                    }
                    label = label + "^FO485,0225^ADN,18,10^FD" + this.senderReference + "^FS";
                    // The domestic express label shows the recipient ZIP large in the right
                    // column, where the worldwide label shows a destination code.
                    label = label + "^FO670,0280^ADN,18,10^FDPOSTCODE:^FS";
                    label = label + "^FO630,0310^A0N,90,60^FD" + this.recipientZip + "^FS";
                    label = label + "^FO020,0220^AON,18,10^FDTO:^FS";
                    label = label + "^FO070,0220^ADN,18,10^FD" + this.recipientLines[1] + "^FS";
                    label = label + "^FO070,0241^ADN,18,10^FD" + this.recipientLines[2] + "^FS";
                    label = label + "^FO070,0262^ADN,36,10^FD" + this.recipientLines[3] + "^FS";
                    label = label + "^FO070,0294^ADN,36,10^FD" + this.recipientLines[4] + "^FS";
                    label = label + "^FO070,0326^ADN,36,10^FD" + this.recipientLines[5] + "^FS";
                    label = label + "^FO070,0358^ADN,36,10^FD" + this.recipientLines[6] + "^FS";
                    label = label + "^FO070,0390^ADN,36,10^FD" + this.recipientLines[7] + "^FS";
                    label = label + "^FO525,0404^AON,18,10^FDTEL:^FS";
                    label = label + "^FO572,0390^ADN,36,10^FD" + this.recipientPhone + "^FS";
                    label = label + "^FO005,0425^GB790,0,3^FS";
                    if (this.specialHandling.Trim().Length > 0)
                    {
                        // GHAZ is expanded to a repeated GHAZ banner; other values print as given.
                        if (this.specialHandling == "GHAZ")
                        {
                            label = label + "^FO030,0433^A0N,70,30^FDGHAZ-GHAZ-GHAZ-GHAZ-GHAZ-GHAZ^FS";
                        }
                        else
                        {
                            label = label + "^FO030,0433^A0N,70,30^FD" + this.specialHandling + "^FS";
                        }
                        label = label + "^FO005,0428^FR^GB640,62,38^FS";
                    }
                    label = label + "^FO645,0425^GB0,065,3^FS";
                    // The time or day cell needs a non-empty deliveryDay and suppressDeliveryDay
                    // false. Products 301 and 302 print a fixed 10:30 whatever deliveryDay holds.
                    // Products 307 to 309 print deliveryDay plus the uppercased suffix, so 15 and
                    // th give 15TH, and Upper throws if the suffix is null. Other codes leave the
                    // cell empty.
                    if (!string.IsNullOrEmpty(this.deliveryDay) & !this.suppressDeliveryDay)
                    {
                        if (Convert.ToInt32(this.productCode) == 301 | Convert.ToInt32(this.productCode) == 302)
                        {
                            label = label + "^FO747,0430^ADN,18,10^FDTime^FS";
                            label = label + "^FO680,0455^ADN,36,20^FD10:30^FS";
                        }
                        else if (Convert.ToInt32(this.productCode) == 307 | Convert.ToInt32(this.productCode) == 308 | Convert.ToInt32(this.productCode) == 309)
                        {
                            label = label + "^FO750,0430^ADN,18,10^FDDay^FS";
                            label = label + "^FO680,0455^ADN,36,20^FD" + this.deliveryDay + this.Upper(this.deliveryDaySuffix) + "^FS";
                        }
                    }
                    label = label + "^FO005,0490^GB790,0,3^FS";
                    if (!string.IsNullOrEmpty(this.contentsDescription))
                    {
                        label = label + "^FO020,0500^ADN,18,10^FDDescription: " + this.contentsDescription + "^FS";
                    }
                    // extraLine is always emitted; when null, it prints as an empty field.
                    label = label + "^FO020,0525^ADN,18,10^FD" + this.extraLine + "^FS";
                    // COD lines print at rows 525 and 550, the first at the same origin as
                    // extraLine.
                    if (this.collectOnDelivery)
                    {
                        label = label + "^FO020,0525^ADN,18,10^FDCOD Amount: " + this.codAmount + " USD^FS";
                        label = label + "^FO020,0550^ADN,18,10^FDCOD Payment: " + this.codPaymentType + "^FS";
                    }
                    // Convert.ToDecimal throws FormatException on text that is not a number in the
                    // current culture. The format gives two decimals and group separators.
                    label = label + "^FO495,0525^ADN,18,10^FDWGT: " + Convert.ToDecimal(this.weightDecimal).ToString("##,##0.00") + " LBS^FS";
                    // The domestic express label prints labelDate, while the worldwide label
                    // prints shipDate.
                    label = label + "^FO495,0550^ADN,18,10^FDDATE: " + this.labelDate + "^FS";
                    label = label + "^FO170,0573^ADN,18,10^FDDHL standard terms and conditions apply.^FS";
                    // Saturday delivery adds an HSAT Code 39 barcode on the left. The HSIG, HSPR,
                    // HSAS and HSAO barcodes all use origin 550,600, so when several are set they
                    // print at the same spot.
                    if (this.saturdayDelivery)
                    {
                        label = label + "^FO050,0600^BY2,3.0^B3N,N,75,N,N^FDHSAT^FS";
                        label = label + "^FO050,0679^ADN,18,10^FDHSAT^FS";
                    }
                    if (this.hsigService)
                    {
                        label = label + "^FO550,0600^BY2,3.0^B3N,N,75,N,N^FDHSIG^FS";
                        label = label + "^FO550,0679^ADN,18,10^FDHSIG^FS";
                    }
                    if (this.hsprService)
                    {
                        label = label + "^FO550,0600^BY2,3.0^B3N,N,75,N,N^FDHSPR^FS";
                        label = label + "^FO550,0679^ADN,18,10^FDHSPR^FS";
                    }
                    if (this.hsasService)
                    {
                        label = label + "^FO550,0600^BY2,3.0^B3N,N,75,N,N^FDHSAS^FS";
                        label = label + "^FO550,0679^ADN,18,10^FDHSAS^FS";
                    }
                    if (this.hsaoService)
                    {
                        label = label + "^FO550,0600^BY2,3.0^B3N,N,75,N,N^FDHSAO^FS";
                        label = label + "^FO550,0679^ADN,18,10^FDHSAO^FS";
                    }
                    // The routing barcode data is 2L, the routing prefix, and the trimmed first
                    // five ZIP characters; prefix X with ZIP 98121-1234 gives 2LX98121. The
                    // caption below shows the full ZIP. Mid throws if recipientZip is shorter than
                    // five characters.
                    label = label + "^FO050,0702^BY2,2.0^BCN,205,N,N^FD2L" + this.routingPrefix + this.TrimText(this.Mid(this.recipientZip, 1, 5)) + "^FS";
                    label = label + "^FO050,0912^ADN,18,10^FD(2L)" + this.routingPrefix + this.recipientZip + "^FS";
                    label = label + "^FO450,0720^A0N,100,80^FD" + this.routeLine1 + " " + this.routeLine2 + "^FS";
                    label = label + "^FO520,0815^A0N,100,80^FD" + this.routeLine3 + "^FS";
                    label = label + "^FO495,0915^ADN,18,10^FDUnitID: " + this.unitId + "^FS";
                    // Code 39 waybill barcode with a Q prefix; the caption shows the bare waybill.
                    label = label + "^FO050,0938^BY3,3.0^B3N,N,200,N,N^FDQ" + this.waybill + "^FS";
                    label = label + "^FO050,1143^ADN,36,10^FDWAYBILL: " + this.waybill + "^FS";
                    label = label + "^FO335,1150^ADN,18,10^FD(Non-negotiable)^FS";
                    label = label + "^FO020,1182^ADN,18,10^FD" + this.footerLine1 + "^FS";
                    label = label + "^FO020,1202^ADN,18,10^FD" + this.footerLine2 + "^FS";
                    label = label + "^FO600,1200^ABN,11,07^FDRSE v3.0 Z300dpi 07/07^FS";
                    label = label + this.labelFooter;
                    label = label + "^XZ";
                    // The return label is a second format in which shipper and recipient swap
                    // roles. The origin becomes returnOriginCode, the postcode and routing barcode
                    // use shipperZip, and the waybill barcode uses returnWaybill with a Z prefix.
                    // The FM block uses recipient slots 3 to 6, then city, state, and a fixed USA
                    // country.
                    if (this.printReturnLabel)
                    {
                        label = label + "^XA^LH000,000^PRD";
                        label = label + this.labelHeader;
                        label = label + "^FO005,0087^GB790,0,3^FS";
                        label = label + "^FO285,0000^GB0,087,3^FS";
                        label = label + "^FO590,0000^GB0,087,3^FS";
                        if (!this.hideCarrierLogo)
                        {
                            label = label + "^FO025,0010^A0N,60,40^FD==DHL==^FS";
                            label = label + "^FO070,0060^ABN,22,14^FDEXPRESS^FS";
                        }
                        label = label + "^FO360,0007^A0N,100,95^FD" + this.serviceCode + "^FS";
                        if (this.serviceCode == "EXP+" | this.serviceCode == "2ND" | this.serviceCode == "GDS")
                        {
                            label = label + "^FO288,0000^FR^GB302,87,48^FS";
                        }
                        label = label + "^FO605,0010^ADN,18,10^FDPieces:^FS";
                        label = label + "^FO625,0035^A0N,60,40^FD" + this.pieceNumber.ToString() + "/" + this.pieceCount.ToString() + "^FS";
                        label = label + "^FO020,0095^ADN,18,10^FDFM:^FS";
                        label = label + "^FO070,0095^ADN,18,10^FD" + this.recipientLines[3] + "^FS";
                        label = label + "^FO070,0115^ADN,18,10^FD" + this.recipientLines[4] + "^FS";
                        label = label + "^FO070,0135^ADN,18,10^FD" + this.recipientLines[5] + "^FS";
                        label = label + "^FO070,0155^ADN,18,10^FD" + this.recipientLines[6] + "^FS";
                        label = label + "^FO070,0175^ADN,18,10^FD" + this.recipientCity + ", " + this.recipientState + "^FS";
                        label = label + "^FO070,0195^ADN,18,10^FD" + this.recipientZip + ",  USA^FS";
                        label = label + "^FO695,0095^ADN,18,10^FDORIGIN:^FS";
                        label = label + "^FO705,0125^A0N,60,40^FD" + this.returnOriginCode + "^FS";
                        label = label + "^FO623,0200^ADN,18,10^FDSENDER'S REF:^FS";
                        label = label + "^FO485,0225^ADN,18,10^FD" + this.senderReference + "^FS";
                        label = label + "^FO670,0280^ADN,18,10^FDPOSTCODE:^FS";
                        label = label + "^FO630,0310^A0N,90,60^FD" + this.shipperZip + "^FS";
                        label = label + "^FO020,0220^AON,18,10^FDTO:^FS";
                        // Three empty fields leave the first TO rows blank, so the shipper block
                        // starts in the taller lower rows.
                        label = label + "^FO070,0220^ADN,18,10^FD^FS";
                        label = label + "^FO070,0241^ADN,18,10^FD^FS";
                        label = label + "^FO070,0262^ADN,36,10^FD^FS";
                        label = label + "^FO070,0294^ADN,36,10^FD" + this.shipperName + "^FS";
                        label = label + "^FO070,0326^ADN,36,10^FD" + this.shipperContact + "^FS";
                        label = label + "^FO070,0358^ADN,36,10^FD" + this.shipperAddress + "^FS";
                        label = label + "^FO070,0390^ADN,36,10^FD" + this.shipperCity + ", " + this.shipperState + " " + this.shipperZip + "^FS";
                        label = label + "^FO525,0404^AON,18,10^FDTEL:^FS";
                        label = label + "^FO572,0390^ADN,36,10^FD" + this.shipperPhone + "^FS";
                        label = label + "^FO005,0425^GB790,0,3^FS";
                        if (this.specialHandling.Trim().Length > 0)
                        {
                            if (this.specialHandling == "GHAZ")
                            {
                                label = label + "^FO030,0433^A0N,70,30^FDGHAZ-GHAZ-GHAZ-GHAZ-GHAZ-GHAZ^FS";
                            }
                            else
                            {
                                label = label + "^FO030,0433^A0N,70,30^FD" + this.specialHandling + "^FS";
                            }
                            label = label + "^FO005,0428^FR^GB640,62,38^FS";
                        }
                        label = label + "^FO645,0425^GB0,065,3^FS";
                        label = label + "^FO005,0490^GB790,0,3^FS";
                        if (!string.IsNullOrEmpty(this.contentsDescription))
                        {
                            label = label + "^FO020,0500^ADN,18,10^FDDescription: " + this.contentsDescription + "^FS";
                        }
                        // Fixed return instructions inside a reverse box take the place of the
                        // COD, date and extra lines of the outbound label.
                        label = label + "^FO060,0525^A0N,22,22^FDEasyReturn Visit www.dhl-usa.com for drop^FS";
                        label = label + "^FO119,0546^A0N,22,22^FDbox/pickup or call 1-800-CALL DHL^FS";
                        label = label + "^FO040,0520^FR^GB440,50,50^FS";
                        label = label + "^FO495,0530^ADN,18,10^FDWGT: " + Convert.ToDecimal(this.weightDecimal).ToString("##,##0.00") + " LBS^FS";
                        label = label + "^FO170,0578^ADN,18,10^FDDHL standard terms and conditions apply.^FS";
                        // Routing uses the shipper ZIP; Mid throws if shipperZip has fewer than
                        // five characters.
                        label = label + "^FO050,0710^BY2,2.0^BCN,205,N,N^FD2L" + this.routingPrefix + this.TrimText(this.Mid(this.shipperZip, 1, 5)) + "^FS";
                        label = label + "^FO050,0925^ADN,18,10^FD(2L)" + this.routingPrefix + this.shipperZip + "^FS";
                        label = label + "^FO450,0725^A0N,100,80^FD" + this.returnRouteLine1 + " " + this.returnRouteLine2 + "^FS";
                        label = label + "^FO520,0820^A0N,100,80^FD" + this.returnRouteLine3 + "^FS";
                        label = label + "^FO495,0925^ADN,18,10^FDUnitID: " + this.unitId + "^FS";
                        label = label + "^FO050,0950^BY3,3.0^B3N,N,200,N,N^FDZ" + this.returnWaybill + "^FS";
                        label = label + "^FO050,1155^ADN,36,10^FDWAYBILL: " + this.returnWaybill + "^FS";
                        label = label + "^FO335,1162^ADN,18,10^FD(Non-negotiable)^FS";
                        label = label + "^FO600,1200^ABN,11,07^FDRSE v3.0 Z300dpi 07/07^FS";
                        label = label + this.labelFooter;
                        label = label + "^XZ";
                    }
                }
                else
                {
                    // e-VS layout for product codes above 309. Its header rules stop at x 585,
                    // leaving room for a postage indicia box at the right.
                    label = label + "^XA^LH000,000^PRD";
                    label = label + this.labelHeader;
                    label = label + "^FO005,0087^GB585,0,3^FS";
                    label = label + "^FO280,0000^GB0,087,3^FS";
                    label = label + "^FO585,0000^GB0,087,3^FS";
                    if (!this.hideCarrierLogo)
                    {
                        label = label + "^FO025,0010^A0N,60,40^FD==DHL==^FS";
                        label = label + "^FO070,0060^ABN,22,14^FDEXPRESS^FS";
                    }
                    // The <><> code is printed narrower (width 70) and further left than other
                    // codes. Every code except EXP also gets the reverse box.
                    if (this.serviceCode == "<><>")
                    {
                        label = label + "^FO295,0000^A0N,100,70^FD" + this.serviceCode + "^FS";
                    }
                    else
                    {
                        label = label + "^FO305,0000^A0N,100,95^FD" + this.serviceCode + "^FS";
                    }
                    if (this.serviceCode != "EXP")
                    {
                        label = label + "^FO283,0000^FR^GB302,87,48^FS";
                    }
                    // Indicia text by product code: 310, 311 and 321 print Parcel Select; 312, 313
                    // and 322 print Media Mail; 314, 315 and 323 print Bound Printed Matter. Other
                    // codes get only the empty indicia frame drawn below.
                    if (Convert.ToInt32(this.productCode) == 310 | Convert.ToInt32(this.productCode) == 311 | Convert.ToInt32(this.productCode) == 321)
                    {
                        label = label + "^FO615,0010^ADN,18,10^FDPARCEL SELECT^FS";
                        label = label + "^FO638,0035^ADN,18,10^FDUS POSTAGE^FS";
                        label = label + "^FO671,0060^ADN,18,10^FDPAID^FS";
                        label = label + "^FO642,0085^ADN,18,10^FDDHL e-VS^FS";
                    }
                    else if (Convert.ToInt32(this.productCode) == 312 | Convert.ToInt32(this.productCode) == 313 | Convert.ToInt32(this.productCode) == 322)
                    {
                        label = label + "^FO638,0010^ADN,18,10^FDMEDIA MAIL^FS";
                        label = label + "^FO638,0035^ADN,18,10^FDUS POSTAGE^FS";
                        label = label + "^FO671,0060^ADN,18,10^FDPAID^FS";
                        label = label + "^FO642,0085^ADN,18,10^FDDHL e-VS^FS";
                    }
                    else if (Convert.ToInt32(this.productCode) == 314 | Convert.ToInt32(this.productCode) == 315 | Convert.ToInt32(this.productCode) == 323)
                    {
                        label = label + "^FO615,0010^ADN,18,10^FDBOUND PRINTED^FS";
                        label = label + "^FO658,0035^ADN,18,10^FDMATTER^FS";
                        label = label + "^FO638,0060^ADN,18,10^FDUS POSTAGE^FS";
                        label = label + "^FO671,0085^ADN,18,10^FDPAID^FS";
                        label = label + "^FO642,0110^ADN,18,10^FDDHL e-VS^FS";
                    }
                    // The indicia frame is drawn for every product code in this layout.
                    label = label + "^FO590,0003^FR^GB210,150,03^FS";
                    label = label + "^FO020,0095^ADN,18,10^FDFM:^FS";
                    label = label + "^FO070,0095^ADN,18,10^FD" + this.shipperName + "^FS";
                    label = label + "^FO070,0115^ADN,18,10^FD" + this.shipperContact + "^FS";
                    label = label + "^FO070,0135^ADN,18,10^FD" + this.shipperAddress + ", " + this.shipperState + "^FS";
                    label = label + "^FO070,0155^ADN,18,10^FD" + this.shipperCity + ", " + this.shipperState + "^FS";
                    label = label + "^FO070,0175^ADN,18,10^FD" + this.shipperZip + ",  " + this.shipperCountry + "^FS";
                    label = label + "^FO070,0195^ADN,18,10^FDPHONE: " + this.shipperPhone + "^FS";
                    label = label + "^FO495,0095^ADN,18,10^FDORIGIN:^FS";
                    // The origin code is printed smaller here than on the express label, so it
                    // fits beside the indicia box.
                    label = label + "^FO507,0118^A0N,50,30^FD" + this.originCode + "^FS";
                    label = label + "^FO623,0156^ADN,18,10^FDSENDER'S REF:^FS";
                    label = label + "^FO485,0175^ADN,18,10^FD" + this.senderReference + "^FS";
                    // DHL DELIVER TO heading in a reverse bar, followed by the DDU location,
                    // address and city with dduZip large at the right.
                    label = label + "^FO290,0218^A0N,30,30^FDDHL DELIVER TO:^FS";
                    label = label + "^FO005,0215^FR^GB790,30,30^FS";
                    label = label + "^FO070,0250^A0N,28,28^FD" + this.dduLocation + "^FS";
                    label = label + "^FO070,0274^A0N,28,28^FD" + this.dduAddress + "^FS";
                    label = label + "^FO070,0298^A0N,28,28^FD" + this.dduCityState + "^FS";
                    label = label + "^FO670,0250^ADN,18,10^FDPOSTCODE:^FS";
                    label = label + "^FO658,0273^A0N,60,50^FD" + this.dduZip + "^FS";
                    label = label + "^FO005,0330^GB790,0,3^FS";
                    // The three tests below cover the endorsement combinations, so at most one of
                    // them prints: both lines, carrier leave only, or return service only.
                    label = label + "^FO030,0337^A0N,70,70^FD@H^FS";
                    if (this.returnServiceRequested & this.carrierLeaveIfNoResponse)
                    {
                        label = label + "^FO395,0335^A0N,28,28^FDCARRIER LEAVE IF NO RESPONSE^FS";
                        label = label + "^FO435,0362^A0N,28,28^FDRETURN SERVICE REQUESTED^FS";
                    }
                    if (!this.returnServiceRequested & this.carrierLeaveIfNoResponse)
                    {
                        label = label + "^FO395,0335^A0N,28,28^FDCARRIER LEAVE IF NO RESPONSE^FS";
                    }
                    if (this.returnServiceRequested & !this.carrierLeaveIfNoResponse)
                    {
                        label = label + "^FO435,0335^A0N,28,28^FDRETURN SERVICE REQUESTED^FS";
                    }
                    // In this layout, GHAZ is expanded only when neither endorsement is set;
                    // otherwise the raw code prints at row 413. The reverse box after this block
                    // is drawn in every case.
                    if (this.specialHandling.Trim().Length > 0)
                    {
                        if (this.specialHandling == "GHAZ" & !this.returnServiceRequested & !this.carrierLeaveIfNoResponse)
                        {
                            label = label + "^FO030,0413^A0N,70,30^FDGHAZ-GHAZ-GHAZ-GHAZ-GHAZ-GHAZ^FS";
                        }
                        else
                        {
                            label = label + "^FO030,0413^A0N,70,30^FD" + this.specialHandling + "^FS";
                        }
                    }
                    label = label + "^FO005,0333^FR^GB790,62,38^FS";
                    label = label + "^FO005,0395^GB790,0,3^FS";
                    // The routing barcode and its caption use the DDU ZIP, not the recipient ZIP.
                    // Mid throws if dduZip is shorter than five characters.
                    label = label + "^FO060,0410^BY2,2.0^BCN,205,N,N^FD2L" + this.routingPrefix + this.TrimText(this.Mid(this.dduZip, 1, 5)) + "^FS";
                    label = label + "^FO060,0625^ADN,18,10^FD(2L)" + this.routingPrefix + this.TrimText(this.Mid(this.dduZip, 1, 5)) + "^FS";
                    // The shipment number is waybill characters 12 to 21 followed by
                    // ShipmentCheckDigit of those ten characters.
                    label = label + "^FO250,0630^A0N,30,30^FDSHIPMENT NUMBER " + this.Mid(this.waybill, 12, 10) + this.ShipmentCheckDigit(this.Mid(this.waybill, 12, 10)) + "^FS";
                    label = label + "^FO450,0435^A0N,80,80^FD" + this.routeLine1 + " " + this.routeLine2 + "^FS";
                    label = label + "^FO520,0530^A0N,80,80^FD" + this.routeLine3 + "^FS";
                    // GHAZ adds an ORM-D SURFACE ONLY bar and moves the USPS DELIVER TO heading
                    // down, printing only recipient slots 4 to 7. Otherwise, slots 2 to 7 print.
                    if (this.specialHandling == "GHAZ")
                    {
                        label = label + "^FO220,0671^A0N,25,25^FDORM-D SURFACE ONLY^FS";
                        label = label + "^FO005,0665^FR^GB595,27,27^FS";
                        label = label + "^FO220,0700^A0N,25,25^FDUSPS DELIVER TO:^FS";
                        label = label + "^FO005,0694^FR^GB595,27,27^FS";
                        label = label + "^FO005,0721^FR^GB595,200,03^FS";
                        label = label + "^FO030,0764^A0N,28,28^FD" + this.recipientLines[4] + "^FS";
                        label = label + "^FO030,0798^A0N,28,28^FD" + this.recipientLines[5] + "^FS";
                        label = label + "^FO030,0830^A0N,28,28^FD" + this.recipientLines[6] + "^FS";
                        label = label + "^FO030,0862^A0N,28,28^FD" + this.recipientLines[7] + "^FS";
                    }
                    else
                    {
                        label = label + "^FO220,0671^A0N,25,25^FDUSPS DELIVER TO:^FS";
                        label = label + "^FO005,0665^FR^GB595,27,27^FS";
                        label = label + "^FO005,0692^FR^GB595,200,03^FS";
                        label = label + "^FO030,0700^A0N,28,28^FD" + this.recipientLines[2] + "^FS";
                        label = label + "^FO030,0732^A0N,28,28^FD" + this.recipientLines[3] + "^FS";
                        label = label + "^FO030,0764^A0N,28,28^FD" + this.recipientLines[4] + "^FS";
                        label = label + "^FO030,0798^A0N,28,28^FD" + this.recipientLines[5] + "^FS";
                        label = label + "^FO030,0830^A0N,28,28^FD" + this.recipientLines[6] + "^FS";
                        label = label + "^FO030,0862^A0N,28,28^FD" + this.recipientLines[7] + "^FS";
                    }
                    // The recipient ZIP prints large inside the USPS block, separate from the DDU
                    // postcode above.
                    label = label + "^FO475,0820^ADN,18,10^FDZIP CODE:^FS";
                    label = label + "^FO458,0838^A0N,60,50^FD" + this.recipientZip + "^FS";
                    label = label + "^FO610,0675^ADN,18,10^FDUnitID: " + this.unitId + "^FS";
                    // Whole pounds only: Convert.ToInt32 throws FormatException on text such as
                    // 2.5. The format adds group separators, so 1200 prints 1,200.
                    label = label + "^FO610,0700^ADN,18,10^FDWeight: " + Convert.ToInt32(this.weightPounds).ToString("##,##0") + " LBS^FS";
                    label = label + "^FO610,0725^ADN,18,10^FDDate: " + this.evsDate + "^FS";
                    label = label + "^FO610,0840^A0N,18,18^FDDHL standard terms and^FS";
                    label = label + "^FO640,0860^A0N,18,18^FDconditions apply.^FS";
                    label = label + "^FO0070,0900^GB630,0,6^FS";
                    label = label + "^FO005,1030^A0B,28,28^FDZIP^FS";
                    label = label + "^FO100,0910^A0N,40,40^FDe/ USPS DELIVERY CONFIRM e-VS^FS";
                    // USPS tracking barcode in Code 128. >; selects subset C and each >8 inserts
                    // FNC1, giving FNC1, 420 and the five-digit ZIP, then FNC1 and the waybill.
                    label = label + "^FO050,0950^BY3,2.0^BCN,205,N,N,N^FD>;>8420" + this.Mid(this.recipientZip, 1, 5) + ">8" + this.waybill + "^FS";
                    // Human-readable form: 420, the ZIP, then the waybill in groups of 4, 4, 4, 4,
                    // 4 and 2 characters, which needs a waybill of at least 22 characters.
                    label = label + "^FO090,1165^AFN,18,10^FD420 " + this.Mid(this.recipientZip, 1, 5) + " " + this.Mid(this.waybill, 1, 4) + " " + this.Mid(this.waybill, 5, 4) + " " + this.Mid(this.waybill, 9, 4) + " " + this.Mid(this.waybill, 13, 4) + " " + this.Mid(this.waybill, 17, 4) + " " + this.Mid(this.waybill, 21, 2) + "^FS";
                    label = label + "^FO0070,1198^GB630,0,6^FS";
                    label = label + "^FO600,1200^ABN,11,07^FDRSE v3.0 Z300dpi 07/07^FS";
                    label = label + this.labelFooter;
                    label = label + "^XZ";
                }
            }
            return label;
        }

        private string ShipmentCheckDigit(string strShipmentNo)
        {
            double number = 0d;
            double quotient = 0d;
            int dotIndex = 0;
            number = Convert.ToDouble(strShipmentNo);
            quotient = number / 7d;
            // The search for a period matches double.ToString only in a culture whose decimal
            // separator is a period. An exact multiple of 7, such as 98, has no period in its
            // quotient text.
            dotIndex = quotient.ToString().IndexOf(".");
            if (dotIndex > 0)
            {
                quotient = Convert.ToDouble(quotient.ToString().Substring(0, dotIndex));
                return (number - quotient * 7d).ToString();
            }
            // Reached when the quotient text has no period, as for an exact multiple of 7, where a
            // remainder of 0 is correct.
            return "0";
        }

        internal string BuildDplLabel()
        {
            string text;
            if (this.productCode == "118" | this.productCode == "120")
            {
                text = "";
                text = text + "\u0002L\r";
                text = text + "W\r";
                text = text + "D11\r";
                text = text + "H20\r";
                text = text + this.labelHeader;
                // In each record, the fixed digits before the text place and style it, so changing
                // a field's content should keep its prefix intact. The checkerboard loop below
                // shows that the last four prefix digits are a column.
                text = text + "3X1100003870004B395090002002\r";
                text = text + "121100005820014FROM:\r";
                text = text + "121100005690014" + this.shipperName + "\r";
                text = text + "121100005560014" + this.shipperAddress + "\r";
                text = text + "121100005430014" + this.shipperCity + ", " + this.shipperState + " " + this.shipperZip + "\r";
                // The endorsements are optional here, but the SATO 118/120 layout always prints
                // both.
                if (this.returnServiceRequested)
                {
                    text = text + "131100005250014RETURN SERVICE REQUESTED\r";
                }
                if (this.carrierLeaveIfNoResponse)
                {
                    text = text + "131100005070014CARRIER LEAVE IF NO RESPONSE\r";
                }
                text = text + "3X1100005100296B103089002002\r";
                text = text + "121100005820309PARCEL SELECT\r";
                text = text + "121100005690309 US POSTAGE  \r";
                text = text + "121100005560309    PAID     \r";
                text = text + "121100005430309  AIRBORNE   \r";
                text = text + "121100005300309   EXPRESS   \r";
                text = text + "121100005170309    98121    \r";
                text = text + "1X1100003890296L002086\r";
                text = text + "121100004620312WEIGHT (LBS)\r";
                // A one-character weight gets a leading space, so 5 and 15 line up by their last
                // digit.
                if (this.weightPounds.Length == 1)
                {
                    text = text + "141100004400329 " + this.weightPounds + "\r";
                }
                else
                {
                    text = text + "141100004400329" + this.weightPounds + "\r";
                }
                text = text + "1X1100004350297L102002\r";
                text = text + "121100004240326ZIPCODE\r";
                // Mid throws if recipientZip has fewer than five characters.
                text = text + "132200003920307" + this.Mid(this.recipientZip, 1, 5) + "\r";
                if (this.productCode == "118")
                {
                    // Product 118 draws a checkerboard. The column runs 4, 18, ... 410, which is
                    // 30 steps, and each step emits three small boxes in rows 377, 370 and 363,
                    // with the middle one shifted right by 7. That makes 90 records.
                    for (int column = 4; column <= 410; column += 14)
                    {
                        text = text + "1X110000377" + column.ToString("0000") + "L007007\r";
                        text = text + "1X110000370" + (column + 7).ToString("0000") + "L007007\r";
                        text = text + "1X110000363" + column.ToString("0000") + "L007007\r";
                    }
                }
                else
                {
                    // Product 120 prints a row of <> characters in place of the checkerboard.
                    text = text + "125200003650020<><><><><><>\r";
                }
                text = text + "1X1100004770004L396022\r";
                text = text + "1X1100003890006L027086\r";
                text = text + "141100004500010D\r";
                text = text + "141100004250010D\r";
                text = text + "141100004000010U\r";
                // The AIRBORNE DELIVER TO block is filled from the DDU fields.
                text = text + "131100004800040AIRBORNE DELIVER TO:\r";
                text = text + "131100004500040" + this.dduLocation + "\r";
                text = text + "131100004250040" + this.dduAddress + "\r";
                text = text + "131100004000040" + this.dduCityState + "\r";
                text = text + "121100003250307ORIGIN\r";
                text = text + "131100003050307" + this.originCode + "\r";
                text = text + "121100002810307SHIPMENT NO.\r";
                text = text + "131100002610307" + this.waybill + "\r";
                text = text + "121100002310307SHIP DATE\r";
                text = text + "131100002110307" + this.evsDate + "\r";
                text = text + "3X1100002100004B292128002002\r";
                text = text + "1X1100003360004L293025\r";
                text = text + "131100003420040USPS DELIVER TO:\r";
                // The USPS block uses recipient slots 0 to 4.
                text = text + "131100003190014" + this.recipientLines[0] + "\r";
                text = text + "131100003010014" + this.recipientLines[1] + "\r";
                text = text + "131100002830014" + this.recipientLines[2] + "\r";
                text = text + "131100002650014" + this.recipientLines[3] + "\r";
                text = text + "131100002470014" + this.recipientLines[4] + "\r";
                // The attention and reference lines print only when non-empty.
                if (!string.IsNullOrEmpty(this.recipientAttention))
                {
                    text = text + "131100002290014ATTN: " + this.recipientAttention + "\r";
                }
                if (!string.IsNullOrEmpty(this.senderReference))
                {
                    text = text + "121100002160014REF # " + this.senderReference + "\r";
                }
                text = text + "121100001980020SERVICE\r";
                text = text + "190000801500020" + this.serviceCode + "\r";
                // Delivery confirmation moves the route lines up and replaces the AIRBORNE EXPRESS
                // caption with a USPS DELIVERY CONFIRM barcode. Both variants barcode the waybill
                // with an H prefix.
                if (this.deliveryConfirmation)
                {
                    text = text + "132200001780210" + this.routeLine1 + " " + this.routeLine2 + "\r";
                    text = text + "132200001480245" + this.routeLine3 + "\r";
                    text = text + "1X1100001440004L396003\r";
                    text = text + "141100001200080USPS DELIVERY CONFIRM\r";
                    text = text + "1a6206800450075H" + this.waybill + "\r";
                    text = text + "141100000210040SHIPMENT NUMBER H" + this.waybill + "\r";
                    text = text + "1X1100000160004L396003\r";
                    text = text + "121100000020005" + this.pieceNumber.ToString() + " OF " + this.pieceCount.ToString() + "\r";
                }
                else
                {
                    text = text + "132200001450210" + this.routeLine1 + " " + this.routeLine2 + "\r";
                    text = text + "132200001150245" + this.routeLine3 + "\r";
                    text = text + "141100001000020AIRBORNE\r";
                    text = text + "141100000750024EXPRESS\r";
                    text = text + "1a6207500370150H" + this.waybill + "\r";
                    text = text + "121100000200180SHIPMENT NUMBER H" + this.waybill + "\r";
                    text = text + "121100000200005" + this.pieceNumber.ToString() + " OF " + this.pieceCount.ToString() + "\r";
                }
                // Version stamp, then the raw footer, then E, which closes and prints the label.
                text = text + "101200000000340RSE v2.0 DPM 12/03\r";
                text = text + this.labelFooter;
                text = text + "E\r";
            }
            else
            {
                // Standard Airborne Express layout for every product code other than 118 and 120.
                text = "";
                text = text + "\u0002L\r";
                text = text + "W\r";
                text = text + "D11\r";
                text = text + "H20\r";
                text = text + this.labelHeader;
                text = text + "3X1100003900004B395135002002\r";
                text = text + "1X1100005260290L002064\r";
                text = text + "1X1100005260397L002064\r";
                text = text + "1X1100005880292L105002\r";
                text = text + "1X1100003920290L002133\r";
                text = text + "1X1100004600292L105002\r";
                text = text + "121100005820014FROM:\r";
                text = text + "121100005690014" + this.shipperName + "\r";
                text = text + "121100005560014" + this.shipperAddress + "\r";
                text = text + "121100005430014" + this.shipperCity + ", " + this.shipperState + " " + this.shipperZip + "\r";
                // In this layout, returnServiceRequested prints an undeliverable instruction
                // instead of the RETURN SERVICE REQUESTED endorsement.
                if (this.returnServiceRequested)
                {
                    text = text + "121100005300014IF UNDELIVERABLE CHECK SADI/ADS FOR RETURN\r";
                }
                text = text + "131100005720300WEIGHT (LBS)\r";
                if (this.weightPounds.Length == 1)
                {
                    text = text + "132200005300319 " + this.weightPounds + "\r";
                }
                else
                {
                    text = text + "132200005300319" + this.weightPounds + "\r";
                }
                text = text + "131100005070320PIECES\r";
                // The PIECES box prints a fixed 1; the n OF m count prints on the bottom line.
                text = text + "1322000046703331\r";
                text = text + "131100004440316ZIPCODE\r";
                // Canada is tested with the two-letter code CA here, and its ZIP box shows CAN
                // instead of a postal code.
                if (this.recipientCountry == "CA")
                {
                    text = text + "132300003960305 CAN \r";
                }
                else
                {
                    text = text + "132300003960305" + this.Mid(this.recipientZip, 1, 5) + "\r";
                }
                // The TO block uses recipient slots 0 to 4.
                text = text + "121100005010014TO:\r";
                text = text + "131100004990035" + this.recipientLines[0] + "\r";
                text = text + "131100004810035" + this.recipientLines[1] + "\r";
                text = text + "131100004630035" + this.recipientLines[2] + "\r";
                text = text + "131100004450035" + this.recipientLines[3] + "\r";
                text = text + "131100004270035" + this.recipientLines[4] + "\r";
                if (!string.IsNullOrEmpty(this.recipientAttention))
                {
                    text = text + "131100004090014ATTN: " + this.recipientAttention + "\r";
                }
                if (!string.IsNullOrEmpty(this.senderReference))
                {
                    text = text + "121100003960014REF # " + this.senderReference + "\r";
                }
                text = text + "121100003750020ORIGIN\r";
                text = text + "131100003550020" + this.originCode + "\r";
                text = text + "121100003750090SHIPMENT NO.\r";
                text = text + "131100003550090" + this.waybill + "\r";
                text = text + "121100003750210SHIP DATE\r";
                // This layout prints shipDate, while the 118/120 layout prints evsDate.
                text = text + "131100003550210" + this.shipDate + "\r";
                text = text + "121100003370020ADDITIONAL INFORMATION\r";
                // ADDITIONAL INFORMATION rows: Canada gets postal code, customs value and
                // description; PR and VI get description and customs value. Other countries get
                // empty records that keep the three rows in place.
                if (this.recipientCountry == "CA")
                {
                    text = text + "131100003190020POSTAL CODE: " + this.recipientZip + "\r";
                    text = text + "131100003010020CUSTOMS VALUE: " + this.customsValue + "\r";
                    text = text + "131100002830020DESC:" + this.customsDescription + "\r";
                }
                else if (this.recipientCountry == "PR" | this.recipientCountry == "VI")
                {
                    text = text + "131100003190020DESC: " + this.customsDescription + "\r";
                    text = text + "131100003010020CUSTOMS VALUE: " + this.customsValue + "\r";
                    text = text + "131100002830020\r";
                }
                else
                {
                    text = text + "131100003190020\r";
                    text = text + "131100003010020\r";
                    text = text + "131100002830020\r";
                }
                // The phone row prints only when recipientPhone is non-empty.
                if (!string.IsNullOrEmpty(this.recipientPhone))
                {
                    text = text + "131100002600020PHONE: " + this.recipientPhone + "\r";
                }
                text = text + "131100002470020\r";
                // Products 116 and 134 print a solid line of G characters in the otherwise empty
                // row. Convert.ToInt32 throws on a non-numeric product code.
                if (Convert.ToInt32(this.productCode) == 116 | Convert.ToInt32(this.productCode) == 134)
                {
                    text = text + "132200002290020GGGGGGGGGGGGGGGGGGGGGGGG\r";
                }
                else
                {
                    text = text + "131100002290020\r";
                }
                if (this.collectOnDelivery)
                {
                    text = text + "3X1100002910290B110060110060\r";
                    text = text + "134400002950298COD\r";
                    // The COD AMOUNT start column moves left by 10 for each extra character. Five
                    // characters or fewer use column 110, six use 100, and so on down to 60 for
                    // ten or more; for example, 123.45 has six characters and starts at column
                    // 100.
                    if (this.LengthOf(this.codAmount) < 6)
                    {
                        text = text + "141100003180110COD AMOUNT: " + this.codAmount + "\r";
                    }
                    else if (this.LengthOf(this.codAmount) == 6)
                    {
                        text = text + "141100003180100COD AMOUNT: " + this.codAmount + "\r";
                    }
                    else if (this.LengthOf(this.codAmount) == 7)
                    {
                        text = text + "141100003180090COD AMOUNT: " + this.codAmount + "\r";
                    }
                    else if (this.LengthOf(this.codAmount) == 8)
                    {
                        text = text + "141100003180080COD AMOUNT: " + this.codAmount + "\r";
                    }
                    else if (this.LengthOf(this.codAmount) == 9)
                    {
                        text = text + "141100003180070COD AMOUNT: " + this.codAmount + "\r";
                    }
                    else
                    {
                        text = text + "141100003180060COD AMOUNT: " + this.codAmount + "\r";
                    }
                    // The check payment type and its detail start at column 27; other payment
                    // types start at column 110.
                    if (this.codPaymentType == "PERSONAL OR COMPANY CHECK")
                    {
                        text = text + "141100002970027" + this.codPaymentType + "\r";
                        text = text + "141100002760027" + this.codPaymentDetail + "\r";
                    }
                    else
                    {
                        text = text + "141100002970110" + this.codPaymentType + "\r";
                        text = text + "141100002760110" + this.codPaymentDetail + "\r";
                    }
                }
                text = text + "121100002130020SERVICE\r";
                text = text + "132200001830020" + this.serviceCode + "\r";
                // The delivery day prints next to the service code only for these five product
                // codes.
                if (this.productCode == "112" | this.productCode == "114" | this.productCode == "130" | this.productCode == "132" | this.productCode == "116")
                {
                    text = text + "132200001830092" + this.deliveryDay + "\r";
                }
                text = text + "121100002130210SPECIAL HANDLING SERVICES\r";
                // The special handling text is printed as given, without the Trim or GHAZ handling
                // of the ZPL layouts.
                text = text + "132200001830210" + this.specialHandling + "\r";
                text = text + "132200001450210" + this.routeLine1 + " " + this.routeLine2 + "\r";
                text = text + "132200001150245" + this.routeLine3 + "\r";
                text = text + "141100001000020AIRBORNE\r";
                text = text + "141100000750024EXPRESS\r";
                // The waybill barcode uses a Q prefix in this layout, where the 118/120 layout
                // uses H.
                text = text + "1a6207500370150Q" + this.waybill + "\r";
                text = text + "121100000200230" + this.waybill + "\r";
                text = text + "121100000200005" + this.pieceNumber.ToString() + " OF " + this.pieceCount.ToString() + "\r";
                text = text + "101200000000340RSE v2.0 DPM 12/03\r";
                text = text + this.labelFooter;
                text = text + "E\r";
            }
            return text;
        }

        /// <summary>
        /// Builds a SATO job framed by ESC A and ESC Z, with ESC Q1 just before the end. Products
        /// 118 and 120 reuse the record text of the DPL 118/120 layout, with fixed placeholder text
        /// for the DDU block and the checkerboard, both endorsements always printed, and only the
        /// version stamp as a SATO item. Other codes build the standard layout from SatoField items
        /// and ESC box commands.
        /// </summary>
        internal string BuildSatoLabel()
        {
            string text;
            // ESC, character 27, prefixes every SATO command in the job.
            string esc = this.CharFromCode(27).ToString();
            if (this.productCode == "118" | this.productCode == "120")
            {
                text = "";
                text = text + esc + "A";
                text = text + esc + "%2";
                text = text + "3X1100003870004B395090002002\r";
                text = text + "121100005820014FROM:\r";
                text = text + "121100005690014" + this.shipperName + "\r";
                text = text + "121100005560014" + this.shipperAddress + "\r";
                text = text + "121100005430014" + this.shipperCity + ", " + this.shipperState + " " + this.shipperZip + "\r";
                text = text + "131100005250014RETURN SERVICE REQUESTED\r";
                text = text + "131100005070014CARRIER LEAVE IF NO RESPONSE\r";
                text = text + "3X1100005100296B103089002002\r";
                text = text + "121100005820309PARCEL SELECT\r";
                text = text + "121100005690309 US POSTAGE  \r";
                text = text + "121100005560309    PAID     \r";
                text = text + "121100005430309  AIRBORNE   \r";
                text = text + "121100005300309   EXPRESS   \r";
                text = text + "121100005170309    98121    \r";
                text = text + "1X1100003890296L002086\r";
                text = text + "121100004620312WEIGHT (LBS)\r";
                if (this.weightPounds.Length == 1)
                {
                    text = text + "141100004400329 " + this.weightPounds + "\r";
                }
                else
                {
                    text = text + "141100004400329" + this.weightPounds + "\r";
                }
                text = text + "1X1100004350297L102002\r";
                text = text + "121100004240326ZIPCODE\r";
                text = text + "132200003920307" + this.Mid(this.recipientZip, 1, 5) + "\r";
                if (this.productCode == "118")
                {
                    // The literal word CHECKERBOARD stands where the DPL layout draws the pattern.
                    text = text + "132200003630020CHECKERBOARD\r";
                }
                else
                {
                    text = text + "125200003650020<><><><><><>\r";
                }
                text = text + "1X1100004770004L396022\r";
                text = text + "1X1100003890006L027086\r";
                text = text + "141100004500010D\r";
                text = text + "141100004250010D\r";
                text = text + "141100004000010U\r";
                text = text + "131100004800040AIRBORNE DELIVER TO:\r";
                // Fixed DDU placeholder text; the ddu* fields are not read in this layout.
                text = text + "131100004500040DDU LOCATION\r";
                text = text + "131100004250040DDU ADDRESS\r";
                text = text + "131100004000040DDU CITY, STATE\r";
                text = text + "121100003250307ORIGIN\r";
                text = text + "131100003050307" + this.originCode + "\r";
                text = text + "121100002810307SHIPMENT NO.\r";
                text = text + "131100002610307" + this.waybill + "\r";
                text = text + "121100002310307SHIP DATE\r";
                text = text + "131100002110307" + this.evsDate + "\r";
                text = text + "3X1100002100004B292128002002\r";
                text = text + "1X1100003360004L293025\r";
                text = text + "131100003420040USPS DELIVER TO:\r";
                text = text + "131100003190014" + this.recipientLines[0] + "\r";
                text = text + "131100003010014" + this.recipientLines[1] + "\r";
                text = text + "131100002830014" + this.recipientLines[2] + "\r";
                text = text + "131100002650014" + this.recipientLines[3] + "\r";
                text = text + "131100002470014" + this.recipientLines[4] + "\r";
                if (!string.IsNullOrEmpty(this.recipientAttention))
                {
                    text = text + "131100002290014ATTN: " + this.recipientAttention + "\r";
                }
                if (!string.IsNullOrEmpty(this.senderReference))
                {
                    text = text + "121100002160014REF # " + this.senderReference + "\r";
                }
                text = text + "121100001980020SERVICE\r";
                text = text + "190000801500020" + this.serviceCode + "\r";
                text = text + "132200001450210" + this.routeLine1 + " " + this.routeLine2 + "\r";
                text = text + "132200001150245" + this.routeLine3 + "\r";
                text = text + "141100001000020AIRBORNE\r";
                text = text + "141100000750024EXPRESS\r";
                // The waybill barcode record carries a Q prefix here.
                text = text + "1a6207500370150Q" + this.waybill + "\r";
                text = text + "121100000200180SHIPMENT NUMBER H" + this.waybill + "\r";
                text = text + "121100000200005" + this.pieceNumber.ToString() + " OF " + this.pieceCount.ToString() + "\r";
                // The version stamp is the only SATO-formatted item in this branch.
                text = text + this.SatoField("H0200", "V0020", "L0102", "P01", "URSE v2.0 SCL203dpi 05/04");
                text = text + esc + "Q1";
                text = text + esc + "Z";
            }
            else
            {
                text = "";
                text = text + esc + "A";
                text = text + esc + "%2";
                // The FW commands draw the frame lines of the standard layout at the given H and V
                // positions.
                text = text + esc + "H0825" + esc + "V1065" + esc + "FW0404H0800V0280";
                text = text + esc + "H0250" + esc + "V1195" + esc + "FW04V0130";
                text = text + esc + "H0029" + esc + "V1195" + esc + "FW04V0130";
                text = text + esc + "H0250" + esc + "V1195" + esc + "FW04H0225";
                text = text + esc + "H0250" + esc + "V1065" + esc + "FW04V0280";
                text = text + esc + "H0250" + esc + "V0925" + esc + "FW04H0225";
                // The FROM block repeats the DPL content, shipper name, address and city line, as
                // SatoField items.
                text = text + this.SatoField("H0820", "V1195", "L0202", "P01", "UFROM:");
                text = text + this.SatoField("H0820", "V1175", "L0202", "P01", "U" + this.shipperName);
                text = text + this.SatoField("H0820", "V1155", "L0202", "P01", "U" + this.shipperAddress);
                text = text + this.SatoField("H0820", "V1135", "L0202", "P01", "U" + this.shipperCity + ", " + this.shipperState + " " + this.shipperZip);
                if (this.returnServiceRequested)
                {
                    text = text + this.SatoField("H0820", "V1115", "L0202", "P01", "UIF UNDELIVERABLE CHECK SADI/ADS FOR RETURN");
                }
                // The weight value's horizontal position grows with its length: one character at
                // H0160, two at H0180, three or more at H0200.
                text = text + this.SatoField("H0240", "V1185", "L0101", "P01", "WB1WEIGHT(LBS)");
                if (this.weightPounds.Length == 1)
                {
                    text = text + this.SatoField("H0160", "V1135", "L0202", "P01", "WB1" + this.weightPounds);
                }
                else if (this.weightPounds.Length == 2)
                {
                    text = text + this.SatoField("H0180", "V1135", "L0202", "P01", "WB1" + this.weightPounds);
                }
                else
                {
                    text = text + this.SatoField("H0200", "V1135", "L0202", "P01", "WB1" + this.weightPounds);
                }
                text = text + this.SatoField("H0195", "V1055", "L0101", "P01", "WB1PIECES");
                text = text + this.SatoField("H0160", "V0995", "L0202", "P01", "WB11");
                text = text + this.SatoField("H0205", "V0915", "L0101", "P01", "WB1ZIPCODE");
                // As in the DPL layout, country CA shows CAN in the ZIP box.
                if (this.recipientCountry == "CA")
                {
                    text = text + this.SatoField("H0240", "V0875", "L0203", "P03", "WB1 CAN ");
                }
                else
                {
                    text = text + this.SatoField("H0240", "V0875", "L0203", "P03", "WB1" + this.Mid(this.recipientZip, 1, 5));
                }
                text = text + this.SatoField("H0805", "V1035", "L0202", "P01", "UTO:");
                // The TO block uses recipient slots 0 to 4.
                text = text + this.SatoField("H0755", "V1040", "L0101", "P01", "WB1" + this.recipientLines[0]);
                text = text + this.SatoField("H0755", "V1005", "L0101", "P01", "WB1" + this.recipientLines[1]);
                text = text + this.SatoField("H0755", "V0970", "L0101", "P01", "WB1" + this.recipientLines[2]);
                text = text + this.SatoField("H0755", "V0935", "L0101", "P01", "WB1" + this.recipientLines[3]);
                text = text + this.SatoField("H0755", "V0900", "L0101", "P01", "WB1" + this.recipientLines[4]);
                if (!string.IsNullOrEmpty(this.recipientAttention))
                {
                    text = text + this.SatoField("H0805", "V0850", "L0101", "P01", "WB1ATTN: " + this.recipientAttention);
                }
                if (!string.IsNullOrEmpty(this.senderReference))
                {
                    text = text + this.SatoField("H0805", "V0815", "L0202", "P01", "UREF # " + this.senderReference);
                }
                text = text + this.SatoField("H0795", "V0775", "L0202", "P01", "UORIGIN");
                text = text + this.SatoField("H0795", "V0745", "L0101", "P01", "WB1" + this.originCode);
                text = text + this.SatoField("H0660", "V0775", "L0202", "P01", "USHIPMENT NO.");
                text = text + this.SatoField("H0660", "V0745", "L0101", "P01", "WB1" + this.waybill);
                text = text + this.SatoField("H0420", "V0775", "L0202", "P01", "USHIP DATE");
                text = text + this.SatoField("H0420", "V0745", "L0101", "P01", "WB1" + this.shipDate);
                text = text + this.SatoField("H0795", "V0703", "L0202", "P01", "UADDITIONAL INFORMATION");
                // The ADDITIONAL INFORMATION rows follow the same country rules as the DPL layout,
                // with empty items keeping the rows for other countries.
                if (this.recipientCountry == "CA")
                {
                    text = text + this.SatoField("H0795", "V0670", "L0101", "P01", "WB1POSTAL CODE: " + this.recipientZip);
                    text = text + this.SatoField("H0795", "V0635", "L0101", "P01", "WB1CUSTOMS VALUE: " + this.customsValue);
                    text = text + this.SatoField("H0795", "V0600", "L0101", "P01", "WB1DESC:" + this.customsDescription);
                }
                else if (this.recipientCountry == "PR" | this.recipientCountry == "VI")
                {
                    text = text + this.SatoField("H0795", "V0670", "L0101", "P01", "WB1DESC: " + this.customsDescription);
                    text = text + this.SatoField("H0795", "V0635", "L0101", "P01", "WB1CUSTOMS VALUE: " + this.customsValue);
                    text = text + this.SatoField("H0795", "V0600", "L0101", "P01", "WB1");
                }
                else
                {
                    text = text + this.SatoField("H0795", "V0670", "L0101", "P01", "WB1");
                    text = text + this.SatoField("H0795", "V0635", "L0101", "P01", "WB1");
                    text = text + this.SatoField("H0795", "V0600", "L0101", "P01", "WB1");
                }
                // The phone item at V0524 is optional; an empty item at V0530 follows in every
                // case.
                if (!string.IsNullOrEmpty(this.recipientPhone))
                {
                    text = text + this.SatoField("H0795", "V0524", "L0101", "P01", "WB1PHONE: " + this.recipientPhone);
                }
                text = text + this.SatoField("H0795", "V0530", "L0101", "P01", "WB1");
                // Products 116 and 134 print a G line; Convert.ToInt32 throws on a non-numeric
                // product code.
                if (Convert.ToInt32(this.productCode) == 116 | Convert.ToInt32(this.productCode) == 134)
                {
                    text = text + this.SatoField("H0795", "V0495", "L0202", "P04", "WB1GGGGGGGGGGGGGGGGGG");
                }
                else
                {
                    text = text + this.SatoField("H0795", "V0495", "L0101", "P01", "WB1");
                }
                // COD adds a large COD caption and a box command, then COD AMOUNT, whose
                // horizontal position grows with the amount's length: H0615 for five characters or
                // fewer, up to H0725 for ten or more.
                if (this.collectOnDelivery)
                {
                    text = text + this.SatoField("H0230", "V0690", "L0304", "P04", "WB1COD");
                    text = text + esc + "H0250" + esc + "V0700" + esc + "(0225,0125";
                    if (this.LengthOf(this.codAmount) < 6)
                    {
                        text = text + this.SatoField("H0615", "V0686", "L0102", "P03", "WB0COD AMOUNT: " + this.codAmount);
                    }
                    else if (this.LengthOf(this.codAmount) == 6)
                    {
                        text = text + this.SatoField("H0635", "V0686", "L0102", "P03", "WB0COD AMOUNT: " + this.codAmount);
                    }
                    else if (this.LengthOf(this.codAmount) == 7)
                    {
                        text = text + this.SatoField("H0660", "V0686", "L0102", "P03", "WB0COD AMOUNT: " + this.codAmount);
                    }
                    else if (this.LengthOf(this.codAmount) == 8)
                    {
                        text = text + this.SatoField("H0675", "V0686", "L0102", "P03", "WB0COD AMOUNT: " + this.codAmount);
                    }
                    else if (this.LengthOf(this.codAmount) == 9)
                    {
                        text = text + this.SatoField("H0700", "V0686", "L0102", "P03", "WB0COD AMOUNT: " + this.codAmount);
                    }
                    else
                    {
                        text = text + this.SatoField("H0725", "V0686", "L0102", "P03", "WB0COD AMOUNT: " + this.codAmount);
                    }
                    // The check payment type and its detail start at H0785; other payment types
                    // start at H0620.
                    if (this.codPaymentType == "PERSONAL OR COMPANY CHECK")
                    {
                        text = text + this.SatoField("H0785", "V0631", "L0102", "P03", "WB0" + this.codPaymentType);
                        text = text + this.SatoField("H0785", "V0578", "L0102", "P03", "WB0" + this.codPaymentDetail);
                    }
                    else
                    {
                        text = text + this.SatoField("H0620", "V0631", "L0102", "P03", "WB0" + this.codPaymentType);
                        text = text + this.SatoField("H0620", "V0578", "L0102", "P03", "WB0" + this.codPaymentDetail);
                    }
                }
                text = text + this.SatoField("H0795", "V0435", "L0202", "P01", "USERVICE");
                text = text + this.SatoField("H0795", "V0410", "L0202", "P02", "WB1" + this.serviceCode);
                // The same five products as in the DPL layout show the uppercased delivery day;
                // Upper throws if deliveryDay is null.
                if (this.productCode == "112" | this.productCode == "114" | this.productCode == "130" | this.productCode == "132" | this.productCode == "116")
                {
                    text = text + this.SatoField("H0630", "V0410", "L0202", "P02", "WB1" + this.Upper(this.deliveryDay));
                }
                text = text + this.SatoField("H0420", "V0435", "L0202", "P01", "USPECIAL HANDLING SERVICES");
                text = text + this.SatoField("H0420", "V0410", "L0202", "P02", "WB1" + this.specialHandling);
                text = text + this.SatoField("H0420", "V0345", "L0202", "P02", "WB1" + this.routeLine1 + " " + this.routeLine2);
                text = text + this.SatoField("H0350", "V0285", "L0202", "P02", "WB1" + this.routeLine3);
                text = text + this.SatoField("H0795", "V0245", "L0102", "P03", "WB0AIRBORNE");
                text = text + this.SatoField("H0795", "V0185", "L0102", "P03", "WB0EXPRESS");
                // Waybill barcode whose data is a Q prefix and the waybill wrapped in asterisks,
                // the Code 39 start and stop character. The next item prints the waybill as text.
                text = text + esc + "H0530" + esc + "V0225" + esc + "BT102060206" + esc + "BW01160*Q" + this.waybill + "*";
                text = text + this.SatoField("H0400", "V0055", "L0101", "P01", "XM" + this.waybill);
                // Piece count as n OF m at the bottom of the label.
                text = text + this.SatoField("H0795", "V0055", "L0202", "P01", "U" + this.pieceNumber.ToString() + " OF " + this.pieceCount.ToString());
                text = text + this.SatoField("H0200", "V0020", "L0102", "P01", "URSE v2.0 SCL203dpi 05/04");
                // ESC Q1 comes just before ESC Z, which ends the job.
                text = text + esc + "Q1";
                text = text + esc + "Z";
            }
            return text;
        }
    }
}
