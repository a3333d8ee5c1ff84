/*
 * Turns one shipment and one of its packages into a single label-printer command string. The
 * constructor looks up the account settings for the shipment's site and account once and keeps
 * them. ToString then lays out two compacted address blocks, the split and barcoded tracking
 * number, and two reference lines drawn from those settings. Every reference accessor falls back
 * to an empty string when the settings are missing, so the label can still be built without them.
 */
using System.Collections.Generic;
using System.Linq;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;

namespace aOv
{
    internal class SpeeDeeLabel
    {
        /// <summary>
        /// Null when the account's property item is not an SddAccountProperties, because the
        /// constructor casts it with "as"; every reference member checks for this before using it.
        /// </summary>
        private readonly WeltaZo.Integration.DataObjects.Management.SddAccountProperties accountProperties;
        private readonly Shipment shipment;
        private readonly Package package;

        public SpeeDeeLabel(Shipment shipment, Package package)
        {
            this.shipment = shipment;
            this.package = package;
            // The lookup chain runs once per label object, so later changes to the account
            // settings do not reach an existing instance.
            accountProperties = at.dD.dK.eA(shipment.SiteName).GetAccount(shipment.ShipmentInfo.SiteAccount).AccountProperties
                .Item as WeltaZo.Integration.DataObjects.Management.SddAccountProperties;
        }

        /// <summary>
        /// Yields an empty string both when the settings are missing and when the configured
        /// caption is null, so the label never prints the text "null".
        /// </summary>
        public string LabelReference1Text => accountProperties != null ? accountProperties.LabelRef1Text ?? string.Empty : string.Empty;

        public string LabelReference1Value
        {
            get
            {
                if (accountProperties == null) return string.Empty;
                // The settings only name which shipment or package field to read; the helper
                // fetches that field's value from this shipment's info and this package.
                return App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.LabelRef1Field);
            }
        }

        public string LabelReference2Text => accountProperties != null ? accountProperties.LabelRef2Text ?? string.Empty : string.Empty;

        public string LabelReference2Value
        {
            get
            {
                if (accountProperties == null) return string.Empty;
                return App.Shipping.Support.ShipmentHelpers.GetFieldValue(shipment.ShipmentInfo, package, accountProperties.LabelRef2Field);
            }
        }

