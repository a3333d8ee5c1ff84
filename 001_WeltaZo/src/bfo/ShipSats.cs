/*
 * Selects a USPS label builder from the shipment's site service code and renders its label. The
 * constructor stores the shipment, package and label type, and looks up the service info from the
 * shipment's site name and site service code. It then calls SetSatAllocator, which picks the
 * builder and may set a signature tracking banner from the shipment's reference names. ToString
 * produces the label only for ZPL.
 */
namespace bfo
{
    using WeltaZo.Core;
    using WeltaZo.Integration.Exceptions;
    using WeltaZo.Integration.DataObjects.Shipping;

    /// <summary>
    ///   ShipSats class represent Additional Services.</summary>
    internal class ShipSats
    {
        #region constructors

        public ShipSats(WeltaZo.Core.Shipment shipment, Package package, LabelType labelType)
        {
            this.shipment = shipment;
            this.package = package;
            this.labelType = labelType;
            service = new PwtServiceInfo(shipment.ShipmentInfo.ShipmentIdentifier.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode);
            SetSatAllocator();
        }

        #endregion constructors

        #region public methods

        /// <summary>
        ///   Set sat Allocator based WaybillDetail.SiteServiceCode.
        /// </summary>
        public void SetSatAllocator()
        {
            // These are separate ifs, not else-ifs, with case-insensitive comparisons; the codes
            // are distinct, so at most one branch assigns. If none matches, satAllocator keeps its
            // previous value, which is null when called from the constructor.
            if (string.Compare(service.ServiceCode, "FC", true) == 0)
            {
                satAllocator = new WeltaZo.Integration.Carriers.FirstClassLabel(shipment, package);
            }
            if (string.Compare(service.ServiceCode, "PM", true) == 0)
            {
                satAllocator = new WeltaZo.Integration.Carriers.PriorityMailLabel(shipment, package);
            }
            if (string.Compare(service.ServiceCode, "EX", true) == 0)
            {
                satAllocator = new WeltaZo.Integration.Carriers.PriorityExpressLabel(shipment, package);
            }
            // Both BP and BPM map to the same BpmLabel builder.
            if (string.Compare(service.ServiceCode, "BP", true) == 0 || string.Compare(service.ServiceCode, "BPM", true) == 0)
            {
                satAllocator = new WeltaZo.Integration.Carriers.BpmLabel(shipment, package);
            }
            if (string.Compare(service.ServiceCode, "MM", true) == 0)
            {
                satAllocator = new WeltaZo.Integration.Carriers.MediaMailLabel(shipment, package);
            }
            if (string.Compare(service.ServiceCode, "LM", true) == 0)
            {
                satAllocator = new WeltaZo.Integration.Carriers.LibraryMailLabel(shipment, package);
            }
            if (string.Compare(service.ServiceCode, "PS", true) == 0)
            {
                satAllocator = new WeltaZo.Integration.Carriers.ParcelSelectGroundLabel(shipment, package);
            }

            // Reference names on the shipment and package decide whether a signature banner
            // replaces the builder's default tracking banner.
            App.Shipping.Support.ShipmentReferenceLookup aRResolver = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
            if (aRResolver != null && aRResolver.ContainsName("Signature Confirmation"))
            {
                satAllocator.TrackingNumberBanner = "USPS SIGNATURE TRACKING # EP";
            }
            // When both signature names are present, this banner wins because it is assigned last.
            if (aRResolver != null && aRResolver.ContainsName("Adult Signature Required"))
            {
                satAllocator.TrackingNumberBanner = "USPS ADULT SIGNATURE # EP";
            }
        }

        /// <summary>
        ///   Generate Sat</summary>
        public override string ToString()
        {
            // Only ZPL is rendered; any other label type raises CarrierModuleException instead of
            // returning text.
            if (labelType == LabelType.ZPL)
            {
                return satAllocator.GetLabel();
            }
            else
            {
                throw new CarrierModuleException("Label Type not supported.");
            }
        }

        #endregion public methods

        #region private fields

        private readonly WeltaZo.Core.Shipment shipment;
        private readonly WeltaZo.Integration.DataObjects.Shipping.Package package;
        private readonly LabelType labelType;
        /// <summary>
        /// Assigned by SetSatAllocator; ToString depends on it having been set to a builder.
        /// </summary>
        private ManifestLabelBase satAllocator = null;
        private PwtServiceInfo service = null;

        #endregion private fields
    }
}
