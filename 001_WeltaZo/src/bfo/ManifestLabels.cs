using System.Text;
using WeltaZo.Integration.DataObjects.Shipping;

namespace bfo
{
    /// <summary>
    /// The 4x6 ZPL manifest label of a mail class: its service letter and banner over the fields of
    /// ManifestLabelBase (permit, sender, endorsement, route, recipient, tracking barcode, references).
    /// </summary>
    internal abstract class ManifestServiceLabel : ManifestLabelBase
    {
        private const string Template =
            "^XA^CI28" +
            "^FO20,20^GB150,150,4^FS^FO20,40^A0N,120,120^FB150,1,0,C^FD{ServiceLetter}^FS" +
            "^FO200,30^A0N,26,26^FD{PermitHolder}^FS^FO200,70^A0N,24,24^FD{ShipDate}  {SiteZip}^FS^FO200,105^A0N,24,24^FD{WeightMarkings}^FS" +
            "^FO0,190^GB812,4,4^FS^FO0,205^A0N,48,40^FB812,1,0,C^FD{ServiceBanner}^FS^FO0,265^GB812,4,4^FS" +
            "^FO20,285^A0N,24,24^FD{FromLine1}^FS^FO20,312^A0N,24,24^FD{FromLine2}^FS^FO20,339^A0N,24,24^FD{FromLine3}^FS" +
            "^FO20,366^A0N,24,24^FD{FromLine4}^FS^FO20,393^A0N,24,24^FD{FromLine5}^FS" +
            "^FO20,430^A0N,24,24^FD{AncillaryEndorsement}^FS{RouteBox}^FO560,400^A0N,40,40^FD{RouteCode}^FS" +
            "^FO80,480^A0N,30,30^FD{ToLine0}^FS^FO80,515^A0N,30,30^FD{ToLine1}^FS^FO80,550^A0N,30,30^FD{ToLine2}^FS" +
            "^FO80,585^A0N,30,30^FD{ToLine3}^FS^FO80,620^A0N,30,30^FD{ToLine4}^FS" +
            "^FO0,690^GB812,6,6^FS^FO0,710^A0N,30,30^FB812,1,0,C^FD{TrackingNumberBanner}^FS" +
            "^FO70,755^BY3^BCN,200,N,N,N^FD{TrackingNumberSection1}{TrackingNumberSection2}^FS" +
            "^FO0,975^A0N,30,30^FB812,1,0,C^FD{FormattedTrackingNumber}^FS^FO0,1020^GB812,6,6^FS" +
            "^FO20,1040^A0N,22,22^FD{LabelRef1Text} {LabelRef1Field}^FS^FO20,1070^A0N,22,22^FD{LabelRef2Text} {LabelRef2Field}^FS" +
            "^FO20,1100^A0N,22,22^FD{LabelRef3Text} {LabelRef3Field}^FS" +
            "^XZ";

        protected ManifestServiceLabel(WeltaZo.Core.Shipment shipment, Package package)
            : base(shipment, package)
        {
        }

        /// <summary>The letter printed in the box at the top left; empty for none.</summary>
        protected abstract string ServiceLetter { get; }

        /// <summary>The mail class banner across the label.</summary>
        protected abstract string ServiceBanner { get; }

        public override string GetLabel()
        {
            var sb = new StringBuilder(Template);
            sb.Replace("{ServiceLetter}", ServiceLetter);
            sb.Replace("{ServiceBanner}", ServiceBanner);
            ReplaceFields(sb);
            return sb.ToString();
        }
    }

    internal class FirstClassManifestLabel : ManifestServiceLabel
    {
        public FirstClassManifestLabel(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package) { }
        protected override string ServiceLetter { get { return "G"; } }
        protected override string ServiceBanner { get { return "USPS GROUND ADVANTAGE"; } }
    }

    internal class PriorityMailManifestLabel : ManifestServiceLabel
    {
        public PriorityMailManifestLabel(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package) { }
        protected override string ServiceLetter { get { return "P"; } }
        protected override string ServiceBanner { get { return "USPS PRIORITY MAIL"; } }
    }

    internal class ExpressMailManifestLabel : ManifestServiceLabel
    {
        public ExpressMailManifestLabel(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package) { }
        protected override string ServiceLetter { get { return "E"; } }
        protected override string ServiceBanner { get { return "USPS PRIORITY MAIL EXPRESS"; } }
    }

    internal class BoundPrintedMatterManifestLabel : ManifestServiceLabel
    {
        public BoundPrintedMatterManifestLabel(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package) { }
        protected override string ServiceLetter { get { return string.Empty; } }
        protected override string ServiceBanner { get { return "USPS BOUND PRINTED MATTER"; } }
    }

    internal class MediaMailManifestLabel : ManifestServiceLabel
    {
        public MediaMailManifestLabel(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package) { }
        protected override string ServiceLetter { get { return string.Empty; } }
        protected override string ServiceBanner { get { return "USPS MEDIA MAIL"; } }
    }

    internal class LibraryMailManifestLabel : ManifestServiceLabel
    {
        public LibraryMailManifestLabel(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package) { }
        protected override string ServiceLetter { get { return string.Empty; } }
        protected override string ServiceBanner { get { return "USPS LIBRARY MAIL"; } }
    }

    internal class ParcelSelectManifestLabel : ManifestServiceLabel
    {
        public ParcelSelectManifestLabel(WeltaZo.Core.Shipment shipment, Package package) : base(shipment, package) { }
        protected override string ServiceLetter { get { return string.Empty; } }
        protected override string ServiceBanner { get { return "USPS PARCEL SELECT GROUND"; } }
    }
}
