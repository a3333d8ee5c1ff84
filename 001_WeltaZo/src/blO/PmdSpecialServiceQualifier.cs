using System.Collections.Generic;
using System.Linq;
using WeltaZo.Integration.DataObjects.Shipping;
using NE;
using at;
using Shipment = WeltaZo.Core.Shipment;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;

namespace blO
{
    /// <summary>
    /// This class contains the logic to determine whether a PMD shipment qualifies for any 
    /// special services based upon the shipment attributes.
    /// </summary>
    internal class PmdSpecialServiceQualifier : at.ShippingService
    {
        /// <summary>
        /// The carrier abbreviation is fixed to "PMD" for every qualifier.
        /// </summary>
        public PmdSpecialServiceQualifier(string siteName, string siteServiceCode)
            : base(siteName, "PMD", siteServiceCode)
        {
        }

        /// <summary>
        /// Gets the special services to be applied at the shipment level.
        /// </summary>
        /// <param name="shipment">The shipment for which to get special services.</param>
        /// <returns>The list of shipment special services that qualifed for this shipment.</returns>
        public virtual List<SpecialService> GetSpecialServices(Shipment shipment)
        {
            // Only the fuel surcharge qualifies at shipment level; the list is empty when it is
            // not configured.
            var specialServices = new List<SpecialService>();

            var specialService = GetSpecialServiceByName(SpecialServiceNames.FuelSurcharge);
            if (specialService != null)
            {
                specialServices.Add(specialService);
            }

            return specialServices;
        }

        /// <summary>
        /// Gets the special services to be applied to the given package.
        /// </summary>
        /// <param name="shipment">The current shipment.</param>
        /// <param name="package">The package for which to get special services.</param>
        /// <returns>The list of package special services that qualifed for this package.</returns>
        public virtual List<SpecialService> GetSpecialServices(Shipment shipment, Package package)
        {
            // Package services come only from the ship-to address; the package argument itself is
            // not examined.
            var specialServices = new List<SpecialService>();

            var addressSpecialServices = this.GetAddressSpecialServices(shipment, SpecialServiceType.PackageSpecialService);
            if (addressSpecialServices != null && addressSpecialServices.Count() > 0)
            {
                specialServices.AddRange(addressSpecialServices);
            }

            return specialServices;
        }

        /// <summary>
        /// Collects address-derived services that are allowed for this site and whose type matches
        /// appliesTo.
        /// </summary>
        protected virtual List<SpecialService> GetAddressSpecialServices(Shipment shipment, SpecialServiceType appliesTo)
        {
            var specialServices = new List<SpecialService>();

            foreach (var specialService in this.GetAddressSpecialServiceNames(shipment.ShipmentInfo.ShipToAddress))
            {
                // Names that fail this check are skipped without error.
                if (this.IsSpecialServiceSupported(specialService))
                {
                    var domesticSpecialService = this.GetSpecialServiceByName(specialService);
                    // Services of another type, for example shipment-level ones when asking for
                    // package services, are filtered out here.
                    if (domesticSpecialService != null && domesticSpecialService.SpecialServiceType == appliesTo)
                    {
                        specialServices.Add(this.GetSpecialServiceByName(specialService));
                    }
                }
            }

            return specialServices;
        }

        /// <summary>
        /// Maps the address to the service names configured for this site, carrier and service
        /// code.
        /// </summary>
        protected virtual IEnumerable<string> GetAddressSpecialServiceNames(Address address)
        {
            var addressInfo = App.Shipping.Support.ShipmentHelpers.ConvertAddress(address);

            return
                NE.AddressSurcharges.GetSurcharges(this.SiteName, this.ServiceProvider, this.Abbreviation, addressInfo, null).ConvertAll(
                    delegate(WeltaZo.Carriers.Dalsalor.Services.RatingWorkers.SpecialServiceInfo sInfo) { return sInfo.SpecialServiceName; } );
        }

        internal class SpecialServiceNames
        {
            /// <summary>
            /// Must match the configured service name exactly, because lookups are by name.
            /// </summary>
            public static string FuelSurcharge = "Fuel Surcharge";
        }
    }
}
