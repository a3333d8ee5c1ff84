/*
 * Finds the shipment-level special services that PMD requires but the shipment does not already
 * carry. GetMandatorySpecialServices asks PmdSpecialServiceQualifier for the required list and
 * keeps only the services whose names the shipment lacks.
 */
using System.Collections.Generic;
using WeltaZo.Integration.DataObjects.Shipping;
using at;
using Shipment = WeltaZo.Core.Shipment;

namespace blO
{
    /// <summary>
    /// This class gets the list of special services required to be applied after shipment has been created.
    /// </summary>
    internal class PmdRequiredSpecialServices : at.ShippingBindingDalsalorInformation
    {
        public PmdRequiredSpecialServices(Shipment shipment)
            : base(shipment)
        {
        }

        protected override System.Collections.Generic.List<WeltaZo.Integration.DataObjects.Shipping.SpecialService> GetMandatorySpecialServices()
        {
            var requiredSpecialServices = new PmdSpecialServiceQualifier(this.Shipment.SiteName, GetCarrierServiceCode(Shipment)).GetSpecialServices(this.Shipment);

            var missingSpecialServices = new List<SpecialService>();
            foreach (var requiredSpecialService in requiredSpecialServices)
            {
                // Matching is by special service name, so a required service already on the
                // shipment is not added again; an empty required list gives an empty result.
                if (!this.Shipment.HasShipmentSpecialService(requiredSpecialService.SpecialServiceName))
                {
                    missingSpecialServices.Add(requiredSpecialService);
                }
            }
            return missingSpecialServices;
        }
    }
}
