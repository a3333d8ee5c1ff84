/*
 * Sets insured value on a ship request from the service named "Insurance" found through WN,
 * placing it according to that service's SpecialServiceType. Standard goes to the shipment's
 * TotalInsuredValue and COD to the first package line item's InsuredValue. Any other type, or no
 * such service, leaves the request unchanged. The constructor passes its arguments straight to
 * cqF.
 */
using CarrierService = crw.cto;
using FdxAccountProperties = WeltaZo.Integration.DataObjects.Management.FdxAccountProperties;
using Package = WeltaZo.Integration.DataObjects.Shipping.Package;
using Site = WeltaZo.Integration.Managers.Site;
using Shipment = WeltaZo.Core.Shipment;

using WeltaZo.Carriers.Fxf.Transaction.V21.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Rating;
using Account = cwp.FdxCredential;

namespace cxP
{
    internal class cxC : cqF
    {
        public cxC(Site site, Account fwsCredentials, FdxAccountProperties accountProperties, CarrierService service, Shipment shipment, Package package, App.Shipping.Support.ShipmentReferenceLookup accessorials)
            : base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
        }

        public override void hp(ProcessShipmentRequest request)
        {
            if (WN.ContainsName("Insurance"))
            {
                var insurance = WN.FindByName("Insurance");

                // The TryParse result is ignored, so an empty or non-numeric Amount still sets the
                // money value with Amount 0; the currency in both branches comes from cpm().
                decimal insuredValue;
                decimal.TryParse(insurance.Amount, out insuredValue);
                if (insurance.Service.SpecialServiceType == WeltaZo.Integration.DataObjects.Shipping.SpecialServiceType.Standard)
                {
                    request.RequestedShipment.TotalInsuredValue = new Money
                                                                  {
                                                                      Amount = insuredValue,
                                                                      Currency = cpm()
                                                                  };
                }

                if (insurance.Service.SpecialServiceType == WeltaZo.Integration.DataObjects.Shipping.SpecialServiceType.COD)
                {
                    // This branch indexes RequestedPackageLineItems[0], so the request must
                    // already hold at least one line item when the service type is COD.
                    request.RequestedShipment.RequestedPackageLineItems[0].InsuredValue = new Money
                                                                                          {
                                                                                              Amount = insuredValue,
                                                                                              Currency = cpm()
                                                                                          };
                }

            }
        }
    }
}
