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

        /// <summary>
        /// Builds the extra-service text source once, at construction, so ToString always reflects
        /// the shipment and package as they were passed in.
        /// </summary>
        public ShipSats(Shipment shipment, Package package, LabelType labelType)
        {
            this.shipment = shipment;
            this.package = package;
            this.labelType = labelType;
            service = new bha(shipment.ShipmentInfo.ShipmentIdentifier.SiteName, shipment.ShipmentInfo.ShipResult.ShippingService.SiteServiceCode);
            SetSatAllocator();
        }

        #endregion constructors

        #region public methods

        /// <summary>
        ///   Set sat Allocator based WaybillDetail.SiteServiceCode.
        /// </summary>
        public void SetSatAllocator()
        {
            // The checks are independent ifs with case-insensitive matching. A code that matches
            // none of them leaves satAllocator null, and the signature assignments below or
            // ToString would then throw NullReferenceException.
            if (string.Compare(service.kw, "FC", true) == 0)
            {
                satAllocator = new bgE(shipment, package);
            }
            if (string.Compare(service.kw, "PM", true) == 0)
            {
                satAllocator = new bgI(shipment, package);
            }
            if (string.Compare(service.kw, "EX", true) == 0)
            {
                satAllocator = new blq(shipment, package);
            }
            // BP and BPM share one allocator.
            if (string.Compare(service.kw, "BP", true) == 0 || string.Compare(service.kw, "BPM", true) == 0)
            {
                satAllocator = new bgB(shipment, package);
            }
            if (string.Compare(service.kw, "MM", true) == 0)
            {
                satAllocator = new bgG(shipment, package);
            }
            if (string.Compare(service.kw, "LM", true) == 0)
            {
                satAllocator = new bgF(shipment, package);
            }
            if (string.Compare(service.kw, "PS", true) == 0)
            {
                satAllocator = new bgH(shipment, package);
            }

            // Adult Signature Required is checked after Signature Confirmation, so when both
            // options are chosen the adult wording overwrites the plain signature wording.
            App.Shipping.Support.ShipmentReferenceLookup aRResolver = new App.Shipping.Support.ShipmentReferenceLookup(shipment.ShipmentInfo, package);
            if (aRResolver != null && aRResolver.ContainsName("Signature Confirmation"))
            {
                satAllocator.bgi = "USPS SIGNATURE TRACKING # EP";
            }
            if (aRResolver != null && aRResolver.ContainsName("Adult Signature Required"))
            {
                satAllocator.bgi = "USPS ADULT SIGNATURE # EP";
            }
        }

        /// <summary>
        ///   Generate Sat</summary>
        public override string ToString()
        {
            // Only ZPL labels are supported. Any other label type throws instead of returning
            // text.
            if (labelType == LabelType.ZPL)
            {
                return satAllocator.Wp();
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
        private bfT satAllocator = null;
        private bha service = null;

        #endregion private fields
    }
}
