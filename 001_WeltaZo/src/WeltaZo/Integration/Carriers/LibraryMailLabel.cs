/*
 * Produces the ZPL print job for a USPS Library Mail package label. It loads one fixed template
 * into a StringBuilder, passes it to the inherited bgz, and returns the builder's text. Apart from
 * the banner text, the template is the same as the BPM and Media Mail templates, so a layout
 * change made here is not shared with them.
 */
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;
using System.Text;

namespace WeltaZo.Integration.Carriers
{
    internal class LibraryMailLabel : PackageLabelBase
    {
        public LibraryMailLabel(Shipment shipment, Package package) :
            base(shipment, package)
        {
        }

        public override string BuildZpl()
        {
            // Each ^FB300,1,,R sits on its own line because it applies only to the next field. The
            // ship date, the Mailed From line and the weight markings are right-aligned in a
            // 300-dot block that starts at x 475 and ends at x 775.
            StringBuilder stringBuilder = new StringBuilder("^XA\r\n^LH000,000^FO005,0020^GB,,170^FS\r\n^FO450,0040^GB340,120,3^FS\r\n^FO480,0070^ADN,24,10^FB300,1,0,C^FDU.S. POSTAGE PAID\\&^FS\r\n^FO480,0100^ADN,24,10^FB300,1,0,C^FD{PermitHolder}\\&^FS\r\n^FO480,0130^ADN,24,10^FB300,1,0,C^FDePOSTAGE\\&^FS\r\n^FO005,0190^GB785,3,3^FS\r\n^FO250,0205^A0N,60,38^FDUSPS LIBRARY MAIL^FS \r\n^FO005,0260^GB785,3,3^FS\r\n^FT20,295^A0N,24,24^FD{FromLine1}^FS\r\n^FT20,325^A0N,24,24^FD{FromLine2}^FS\r\n^FT20,355^A0N,24,24^FD{FromLine3}^FS\r\n^FT20,385^A0N,24,24^FD{FromLine4}^FS\r\n^FT20,415^A0N,24,24^FD{FromLine5}^FS\r\n^FO50,425^ADN,36,10^FD{AncillaryEndorsement}^FS\r\n^FB300,1,,R\r\n^FT475,295^A0N,24,24^FD{ShipDate}^FS\r\n^FB300,1,,R\r\n^FT475,325^A0N,24,24^FDMailed From {SiteZip}^FS\r\n^FB300,1,,R\r\n^FT475,355^A0N,24,24^FD{WeightMarkings}^FS\r\n{RouteBox}\r\n^FT580,435^A0N,39,38^FD{RouteCode}^FS\r\n^FT80,500^A0N,34,36^FD{ToLine0}^FS\r\n^FT80,545^A0N,34,36^FD{ToLine1}^FS\r\n^FT80,590^A0N,34,36^FD{ToLine2}^FS\r\n^FT80,635^A0N,34,36^FD{ToLine3}^FS\r\n^FT80,680^A0N,34,36^FD{ToLine4}^FS\r\n^FO30,715^GB750,8,8^FS\r\n^FO30,740^FB750,,,C,^A0N,36,38^FD{TrackingNumberBanner}\\&^FS\r\n^FO65,795^BY3,2.0^BCN,146,N,N,N^FD>;>8{TrackingNumberSection1}>;>8{TrackingNumberSection2}^FS\r\n^FO30,967^FB750,,,C,^A0N,32,32^FD{FormattedTrackingNumber}\\&^FS\r\n^FO30,1000^GB750,8,8^FS\r\n^FT20,1110^A0N,24,24^FD{LabelRef1Text} {LabelRef1Field}^FS\r\n^FT20,1140^A0N,24,24^FD{LabelRef2Text} {LabelRef2Field}^FS\r\n^FT20,1170^A0N,24,24^FD{LabelRef3Text} {LabelRef3Field}^FS\r\n^XZ\r\n");
            bgz(stringBuilder);
            return stringBuilder.ToString();
        }
    }
}