        /// <summary>
        /// The output opens with ^XA and closes with ^XZ; every element between them is placed by
        /// an ^FO x,y origin, and CompactLines must return at least five entries for each address
        /// because indexes 0 to 4 are read without checks.
        /// </summary>
        public override string ToString()
        {
            // City, state and postal code are joined with spaces, so this fifth entry is never
            // empty even when all three are null; CompactLines therefore never removes it.
            var str2 = CompactLines(shipment.ShipmentInfo.ShipToAddress.CompanyName, shipment.ShipmentInfo.ShipToAddress.ContactName,
                shipment.ShipmentInfo.ShipToAddress.AddressLine1, shipment.ShipmentInfo.ShipToAddress.AddressLine2,
                shipment.ShipmentInfo.ShipToAddress.City + "  " + shipment.ShipmentInfo.ShipToAddress.State + " " +
                shipment.ShipmentInfo.ShipToAddress.PostalCode);
            var str1 = CompactLines(shipment.ShipmentInfo.ShipFromAddress.CompanyName, shipment.ShipmentInfo.ShipFromAddress.ContactName,
                shipment.ShipmentInfo.ShipFromAddress.AddressLine1, shipment.ShipmentInfo.ShipFromAddress.AddressLine2,
                shipment.ShipmentInfo.ShipFromAddress.AddressLine3);
            var stringBuilder = new System.Text.StringBuilder();
            stringBuilder.Append("^XA");
            stringBuilder.Append("^LH000,000");
            // A fixed embedded graphic is placed at 550,310, to the right of the barcode; its data
            // is a literal and takes no shipment values.
            stringBuilder.Append(
                "^FO550,310^GFA,4163,4163,23,,Y03KF,X03MF,W07FL07F8,V0F8O0FC,U03EP03F,T01ER03E,T0FT07C,S078U0F,S0EV03C,R038W07,Q01CL07FFO01E,Q038K07IFP07,Q06L07IFJ018J038,P018L07IFJ03F8J07,P07J03807IFJ03FFJ038,P0CJ0FC07FEK03FFCJ0E,O038I07FC07F8K07FFEJ07,O06I01FFE07F8EJ07IF8I01C,O0CI07FFE07IFJ07IFCJ0E,N018I0IF803IFJ0JFCJ07,N06J0FFC003IF1E00FF1FEJ018,N0CJ0FF0603IF1FF1FF1FEK0E,N08J0FF1F03IF1FF9FF0FEK06,M03K07IF03F801FF1FE1FE0380038,M06I0FC7IF83F801FF3FE1FE07CI0C,M0C003FE3IF83IF81F3FC1FE07FI0E,L018007FF3IF03IFC003FC3FE0FF8003,L03I0IFBFF803IFC007F83FE1FFC0018,L06003IF9FE063IFC007F87FC3FFE001C,L0C003IF8FE1F3IFC007FCFFC3IFI0C,K01800FF7FCJFBIF800KFC7IFC006,K03001FE3FCJF98K07JF8JFE003,K06001FE1F87IF8L01JF1FF9FE0018,K04003FF3F87FFEN03FFE1FF8FEI0C,K08001JF07FEP03F83FFC7CI04,J018001JF03F8S07FFE18I06,J03J0IFE03FP07800JFK03,J03J07FFC018O03FC01JFCJ018,J06J03FF8R070C01FFBF8J018,J04J01FF8R0C0601FF0F800C00C,J08J01FF8L01JF100600FF87003E004,I01801F80FFCK03KFJ0F03FE200FF002,I01003F807FEK0KFEJ0781FF001FF003,I02007F003FEJ03KF84I03807F803FF801,I0200FF041FEI01KFE1C01FF803F80IFC018,I0400FE3F9FCI07MF07C3F001F83IFC00C,I0401FC7FCF8I0LF3E0FC3FI0F87IFE004,I0803F8FFC7I03LF781FBFFC0070JFE006,001803E1FFE2I0LFEE07FF03EI03IF7F006,001003E3FFEI01LFEE1FF803EI0JF3F803,003007JFEI03LFEE1FF003EI0JF1F803,002007JFEI07LFE7FFE00F8I07IF9FC018,002007IF7EI0NF3KFE88007IFCFI08,006007FFE3E001NF1FE3FFIC003F8FC6I08,00C003FF83E003NF03EJ02E001FCFEJ0C,00C003FF1FC007NF83C080627I0FC7EJ06,00C001FE3FC00OF87C1806038007E3CJ06,008I0FC7F800OF0FC180613C007F3K06,018K07F803NFE7FCI0413E003FL02,01L0FF003NFE6K0819F003F8K01,01L0FE007NFEEK0819F001F8K01,03K01FC007NFEEK0819F800FL01,02L0FI0MF8606I01F819FC00CL018,02O01LFC1F038001F819FCP08,02O01KFE07FC1CI0F019FEP08,02O03IFC01E00F1C1J013FEP08,Q03FFDEFEI079C18I033FF,04O07FF87FCI01FC1CI033FF,0CO07F0E1CK0FC1FI067FF8,0CO0F1866L03C0FE006IF8O02,0CO0E180EL01E07E00C7FFCO02,08N01CE018L01203C0183FFCO02,08N01DC01N01J03E183EO02,1O01DE06N038I0KFEO02,1O01FE06N024I0KF6,1O03F98803FCK078K03FB,1O03F078060078I067CK07BO01,1O03F0700E007E007FF4K03BO01,1O03F0300C001F803FE4K03BO01,1O07F4001J07J04J0F81B8N01,1O07F4403J07J0700IF81B8N01,1O07F4406J07J0703IF81B8N01,1O07F400E0187BK01E601C0B8N01,1O07F480E01F010018030100E078N01,1O07F481C03EM0701007078N01,1O07F0C11FCN0E00803878N01,1O07F87FK01J01F00200E78N01,1O0FF967K01J03F8J0738N01,1O0FF9C7K01J03C801007B8N01,P0FFCC38J01J078400CFFB8N01,P0FFC41800201J078701FE1B8N01,1O07FE00C00201J0F8307F01B8N01,1O07FF00C00201I01F81FE201B8N01,1O07FF00C00203I01F80CI01B8N01,P07FF4J021EI03B808I01B8N01,P07FF4J037CI031818I01B8N01,1O07FF902007B8I06581J03F8N01,1O07FF8D103C0EI0EF41J0378K08001,1O07FFC7FCF00F801DF41J0378J01C001,1J0FEI03FFE3FFE007F87DFE3J0378J01C001,1I07FEI03IF801CI0107BFB3J077K01C001,1I07FEI03JF81CJ07F3F9B00FFE7J0EJ01,1I07FEI03JFE1806I0E7FCF01FFE7I01E3I01,1I0706I01KF303FE0067FCIFC03FI01E78,1I070EI01JFE6L027FE7F80FFEI03C78002,18003FEI01JFE6L027FF7F8IFEI03838002,08003FEI01JFCCL02IF83JFCI03C38002,08001FCJ0JFCCL02OFCI03FF8006,0CI0F8J0JFC8L02OFCI01FFI06,0CK08I07IFDM02OF8J0FEI02,0CJ078I07IFD8M0OF8J07C,K03FCI03C1FC8J0400OFJ07,K0FFCI0380FECJ06003NFJ0F8J08,02I0FFEI033F3EEJ0EJ0LFEJ0FFJ08,02I0FEEJ0438E3801FE007E7KFCJ03FCI08,02I0FEEJ040C7381FE600E27KFCJ07FCI08,02I0776J040F0101FC701C1LF8I01FFC001,01I076K0609C2007830381BKF8I03FF8001,01I0701J04I0E007910381BKFJ03FFI01,01I03078I04100C007390383KFEJ03F8I03,018I01FCI0C1K0E7903037JFCJ03FCI06,008I07F8I083J01CFC03037JFCK0FEI06,00CI0FFI0187J039FE03027JF8I01C1EI06,004I0FCK0FJ063FE0304KFJ01F04I04,004I07J020CE001C7FF0304JFEJ03FCJ08,002I07030020878071IF0304JFCJ01FEJ08,002I0387802081C0E3IF039CJF8K0FFJ08,003I038FC001803F0JF83FCJFL01FI01,001I013F80038I07JFC780IFEM0FI01,0018I07F2007003LFE780IF8M02I02,I08I0FE3K07LFE380IFR04,I04I07878J01MF1CDFFCR04,I04I070F8K07LF8FBFF8R0C,I06K0FL03LFC73FES08,I02J01EM0MF07F8K03M08,I01J01E78K01NFCL0701J03,I018I03FF8L07MFM0F038I02,J08I03FF8M07KF8L01EE38I04,J0CI03FE3N03IFN03FE3CI04,J06I01F87CY03FC98I08,J03J0E0FEY01FFCI018,J03K01FFX03CFFCI03,J018J01F7X0FC7FJ02,K0CJ03FA2V01FC3EJ06,K04J07F87V01C01CJ0C,K06J07DC7CU03C088I018,K03J03C0FFT073C38J03,K018I01E1FFT0F1E78J06,L0CJ071F7ER02F9FF8J0E,L06K03FF78Q0F7DFFJ01C,L03K03FF38Q0F3CFEJ018,L018J07BC39CN038F3E38J03,M0CJ039C1FCM033CF1EL06,M06K03C1F801EI07FBEF1FL0C,M03K03C1F007F8FEFF9F70FK018,M018J0181E007F9FEFB8FF0EK03,N0CL03C00781E07F87FM0C,N06L03C007E1F87F87FL018,N03L038003F1FC7FC3FL03,O0CP0F9FC7BC1CL0E,O06O0779E039EM01C,O03O07F9E039EM03,O018N07F8FE38N0E,P06N01E0FEO038,P03gH07,Q0CgG0C,Q03g038,R0CY0E,R07X038,R01CW0E,S078U07,S01CT01E,T078S0F8,U078Q078,V078O07C,V03EN01F,W03FCJ01FE,Y01KF,gG099E,,^FS");
            // Entries 0 to 4 of the first address block are printed from y 20 to y 140 in 30-dot
            // steps.
            stringBuilder.Append("^FO020,20^A0N,50,50^FDEZR^FS");
            stringBuilder.AppendFormat("^FO180,0020^A0N,30,30^FD{0}^FS", str2[0]);
            stringBuilder.AppendFormat("^FO180,0050^A0N,30,30^FD{0}^FS", str2[1]);
            stringBuilder.AppendFormat("^FO180,0080^A0N,30,30^FD{0}^FS", str2[2]);
            stringBuilder.AppendFormat("^FO180,0110^A0N,30,30^FD{0}^FS", str2[3]);
            stringBuilder.AppendFormat("^FO180,0140^A0N,30,30^FD{0}^FS", str2[4]);
            stringBuilder.Append("^FO020,0220^A0N,35,35^FDSPEE-DEE BARCODE NO:^FS");
            // Groups the tracking number as 2, 6, 2 and the remainder, so "1234567890123" prints
            // as "12 345678 90 123"; a number shorter than 10 characters makes Substring throw,
            // and exactly 10 leaves a trailing space.
            stringBuilder.AppendFormat("^FO020,0260^A0N,35,35^FD{0}^FS",
                package.ShipResult.TrackingNumber.Substring(0, 2) + " " +
                package.ShipResult.TrackingNumber.Substring(2, 6) + " " + package.ShipResult.TrackingNumber.Substring(8, 2) +
                " " +
                package.ShipResult.TrackingNumber.Substring(10, package.ShipResult.TrackingNumber.Length - 10));
            // The weight caption is followed by a field that has no data, so no weight value is
            // printed.
            stringBuilder.Append("^FO520,0260^A0N,35,35^FDWT:^FS");
            stringBuilder.Append("^FO610,0260^ADN,36,10^FD^FS");
            // The barcode takes the raw tracking number without the spaces added for the readable
            // line.
            stringBuilder.AppendFormat("^FO020,0310^BY2,2.0^BCN,205,N,N^FD{0}^FS", package.ShipResult.TrackingNumber);
            stringBuilder.Append("^FO300,0525^ABN,11,07^FDDSE 5.7.0 Z200DPI 03/20^FS");
            // Each reference line prints caption and value separated by a space; with no account
            // settings both are empty.
            stringBuilder.AppendFormat("^FO040,0560^A0N,30,30^FD{0} {1}^FS", LabelReference1Text, LabelReference1Value);
            stringBuilder.AppendFormat("^FO040,0590^A0N,30,30^FD{0} {1}^FS", LabelReference2Text, LabelReference2Value);
            // A third reference line is always written with empty caption and value.
            stringBuilder.AppendFormat("^FO040,0620^A0N,30,30^FD{0} {1}^FS", string.Empty, string.Empty);
            stringBuilder.Append("^FO300,0700^A0N,50,50^FDSHIP TO:^FS");
            // These six lines draw the box from x 30 to 772 and y 720 to 1175: 100-dot corner
            // strokes at top and bottom on each side, plus two 455-dot vertical sides.
            stringBuilder.Append("^FO030,0720^GB100,0,3^FS");
            stringBuilder.Append("^FO675,0720^GB100,0,3^FS");
            stringBuilder.Append("^FO030,0720^GB0,455,3^FS");
            stringBuilder.Append("^FO030,1175^GB100,0,3^FS");
            stringBuilder.Append("^FO675,1175^GB100,0,3^FS");
            stringBuilder.Append("^FO772,0720^GB0,455,3^FS");
            // The second address block goes inside the box, entries 0 to 4 from y 750 to y 910 in
            // 40-dot steps.
            stringBuilder.AppendFormat("^FO060,0750^A0N,35,30^FD{0}^FS", str1[0]);
            stringBuilder.AppendFormat("^FO060,0790^A0N,35,30^FD{0}^FS", str1[1]);
            stringBuilder.AppendFormat("^FO060,0830^A0N,35,30^FD{0}^FS", str1[2]);
            stringBuilder.AppendFormat("^FO060,0870^A0N,35,30^FD{0}^FS", str1[3]);
            stringBuilder.AppendFormat("^FO060,0910^A0N,35,30^FD{0}^FS", str1[4]);
            stringBuilder.Append("^FO060,0950^A0N,35,30^FD^FS");
            // City, phone, state and postal code of the ship-from address are printed again on
            // their own, city and state in the larger 55-dot font.
            stringBuilder.AppendFormat("^FO060,1080^A0N,55,55^FD{0}^FS", shipment.ShipmentInfo.ShipFromAddress.City);
            stringBuilder.AppendFormat("^FO060,1135^A0N,35,30^FD{0}^FS",
                shipment.ShipmentInfo.ShipFromAddress.PhoneNumber);
            stringBuilder.AppendFormat("^FO520,1125^A0N,55,55^FD{0} {1}^FS", shipment.ShipmentInfo.ShipFromAddress.State,
                shipment.ShipmentInfo.ShipFromAddress.PostalCode);
            stringBuilder.Append("^LH0,0^FWN^XZ");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Keeps the non-empty values in their original order, then pads with empty strings back to
        /// the input count. Example: Acme, null, 1 Main, "", X gives Acme, 1 Main, X, "", "". A
        /// null array gives an empty result.
        /// </summary>
        private string[] CompactLines(params string[] values)
        {
            var list1 = new List<string>();
            if (values != null)
                list1 = ((IEnumerable<string>) values).ToList();
            var list2 = list1.Where(x => !string.IsNullOrEmpty(x)).ToList();
            // The padding count is the number of removed values, which keeps the result as long as
            // the input so callers can index it by fixed position.
            var count = list1.Count - list2.Count;
            if (count > 0)
            {
                for (var index = 0; index < count; ++index)
                    list2.Add(string.Empty);
            }

            return list2.ToArray();
        }
    }
}
