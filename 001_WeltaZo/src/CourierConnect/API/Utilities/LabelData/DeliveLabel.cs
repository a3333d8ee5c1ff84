/*
 * Builds ZPL text for a same day delivery label from shipment values set through properties, and
 * optionally appends a second pickup receipt label. Callers set the ship-from, ship-to, package,
 * tracking, date, reference and signature properties, then call GenerateLabel, which writes one
 * ^XA…^XZ format into a StringBuilder and, when PrintPickupReceipt is true, appends the format
 * built by GeneratePickupReceipt. Both formats read the same properties, pass variable text
 * through EncodeField so it prints literally under ^FH, and lay out the ship-to block with
 * ReverseUsableDataAsArray, which always yields six lines. Signature notices come from the boolean
 * flags through SignatureText, PickupSignatureText and UsableDataAsArray.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;

namespace CourierConnect.API.Utilities.LabelData
{
    /// <summary>
    /// Generates a Zebra Label Specification (ZPL) for a same day delivery shipment.
    /// </summary>
    class DeliveLabel
    {
        /// <summary>
        /// Data Members.
        /// </summary>
        private SiteService siteService;
        /// <summary>
        /// Raw values as the setters stored them; most public getters upper-case them on read, so
        /// the fields keep the caller's original casing.
        /// </summary>
        private string shipFromContact, shipFromName, shipFromAddress, shipFromCity, shipFromState, shipFromZip, shipFromPhone, shipToName, shipToContact, shipToAddress1, shipToAddress2, shipToAddress3;
        private string shipToCity, shipToState, shipToZip, shipToCountry, shipToPhone, weight, packageCount, packageNumber, serviceName, orderNumber, trackingNumber;
        private string reference1Label, reference1Value, reference2Label, reference2Value, reference3Label, reference3Value;
        /// <summary>
        /// Dates are kept as preformatted strings and printed exactly as given, with no parsing or
        /// upper-casing.
        /// </summary>
        private string shipDate, pickupDate;
        /// <summary>
        /// These flags default to false, so a label prints no signature notice and no pickup
        /// receipt unless a caller turns them on.
        /// </summary>
        private bool adultSignatureRequired, directSignatureRequired, signatureRequired, pickupSignatureRequired, printPickupReceipt;

        /// <summary>
        /// Text logo.
        /// </summary>
        private const string TextLogo = "^FO30,60^GB280,110,110^FS^FR^FO85,80^A0N,98,80^FDdeliv^FS";

        /// <summary>
        /// Graphic logo.
        /// </summary>
        private const string GraphicLogo = "^GFA,4071,4071,23,g0JF8,X0NF8,V01PFC,V0RF8,U0TF8,T03TFE,S01VFC,S07WF,R01XFC,R07YF,Q03gFE,Q07gGF,P01gHFC,P07gIF,P0gJF8,O03gJFE,O07gKF,O0gLF8,N03gLFE,N07gMF,N0gNF8,M01gNFC,M07gOF,M0gPF8,L01gPFC,L03gPFE,L07gQF,L0gRF8,K01gRFC,K03gRFC,K03gRFE,K07gSF,K0gTF8,J01gTFC,J03gTFE,:J07gUF,J0gVF8,J0TF1gGFC,I01TF01gFC,I03TF001YFE,I07TFI03XFE,I07SFEJ03XF,I0TFEK0XF8,I0TFEK07WF8,001TFCK01WFC,003UF8J01WFC,003VF8J0WFE,003WFJ07VFE,007XF8007WF,007XFE007WF8,00gF007WF8,01gF007WF8,01hFC,01gF007WFC,03gF007WFE,:03gF007XF,07gF007XF,:0gGF007XF,0gGF007XF8,::1gGF007XFC,1PF00OF007FF7UFC,1PF007NF007FC0UFC,3PF007NF007F807TFE,3PF007NF007F007TFE,3PF007NF007F003TFE,:3PF007NF007F007TFE,7PF007NF007F807TFE,7PF007NF007F80VF,7PF007NF007FC1VF,7PF007NF007YF,7NF07007FFC00IF007KF9JF7NF,7MF801007FFI03FF007FE07F1IFE3NF,7LFEK07FEI01FF007F007C0IFE07MF,7LF8K07F8J07F007F00600IFC01MF8,MFL07FK07F007F006007FFC01MF8,LFEL07EK03F007F006007FF801MF8,LFEL07CK01F007F007007FF803MF8,LFCL07CK01F007F007803FF003MF8,LF801FE007801FC00F007F007803FF007MF8,LF803FF007803FF00F007F007801FE007MF8,LF803FF007803FF007007F007C01FE00NF8,LF007FF007807FF807007F007C00FC00NF8,LF007FF007007FF807007F007E00FC01NF8,LF007FF007M07007F007E007801NF8,LF007FF007M07007F007F007803NF8,LF007FF007M03007F007F003003NF8,LF007FF007M03007F007F803007NF8,LF007FF007004J07007F007F80300OF8,LF007FF007007KF007F007FCJ0OF8,LF003FF007803KF007F007FCI01OF8,LF803FF007803KF007F007FEI01OF8,7KF801FE007800FFE1F007F007FEI03OF8,7KF800780078007F01F007F007FFI03OF,7KFCL07CK01F007F007FFI07OF,7KFCL07EK01F007F007FF8007OF,7KFEL07FK01F007F007FF800PF,7LFL07FK01F007F007FFC00PF,7LFL07F8J01F007F007FFC01PF,7LFC003807FEJ07F007F007FFE01OFE,3LFE007C0IF8001FF007F007FFE03OFE,3VF81gJFE,3hHFE,3gGF003XFE,:1gGF801XFC,1gGF8T0LFC,1gGFCT0LFC,0gGFCS01LF8,0gGFES03LF8,0gHFS07LF8,0gHF8R07LF,07gGFCR0MF,07gHFQ01MF,03gIFP03MF,03hFE,:01hFC,:00gHFE03LF01MF8,00gHFC01KFE00MF8,007gGF800KFC00MF8,007gGF8007JF8007LF,003gGF8007JF8007KFE,003gGFI07JF8003KFE,003gGFI07JF8003KFC,001gGF8007JF8007KFC,I0gGF800KFC007KF8,I0gGFC00KFC00LF8,I07gFE01KFE01LF,I07gGF03LF03KFE,I03gVFE,I01gVFC,:J0gVF8,J07gUF,J03gTFE,:J01gTFC,K0gTF8,K07gSF,K03gRFE,K03gRFC,K01gRFC,L0gRF8,L07gQF,L03gPFE,L01gPFC,M0gPF8,M03gNFE,M01gNFC,N0gNF8,N07gMF,N03gLFE,O0gLF8,O07gKF,O03gJFE,P0gJF8,P03gHFE,P01gHFC,Q07gGF,Q01gFC,R07YF,R03XFE,S07WF,S01VFC,T07UF,U07SF,V0RF8,V01PFC,X07MF,Y01JFC,^FS";


        /// <summary>
        /// Legacy graphic logo.
        /// </summary>
        private const string LegacyGraphicLogo = "^GFA,3200,3200,20,000000000000000007FFFFE000000000000000000000000000000001FFFFFFFF8000000000000000000000000000003FFFFFFFFFFC0000000000000000000000000001FFFFFFFFFFFF800000000000000000000000000FFFFFFFFFFFFFF00000000000000000000000003FFFFFFFFFFFFFFC000000000000000000000001FFFFFFFFFFFFFFFF800000000000000000000007FFFFFFFFFFFFFFFFE0000000000000000000003FFFFFFFFFFFFFFFFFFC000000000000000000003FFFFFFFFFFFFFFFFFFC00000000000000000000FFFFFFFFFFFFFFFFFFFF00000000000000000001FFFFFFFFFFFFFFFFFFFF80000000000000000007FFFFFFFFFFFFFFFFFFFFE000000000000000001FFFFFFFFFFFFFFFFFFFFFF800000000000000003FFFFFFFFFFFFFFFFFFFFFFC00000000000000007FFFFFFFFFFFFFFFFFFFFFFE0000000000000001FFFFFFFFFFFFFFFFFFFFFFFF8000000000000003FFFFFFFFFFFFFFFFFFFFFFFFC000000000000007FFFFFFFFFFFFFFFFFFFFFFFFE00000000000000FFFFFFFFFFFFFFFFFFFFFFFFFF00000000000003FFFFFFFFFFFFFFFFFFFFFFFFFFC000000000000FFFFFFFFFFFFFFFFFFFFFFFFFFFF000000000001FFFFFFFFFFFFFFFFFFFFFFFFFFFF800000000003FFFFFFFFFFFFFFFFFFFFFFFFFFFFC00000000007FFFFFFFFFFFFFFFFFFFFFFFFFFFFE00000000007FFFFFFFFFFFFFFFFFFFFFFFFFFFFE0000000000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFF0000000000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFF0000000001FFFFFFFFFFFFFFFFFFFFFFFFFFFFFF8000000003FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFC000000007FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFE00000000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF00000000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF00000001FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF80000003FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFC0000007FFFFFFFFFFFFCFFFFFFFFFFFFFFFFFFFE0000007FFFFFFFFFFFFC0FFFFFFFFFFFFFFFFFFE000000FFFFFFFFFFFFFC00FFFFFFFFFFFFFFFFFF000000FFFFFFFFFFFFF80007FFFFFFFFFFFFFFFF000001FFFFFFFFFFFFF80001FFFFFFFFFFFFFFFF800003FFFFFFFFFFFFF800007FFFFFFFFFFFFFFFC00003FFFFFFFFFFFFFF00003FFFFFFFFFFFFFFFC0000FFFFFFFFFFFFFFFF0003FFFFFFFFFFFFFFFF0000FFFFFFFFFFFFFFFFF001FFFFFFFFFFFFFFFF0000FFFFFFFFFFFFFFFFF001FFFFFFFFFFFFFFFF0001FFFFFFFFFFFFFFFFFE01FFFFFFFFFFFFFFFF8001FFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFF8003FFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFC003FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFC003FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFC007FFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFE007FFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFE00FFFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFF00FFFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFF00FFFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFF01FFFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFF83FFFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFFC3FFFFFFFFF01FFFFFFFF81FFFFFFFFFFFFFFFFFC3FFFFFFFFF01FFFFFFFF81FE07FFFFFFFFFFFFFC3FFFFFFFFF01FFFFFFFF81FE03FFFFFFFFFFFFFC3FFFFFFFFF01FFFFFFFF81FE03FFFFFFFFFFFFFC7FFFFFFFFF01FFFFFFFF81FC03FFFFFFFFFFFFFE7FFFFFFFFF01FFFFFFFF81FC03FFFFFFFFFFFFFE7FFFFFFFFF01FFFFFFFF81FE03FFFFFFFFFFFFFE7FFFFFFFFF01FFFFFFFF81FE07FFFFFFFFFFFFFE7FFFFFFFFF01FFFFFFFF81FF9FFFFFFFFFFFFFFE7FFFFFFFFF01FFFFFFFF81FFFFFFFFFFFFFFFFFEFFFFFFFFFF01FFFE3FFF81FFFFFFFFFFFFFFFFFFFFFFFFFE0301FFE003FF81FFFBF9FFFCFFFFFFFFFFFFFFF00001FF8000FF81FC03C1FFFC3FFFFFFFFFFFFFC00001FE00007F81FC0380FFF80FFFFFFFFFFFFF800001FC00003F81FC0380FFF80FFFFFFFFFFFFF000001FC00003F81FC03C0FFF01FFFFFFFFFFFFF00FE01F80FF01F81FC03C07FF03FFFFFFFFFFFFE01FF01F01FF81F81FC03E07FE03FFFFFFFFFFFFE03FF01F01FFC1F81FC03E03FE07FFFFFFFFFFFFE03FF01F03FFC0F81FC03F03FC07FFFFFFFFFFFFC03FF01F03FFC0F81FC03F01FC0FFFFFFFFFFFFFC03FF01F03FFC0F81FC03F01FC0FFFFFFFFFFFFFC07FF01F000000F81FC03F81F80FFFFFFFFFFFFFC07FF01F000000F81FC03F80781FFFFFFFFFFFFFC07FF01F000000F81FC03FC0781FFFFFFFFFFFFFC03FF01F03FFFFF81FC03FC0303FFFFFFFFFFFFFC03FF01F03FFFFF81FC03FC0203FFFFFFFFFFFFFE03FF01F01FFFFF81FC03FE0007FFFFFFFFFFFFFE01FF01F01FFFFF81FC03FF0007FFFFFFFFFFFFFE01FE01F00FFF3F81FC03FF000FFFFFFFFFFFFFFE007801F801FC3F81FC03FF000FFFFFFFFFFFFFFF000001FC00003F81FC03FF801FFFFFFFFF7FFFFF800001FC00003F81FC03FFC01FFFFFFFFE7FFFFF800001FE00003F81FC03FFC03FFFFFFFFE7FFFFFF00301FF80007F81FC03FFC03FFFFFFFFE7FFFFFF80781FFE001FF81FC03FFE07FFFFFFFFE7FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFE7FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFE3FFFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFFC3FFFFFFFFFFFFFFFFFFF81FFFFFFFFFFFFFFFFFC3FFFFFFFFFFFFFFFFFFF80FFFFFFFFFFFFFFFFFC3FFFFFFFFFFFFFFFFFFFC07FFFFFFFFFFFFFFFFC3FFFFFFFFFFFFFFFFFFFC01FFFFFFFFFFFFFFFFC1FFFFFFFFFFFFFFFFFFFC000000000000FFFFFF81FFFFFFFFFFFFFFFFFFFE000000000001FFFFFF81FFFFFFFFFFFFFFFFFFFF000000000003FFFFFF80FFFFFFFFFFFFFFFFFFFF800000000003FFFFFF00FFFFFFFFFFFFFFFFFFFFE00000000007FFFFFF00FFFFFFFFFFFFFFFFFFFFFE000000000FFFFFFF007FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFE007FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFE003FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFC003FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFC003FFFFFFFFFFFFFFFFFFFFE1FFFFFF0FFFFFFFC001FFFFFFFFFFFFFFFFFFFF80FFFFFE03FFFFFF8001FFFFFFFFFFFFFFFFFFFF007FFFFC03FFFFFF8000FFFFFFFFFFFFFFFFFFFF007FFFFC01FFFFFF0000FFFFFFFFFFFFFFFFFFFF007FFFFC01FFFFFF0000FFFFFFFFFFFFFFFFFFFF007FFFFC01FFFFFF00003FFFFFFFFFFFFFFFFFFF007FFFFC01FFFFFC00003FFFFFFFFFFFFFFFFFFF007FFFFC01FFFFFC00001FFFFFFFFFFFFFFFFFFF807FFFFC03FFFFF800000FFFFFFFFFFFFFFFFFFFC0FFFFFE07FFFFF000000FFFFFFFFFFFFFFFFFFFF7FFFFFFDFFFFFF0000007FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFE0000007FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFE0000003FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFC0000001FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF80000000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF00000000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF000000007FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFE000000003FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFC000000001FFFFFFFFFFFFFFFFFFFFFFFFFFFFFF8000000000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFF0000000000FFFFFFFFFFFFFFFFFFFFFFFFFFFFFF00000000007FFFFFFFFFFFFFFFFFFFFFFFFFFFFE00000000007FFFFFFFFFFFFFFFFFFFFFFFFFFFFE00000000003FFFFFFFFFFFFFFFFFFFFFFFFFFFFC00000000001FFFFFFFFFFFFFFFFFFFFFFFFFFFF800000000000FFFFFFFFFFFFFFFFFFFFFFFFFFFF0000000000003FFFFFFFFFFFFFFFFFFFFFFFFFFC0000000000000FFFFFFFFFFFFFFFFFFFFFFFFFF000000000000007FFFFFFFFFFFFFFFFFFFFFFFFE000000000000003FFFFFFFFFFFFFFFFFFFFFFFFC000000000000001FFFFFFFFFFFFFFFFFFFFFFFF80000000000000007FFFFFFFFFFFFFFFFFFFFFFE00000000000000003FFFFFFFFFFFFFFFFFFFFFFC00000000000000001FFFFFFFFFFFFFFFFFFFFFF8000000000000000007FFFFFFFFFFFFFFFFFFFFE0000000000000000001FFFFFFFFFFFFFFFFFFFF80000000000000000000FFFFFFFFFFFFFFFFFFFF000000000000000000003FFFFFFFFFFFFFFFFFFC000000000000000000003FFFFFFFFFFFFFFFFFFC0000000000000000000007FFFFFFFFFFFFFFFFE00000000000000000000001FFFFFFFFFFFFFFFF8000000000000000000000003FFFFFFFFFFFFFFC0000000000000000000000000FFFFFFFFFFFFFF000000000000000000000000001FFFFFFFFFFFF80000000000000000000000000003FFFFFFFFFFC000000000000000000000000000001FFFFFFFF8000000000000000000000000000000007FFFFE00000000000000000";

        /// <summary>
        /// Constructors.
        /// </summary>
        public DeliveLabel() { }
        public SiteService Service { get { return siteService; } set { siteService = value; } }
        /// <summary>
        /// Each upper-casing getter calls ToUpper on its field directly, so reading it while the
        /// field is null throws NullReferenceException. GenerateLabel reads the ship-from, ship-to,
        /// package and tracking properties, so those must be set before it runs. ToUpper uses the
        /// current culture's casing rules.
        /// </summary>
        public string ShipFromContact { get { return shipFromContact.ToUpper(); } set { shipFromContact = value; } }
        public string ShipFromName { get { return shipFromName.ToUpper(); } set { shipFromName = value; } }
        public string ShipFromAddress { get { return shipFromAddress.ToUpper(); } set { shipFromAddress = value; } }
        public string ShipFromCity { get { return shipFromCity.ToUpper(); } set { shipFromCity = value; } }
        public string ShipFromState { get { return shipFromState.ToUpper(); } set { shipFromState = value; } }
        public string ShipFromZip { get { return shipFromZip.ToUpper(); } set { shipFromZip = value; } }
        public string ShipFromPhone { get { return shipFromPhone.ToUpper(); } set { shipFromPhone = value; } }
        public string ShipToName { get { return shipToName.ToUpper(); } set { shipToName = value; } }
        public string ShipToContact { get { return shipToContact.ToUpper(); } set { shipToContact = value; } }
        public string ShipToAddress1 { get { return shipToAddress1.ToUpper(); } set { shipToAddress1 = value; } }
        public string ShipToAddress2 { get { return shipToAddress2.ToUpper(); } set { shipToAddress2 = value; } }
        public string ShipToAddress3 { get { return shipToAddress3.ToUpper(); } set { shipToAddress3 = value; } }
        public string ShipToCity { get { return shipToCity.ToUpper(); } set { shipToCity = value; } }
        public string ShipToState { get { return shipToState.ToUpper(); } set { shipToState = value; } }
        public string ShipToZip { get { return shipToZip.ToUpper(); } set { shipToZip = value; } }
        public string ShipToCountry { get { return shipToCountry.ToUpper(); } set { shipToCountry = value; } }
        public string ShipToPhone { get { return shipToPhone.ToUpper(); } set { shipToPhone = value; } }
        public string Weight { get { return weight.ToUpper(); } set { weight = value; } }
        public string ServiceName { get { return serviceName.ToUpper(); } set { serviceName = value; } }
        public string PackageNumber { get { return packageNumber.ToUpper(); } set { packageNumber = value; } }
        public string PackageCount { get { return packageCount.ToUpper(); } set { packageCount = value; } }
        public string OrderNumber { get { return orderNumber.ToUpper(); } set { orderNumber = value; } }
        public string TrackingNumber { get { return trackingNumber.ToUpper(); } set { trackingNumber = value; } }
        /// <summary>
        /// ShipDate and PickupDate pass through unchanged, and a null value reaches EncodeField,
        /// which returns it as is, and AppendFormat then prints nothing after the caption.
        /// </summary>
        public string ShipDate { get { return shipDate; } set { shipDate = value; } }
        public string PickupDate { get { return pickupDate; } set { pickupDate = value; } }
        /// <summary>
        /// A null label falls back to the default caption, for example "REF 1:", but an empty
        /// string is kept, because ?? only replaces null.
        /// </summary>
        public string Reference1Label { get { return reference1Label ?? "REF 1:"; } set { reference1Label = value; } }
        public string Reference2Label { get { return reference2Label ?? "REF 2:"; } set { reference2Label = value; } }
        public string Reference3Label { get { return reference3Label ?? "REF 3:"; } set { reference3Label = value; } }
        /// <summary>
        /// A null reference value becomes an empty string, so the line prints as the label followed
        /// by a trailing space.
        /// </summary>
        public string Reference1Value { get { return reference1Value ?? string.Empty; } set { reference1Value = value; } }
        public string Reference2Value { get { return reference2Value ?? string.Empty; } set { reference2Value = value; } }
        public string Reference3Value { get { return reference3Value ?? string.Empty; } set { reference3Value = value; } }
        public bool IsAdultSignatureRequired { get { return adultSignatureRequired; } set { adultSignatureRequired = value; } }
        public bool IsDirectSignatureRequired { get { return directSignatureRequired; } set { directSignatureRequired = value; } }
        public bool IsSignatureRequired { get { return signatureRequired; } set { signatureRequired = value; } }
        public bool IsPickupSignatureRequired { get { return pickupSignatureRequired; } set { pickupSignatureRequired = value; } }
        /// <summary>
        /// Only one general signature notice is printed, chosen in priority order: adult, then
        /// direct, then plain signature. For example, with both adult and plain signature set, the
        /// result is "ADULT SIGNATURE REQUIRED". With none of the three set, the result is an empty
        /// string.
        /// </summary>
        public string SignatureText { get {
                if (adultSignatureRequired) { return "ADULT SIGNATURE REQUIRED"; }
                if (directSignatureRequired) { return "DIRECT SIGNATURE REQUIRED"; }
                if (signatureRequired) { return "SIGNATURE REQUIRED"; }
                return string.Empty;
            } }
        /// <summary>
        /// This notice is independent of SignatureText, so a label can carry both a delivery
        /// signature notice and this pickup notice.
        /// </summary>
        public string PickupSignatureText { get {
                if (pickupSignatureRequired) { return "PICKUP SIGNATURE REQUIRED"; }
                return string.Empty;
            } }
        /// <summary>
        /// Always returns exactly two entries with the non-empty notices first. For example, with
        /// only the pickup flag set, the input ["", "PICKUP SIGNATURE REQUIRED"] becomes ["PICKUP
        /// SIGNATURE REQUIRED", ""], so the notice prints on the upper line at y=840.
        /// GenerateLabel's indexes 0 and 1 are therefore always in range.
        /// </summary>
        public string[] SignatureLines { get { return UsableDataAsArray(new string[] { SignatureText, PickupSignatureText }); } }
        /// <summary>
        /// When true, GenerateLabel appends a second complete label format, so one ZPL string
        /// prints two labels.
        /// </summary>
        public bool PrintPickupReceipt { get { return printPickupReceipt; } set { printPickupReceipt = value; } }

        
        /// <summary>
        /// GenerateLabel.
        /// @return string
        /// </summary>
        public string GenerateLabel()
        {
            // Packs the ship-to lines toward the bottom of a six-slot block, so the last filled
            // line sits directly above the city line and any blank slots fall at the top.
            string[] shipTo = ReverseUsableDataAsArray(ShipToContact, ShipToPhone, ShipToName, ShipToAddress1, ShipToAddress2, ShipToAddress3);
            StringBuilder zpl = new StringBuilder();

            // Picks which logo heads the label. All three cases open the format the same way and
            // differ only in the logo command and its position.
            switch (DetermineLabelToUse())
            {
                case LabelType.Standard:
                    // ^XA opens the label format, and ^LH000,000 puts the label home at the
                    // top-left corner, so every ^FO coordinate below is measured from there.
                    zpl.Append("^XA^LH000,000");
                    zpl.AppendFormat("^FO30,27{0}^FS", GraphicLogo);
                    break;
                case LabelType.Legacy:
                    zpl.Append("^XA^LH000,000");
                    zpl.AppendFormat("^FO40,30{0}^FS", LegacyGraphicLogo);
                    break;
                case LabelType.TextOnly:
                default:
                    zpl.Append("^XA^LH000,000");
                    zpl.Append(TextLogo);
                    break;
            }

            zpl.Append("^FO30,210^GB780,0,3^FS");
            zpl.Append("^FO30,260^GB780,0,3^FS");
            zpl.Append("^FO155,225^A0N,33,52^FDSAME DAY DELIVERY^FS");

            // ^FH turns on hex escaping in the following ^FD data, so an underscore would start an
            // escape sequence. EncodeField is applied to every variable value for that reason.
            zpl.AppendFormat("^FO330,50^A0N,23,28^FH^FD{0}^FS", EncodeField(ShipFromName));
            zpl.AppendFormat("^FO330,80^A0N,23,28^FH^FD{0}^FS", EncodeField(ShipFromContact));
            zpl.AppendFormat("^FO330,110^A0N,23,28^FH^FD{0}^FS", EncodeField(ShipFromAddress));
            // City, state and zip are joined as "CITY, ST ZIP". Empty parts still leave the comma
            // and space in place.
            zpl.AppendFormat("^FO330,140^A0N,23,28^FH^FD{0}, {1} {2}^FS", EncodeField(ShipFromCity), EncodeField(ShipFromState), EncodeField(ShipFromZip));
            zpl.AppendFormat("^FO330,170^A0N,23,28^FH^FD{0}^FS", EncodeField(ShipFromPhone));
            
            // Fixed caption with no placeholders, so it is printed without ^FH or encoding.
            zpl.AppendFormat("^FO045,280^A0N,28,28^FDSHIP TO:^FS");
            // The six ship-to slots print 30 dots apart from y=300 to y=450. The array always has
            // six entries, so indexes 0 to 5 are always in range.
            zpl.AppendFormat("^FO160,300^A0N,28,28^FH^FD{0}^FS", EncodeField(shipTo[0]));
            zpl.AppendFormat("^FO160,330^A0N,28,28^FH^FD{0}^FS", EncodeField(shipTo[1]));
            zpl.AppendFormat("^FO160,360^A0N,28,28^FH^FD{0}^FS", EncodeField(shipTo[2]));
            zpl.AppendFormat("^FO160,390^A0N,28,28^FH^FD{0}^FS", EncodeField(shipTo[3]));
            zpl.AppendFormat("^FO160,420^A0N,28,28^FH^FD{0}^FS", EncodeField(shipTo[4]));
            zpl.AppendFormat("^FO160,450^A0N,28,28^FH^FD{0}^FS", EncodeField(shipTo[5]));
            // The city line is fixed at y=480, just below the sixth slot, which is why
            // ReverseUsableDataAsArray pushes blanks to the top rather than the bottom.
            zpl.AppendFormat("^FO160,480^A0N,28,28^FH^FD{0}, {1}, {2}^FS", EncodeField(ShipToCity), EncodeField(ShipToState), EncodeField(ShipToZip));
            zpl.AppendFormat("^FO530,280^A0N,28,28^FH^FDSHIP DATE: {0}^FS", EncodeField(ShipDate));
            zpl.AppendFormat("^FO530,320^A0N,28,28^FH^FDPKG {0} of {1}^FS", EncodeField(PackageNumber), EncodeField(PackageCount));
            // ^BY3,2.0 sets a 3-dot module width and a 2.0 wide-to-narrow ratio. ^BCN,150,N,N
            // draws an unrotated Code 128 barcode 150 dots tall with no interpretation line, so
            // the readable tracking number is printed separately on the next line at y=725.
            zpl.AppendFormat("^FO220,0550^BY3,2.0^BCN,150,N,N^FH^FD{0}^FS", EncodeField(TrackingNumber));
            zpl.AppendFormat("^FO360,0725^A0N,28,28^FH^FD{0}^FS", EncodeField(TrackingNumber));
            zpl.AppendFormat("^FO045,800^A0N,28,28^FH^FDPICKUP DATE: {0}^FS", EncodeField(PickupDate));
            // Signature lines skip ^FH and EncodeField because they only ever hold the fixed
            // notice strings or an empty string, none of which contain _, ^ or ~.
            zpl.AppendFormat("^FO045,840^A0N,28,28^FD{0}^FS", SignatureLines[0]);
            zpl.AppendFormat("^FO045,880^A0N,28,28^FD{0}^FS", SignatureLines[1]);
            // Reference lines print as "label value". For example, with no label or value set, the
            // line prints "REF 1: ".
            zpl.AppendFormat("^FO045,1090^A0N,28,28^FH^FD{0} {1}^FS", EncodeField(Reference1Label), EncodeField(Reference1Value));
            zpl.AppendFormat("^FO045,1130^A0N,28,28^FH^FD{0} {1}^FS", EncodeField(Reference2Label), EncodeField(Reference2Value));
            zpl.AppendFormat("^FO045,1170^A0N,28,28^FH^FD{0} {1}^FS", EncodeField(Reference3Label), EncodeField(Reference3Value));
            // Fixed footer text printed in the printer's font B in the lower right, with no
            // variable data.
            zpl.Append("^FO600,1200^ABN,11,07^FDDSE V5.0 Z200dpi 06/15^FS");
            // ^XZ closes the first format. Anything appended after this point is a separate label.
            zpl.Append("^XZ");

            // The receipt is a complete ^XA…^XZ format of its own. Appending it after the closing
            // ^XZ makes the printer output it as a second label.
            if (PrintPickupReceipt) {
                zpl.Append(GeneratePickupReceipt()); // two (2) labels are requested to print, thus append the following to ZPL.
            }

            return zpl.ToString();
        }

        /// <summary>
        /// Generates a second additional label holding the pickup signature receipt.
        /// @return string
        /// </summary>
        private string GeneratePickupReceipt()
        {
            // Builds the receipt independently of GenerateLabel's builder, so it can be appended
            // as a whole second format.
            StringBuilder zpl = new StringBuilder();
            // ^LL1218 sets the label length and ^PW812 the print width, both in dots, for this
            // receipt format.
            zpl.Append("^XA^LL1218^PW812");

            // Print Pickup Driver Receipt first.
            zpl.Append("^FO145,040^A0N,40,40^FDDeliv Pickup Signature Receipt^FS");
            // ^FT places a 705-dot bar 40 dots thick. The ^FR text on the next line is printed
            // reversed over it, which gives white lettering on a black band.
            zpl.Append("^FT50,120^GB705,0,40^FS");
            zpl.Append("^FT60,115^A0N,34,24^FR^FDTHIS IS NOT A SHIPPING LABEL.  PLEASE SAVE FOR YOUR RECORDS.^FS");
            // A full-width rule separates the header banner from the ship-from block.
            zpl.Append("^FO10,120^GB790,0,3^FS");

            // The ship-from block repeats the main label's data at x=90. Here city, state and zip
            // are separated only by spaces, with no comma.
            zpl.Append("^FO45,150^A0N,24,24^FDSHIP FROM:^FS");
            zpl.AppendFormat("^FO90,180^A0N,23,28^FH^FD{0}^FS", EncodeField(ShipFromName));
            zpl.AppendFormat("^FO90,210^A0N,23,28^FH^FD{0}^FS", EncodeField(ShipFromContact));
            zpl.AppendFormat("^FO90,240^A0N,23,28^FH^FD{0}^FS", EncodeField(ShipFromAddress));
            zpl.AppendFormat("^FO90,270^A0N,23,28^FH^FD{0} {1} {2}^FS", EncodeField(ShipFromCity), EncodeField(ShipFromState), EncodeField(ShipFromZip));
            zpl.AppendFormat("^FO90,300^A0N,23,28^FH^FD{0}^FS", EncodeField(ShipFromPhone));

            // Pickup date and package count sit in a right-hand column beside the ship-from block.
            zpl.AppendFormat("^FO500,140^A0N,28,28^FH^FDPICKUP DATE: {0}^FS", EncodeField(PickupDate));
            zpl.AppendFormat("^FO500,180^A0N,28,28^FH^FDPKG {0} of {1}^FS", EncodeField(PackageNumber), EncodeField(PackageCount));
            zpl.Append("^FO10,340^GB790,0,3^FS");

            // Recomputes the same six-slot ship-to layout as GenerateLabel, so both labels show
            // the ship-to lines in the same order.
            string[] shipTo = ReverseUsableDataAsArray(ShipToContact, ShipToPhone, ShipToName, ShipToAddress1, ShipToAddress2, ShipToAddress3);
            zpl.Append("^FO45,350^A0N,28,28^FDSHIP TO:^FS");
            zpl.AppendFormat("^FO90,385^A0N,28,28^FH^FD{0}^FS", EncodeField(shipTo[0]));
            zpl.AppendFormat("^FO90,420^A0N,28,28^FH^FD{0}^FS", EncodeField(shipTo[1]));
            zpl.AppendFormat("^FO90,455^A0N,28,28^FH^FD{0}^FS", EncodeField(shipTo[2]));
            zpl.AppendFormat("^FO90,490^A0N,28,28^FH^FD{0}^FS", EncodeField(shipTo[3]));
            zpl.AppendFormat("^FO90,525^A0N,28,28^FH^FD{0}^FS", EncodeField(shipTo[4]));
            zpl.AppendFormat("^FO90,560^A0N,28,28^FH^FD{0}^FS", EncodeField(shipTo[5]));
            // On this receipt the slots are 35 dots apart, from y=385 to y=560, and the city line
            // follows at y=595.
            zpl.AppendFormat("^FO90,595^A0N,28,28^FH^FD{0}, {1}, {2}^FS", EncodeField(ShipToCity), EncodeField(ShipToState), EncodeField(ShipToZip));

            // The tracking number is printed as large text only. This receipt carries no barcode.
            zpl.AppendFormat("^FO45,700^A0N,40,40^FH^FDTRACKING: {0}^FS", EncodeField(TrackingNumber));

            // A "Driver:" caption followed by a 550-dot rule at y=875 leaves a line for a
            // handwritten signature.
            zpl.AppendFormat("^FO045,860^A0N,28,28^FDDriver:^FS");
            zpl.Append("^FO155,875^GB550,0,3^FS");

            // Same reference captions and defaults as the main label, printed 30 dots apart.
            zpl.AppendFormat("^FO045,1000^A0N,28,28^FH^FD{0} {1}^FS", EncodeField(Reference1Label), EncodeField(Reference1Value));
            zpl.AppendFormat("^FO045,1030^A0N,28,28^FH^FD{0} {1}^FS", EncodeField(Reference2Label), EncodeField(Reference2Value));
            zpl.AppendFormat("^FO045,1060^A0N,28,28^FH^FD{0} {1}^FS", EncodeField(Reference3Label), EncodeField(Reference3Value));

            // Closing rule and a second reversed banner repeat the header notice at the bottom of
            // the receipt.
            zpl.Append("^FO10,1100^GB790,0,3^FS");
            zpl.Append("^FT50,1140^GB705,0,40^FS");
            zpl.Append("^FT60,1135^A0N,34,24^FR^FDTHIS IS NOT A SHIPPING LABEL.  PLEASE SAVE FOR YOUR RECORDS.^FS");

            // ^PQ1,0,1,Y requests a print quantity of one with the pause override set, then ^XZ
            // ends the receipt format.
            zpl.Append("^PQ1,0,1,Y^XZ");

            return zpl.ToString();
        }

        /// <summary>
        /// Encodes field data for use after ^FH, writing _, ^ and ~ as hexadecimal escapes.
        /// </summary>
        private static string EncodeField(string value)
        {
            // Null or empty values are returned unchanged. A null value then formats as nothing
            // inside AppendFormat.
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            // Underscores must be escaped first, because the later replacements introduce new
            // underscores that would otherwise be escaped again. For example, "A_^B" becomes
            // "A_5F^B" and then "A_5F_5EB". Reversing the order would turn it into "A_5F_5F5EB".
            return value.Replace("_", "_5F").Replace("^", "_5E").Replace("~", "_7E");
        }

        /// <summary>
        /// DetermineLabelToUse.
        /// </summary>
        private LabelType DetermineLabelToUse()
        {
            // Returns Standard unconditionally, so GenerateLabel takes the Standard case of its
            // switch.
            return LabelType.Standard;
        }

        /// <summary>
        /// ReverseUsableDataAsArray.
        /// </summary>
        private string[] ReverseUsableDataAsArray(string contact, string phone, string name, string one, string two, string three)
        {
            // Sort.
            var values = new List<string>(new string[] { contact, phone, name, three, two, one });

            // Now make a list that has no empty or null string values.
            var usable = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(values, x => !string.IsNullOrEmpty(x)));

            // Empty indices.
            int emptyCount = values.Count - usable.Count;

            // Inserting at index 0 keeps the filled entries in their relative order while shifting
            // them toward the end.
            if (emptyCount > 0)
            {
                for (int i = 0; i < emptyCount; i++)
                {
                    usable.Insert(0, string.Empty);
                }
            }

            // Return.
            return usable.ToArray();
        }

        /// <summary>
        /// UsableDataAsArray, with empty values moved to the end.
        /// </summary>
        private string[] UsableDataAsArray(params string[] values)
        {
            var all = new List<string>();

            // A params array can still be null when a caller passes null explicitly. In that case
            // the method keeps the empty list and returns a zero-length array.
            if (values != null)
            {
                all = values.ToList();
            }

            // Now make a list that has no empty or null string values.
            var usable = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(all, x => !string.IsNullOrEmpty(x)));

            // Empty indices.
            int emptyCount = all.Count - usable.Count;

            if (emptyCount > 0)
            {
                for (int i = 0; i < emptyCount; i++)
                {
                    // Adding at the end, unlike ReverseUsableDataAsArray, moves blanks below the
                    // filled values, so notices print from the top line down.
                    usable.Add(string.Empty);
                }
            }

            // Return.
            return usable.ToArray();
        }

        /// <summary>
        /// The value selects the logo in GenerateLabel: Standard places GraphicLogo at 30,27,
        /// Legacy places LegacyGraphicLogo at 40,30, and TextOnly or any other value uses TextLogo.
        /// </summary>
        enum LabelType { Standard, Legacy, TextOnly }
    }
}
