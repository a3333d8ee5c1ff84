using System.Collections.Generic;
using System.Linq;
using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Integration.DataObjects.Shipping;

namespace crw
{
    /// <summary>
    /// A FedEx service of a site: the shipping service of the site service, with the kind of
    /// FedEx service its carrier service code has in the FedEx service table (cxP.FdxServiceMap):
    /// express (FDXE), ground (FDXG), SmartPost (FXSP) or freight (FXFR).
    /// </summary>
    internal class cto : at.ShippingService
    {
        private readonly string siteName;

        public cto(string siteName, SiteService service)
            : base(siteName, service.CarrierAbbreviation, service.SiteServiceCode)
        {
            this.siteName = siteName;
        }

        private cxP.FwsServiceMapping Mapping
        {
            get { return cxP.FdxServiceMap.Lookup(this.Abbreviation); }
        }

        /// <summary>
        /// A FedEx Ground service (ground and home delivery).
        /// </summary>
        public bool bTA
        {
            get { return Mapping.ShipCarrierCode == CarrierCodeType.FDXG; }
        }

        /// <summary>
        /// A FedEx One Rate service: the table marks its express codes with an O before the
        /// packaging (FDX1OB is Priority Overnight in a FedEx box at One Rate, FDX1B the same
        /// without).
        /// </summary>
        public bool ctA
        {
            get { return ctC && this.Abbreviation.IndexOf('O', 3) > 0; }
        }

        /// <summary>
        /// A FedEx Express service.
        /// </summary>
        public bool ctC
        {
            get { return Mapping.ShipCarrierCode == CarrierCodeType.FDXE; }
        }

        /// <summary>
        /// A FedEx Express freight service (1, 2 and 3 day freight).
        /// </summary>
        public bool ctE
        {
            get { return ctC && Mapping.ShipServiceType.ToString().EndsWith("_FREIGHT"); }
        }

        /// <summary>
        /// A FedEx Freight (LTL) service.
        /// </summary>
        public bool ctG
        {
            get { return Mapping.ShipCarrierCode == CarrierCodeType.FXFR; }
        }

        /// <summary>
        /// A FedEx SmartPost service.
        /// </summary>
        public bool ctM
        {
            get { return Mapping.ShipCarrierCode == CarrierCodeType.FXSP; }
        }

        /// <summary>
        /// The special services the site requires on this service that the shipment is to get.
        /// </summary>
        public List<SpecialService> aeX(Shipment shipmentInfo, Package package)
        {
            return WeltaZo.Integration.Resources.BusinessLogicLayers.SpecialServiceGateway.GetRequiredSpecialServices(this.siteName, this.SiteServiceCode)
                .Select(x => this.GetSpecialServiceByName(x.SpecialServiceName))
                .Where(x => x != null)
                .ToList();
        }
    }
}
