using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;

namespace clh
{
    /// <summary>
    /// A FedEx Freight service of a site: the shipping service of the site service, with the
    /// special services the site requires on it and the name of the hazardous materials service.
    /// </summary>
    internal class clw : at.ShippingService
    {
        private readonly string siteName;

        public clw(string siteName, SiteService service)
            : base(siteName, service.CarrierAbbreviation, service.SiteServiceCode)
        {
            this.siteName = siteName;
        }

        /// <summary>
        /// The names of the special services the site marks as required for this service; they
        /// are added to every shipment of the service.
        /// </summary>
        public IEnumerable<string> WA
        {
            get
            {
                return WeltaZo.Integration.Resources.BusinessLogicLayers.SpecialServiceGateway.GetRequiredSpecialServices(this.siteName, this.SiteServiceCode)
                    .Select(x => x.SpecialServiceName);
            }
        }

        internal static class dxI
        {
            public const string dxK = "Hazardous Materials";
        }
    }
}
