using System;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;

namespace at
{
    /// <summary>
    /// A shipment as a carrier's rules read it for its zone or route: the ship-to postal code and the
    /// ship date; each carrier gives the zone it derives from them.
    /// </summary>
    internal abstract class ShipmentZoneData
    {
        private readonly Shipment shipment;

        protected ShipmentZoneData(Shipment shipment)
        {
            this.shipment = shipment;
        }

        public Shipment Shipment
        {
            get { return this.shipment; }
        }

        /// <summary>
        /// The ship date of the first package that has one, else today.
        /// </summary>
        public DateTime GetShipDate()
        {
            var package = this.shipment.Packages == null ? null : this.shipment.Packages.FirstOrDefault(x => x != null && x.ShipDateTime != null);
            return package == null ? DateTime.Today : package.ShipDateTime.Date;
        }

        public PostalCodeParser GetShipToPostalCode()
        {
            return new PostalCodeParser(this.shipment.ShipToAddress == null ? null : this.shipment.ShipToAddress.PostalCode);
        }

        public abstract string GetZone();
    }
}
