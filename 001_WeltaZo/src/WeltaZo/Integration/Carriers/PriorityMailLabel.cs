/*
 * Produces the ZPL print job for a USPS Priority Mail package label from a fixed template, handed
 * as a StringBuilder to the inherited bgz before its text is returned. Like the First-Class
 * template, it opens with a large lettered box (here P) and a four-line postage box. It also
 * embeds a bitmap beside the service banner.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;
using System.Text;

namespace WeltaZo.Integration.Carriers
{
    internal class PriorityMailLabel : PackageLabelBase
    {
        public PriorityMailLabel(Shipment shipment, Package package) :
            base(shipment, package)
        {
        }

        /// <summary>
        /// Each call builds a fresh StringBuilder, so repeated calls do not accumulate text.
        /// </summary>
        public override string BuildZpl()
        {
            // The ^GFA field at 540,200 is a compressed ASCII-hex bitmap. Its 350 bytes at 7 bytes
            // per row give 50 rows of 56 dots, so changing the image means recomputing those three
            // counts. The ^BY3,2.0 before ^BC sets a 3-dot module width for the tracking barcode.
            StringBuilder stringBuilder = new StringBuilder("^XA\r\n^LH000,000^FO005,0020^GB220,173,3^FS\r\n^FO010,0040^A0N,180,200^FB220,1,0,C^FDP\\&^FS\r\n^FO450,0020^GB340,150,3^FS\r\n^FO480,0040^ADN,24,10^FB300,1,0,C^FDPRIORITY MAIL\\&^FS\r\n^FO480,0070^ADN,24,10^FB300,1,0,C^FDU.S. POSTAGE PAID\\&^FS\r\n^FO480,0100^ADN,24,10^FB300,1,0,C^FD{PermitHolder}\\&^FS\r\n^FO480,0130^ADN,24,10^FB300,1,0,C^FDePOSTAGE\\&^FS\r\n^FO005,0190^GB785,3,3^FS\r\n^FO200,0205^A0N,60,38^FDUSPS PRIORITY MAIL^FS \r\n^FO540,200^GFA,350,350,7,,::J01IF,J0JFC,I03KF,I0LFC,001LFE,003FF807FF,007FCI0FF8,00FFJ03FC,01FEK0FE,03F8K07F,03FL03F8,07E03FFC01F8,0FE03IF01FC,0FC03IF80FC,1FC03IF807E,1F803C07C07E,:1F003C03C03F,3F003C03C03F,:3F003C07C03F,3F003E1FC01F,3F003IF801F,3F003IF001F,3F003FFE003F,3F003E7E003F,3F003C3E003F,1F003C1F003F,1F803C1F003E,1F803C0F807E,:0FC03C07C0FC,0FE03C07C1FC,07E03C03C1F8,07FL03F8,03F8K07F,01FCK0FE,00FFJ03FC,007FCI0FFC,003FF003FF8,001LFE,I0LFC,I03KF8,I01JFE,J03IF,K01F,,^FS\r\n^FO005,0260^GB785,3,3^FS\r\n^FT20,295^A0N,24,24^FD{FromLine1}^FS\r\n^FT20,325^A0N,24,24^FD{FromLine2}^FS\r\n^FT20,355^A0N,24,24^FD{FromLine3}^FS\r\n^FT20,385^A0N,24,24^FD{FromLine4}^FS\r\n^FT20,415^A0N,24,24^FD{FromLine5}^FS\r\n^FO50,425^ADN,36,10^FD{AncillaryEndorsement}^FS\r\n^FB300,1,,R\r\n^FT475,295^A0N,24,24^FD{ShipDate}^FS\r\n^FB300,1,,R\r\n^FT475,325^A0N,24,24^FDMailed From {SiteZip}^FS\r\n^FB300,1,,R\r\n^FT475,355^A0N,24,24^FD{WeightMarkings}^FS\r\n{RouteBox}\r\n^FT580,435^A0N,39,38^FD{RouteCode}^FS\r\n^FT80,500^A0N,34,36^FD{ToLine0}^FS\r\n^FT80,545^A0N,34,36^FD{ToLine1}^FS\r\n^FT80,590^A0N,34,36^FD{ToLine2}^FS\r\n^FT80,635^A0N,34,36^FD{ToLine3}^FS\r\n^FT80,680^A0N,34,36^FD{ToLine4}^FS\r\n^FO30,715^GB750,8,8^FS\r\n^FO30,740^FB750,,,C,^A0N,36,38^FD{TrackingNumberBanner}\\&^FS\r\n^FO65,795^BY3,2.0^BCN,146,N,N,N^FD>;>8{TrackingNumberSection1}>;>8{TrackingNumberSection2}^FS\r\n^FO30,967^FB750,,,C,^A0N,32,32^FD{FormattedTrackingNumber}\\&^FS\r\n^FO30,1000^GB750,8,8^FS\r\n^FT20,1110^A0N,24,24^FD{LabelRef1Text} {LabelRef1Field}^FS\r\n^FT20,1140^A0N,24,24^FD{LabelRef2Text} {LabelRef2Field}^FS\r\n^FT20,1170^A0N,24,24^FD{LabelRef3Text} {LabelRef3Field}^FS\r\n^XZ\r\n");
            bgz(stringBuilder);
            return stringBuilder.ToString();
        }
    }
}
