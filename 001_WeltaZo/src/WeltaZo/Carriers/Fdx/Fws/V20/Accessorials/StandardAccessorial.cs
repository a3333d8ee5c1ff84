/*
 * Sends the Insurance accessorial's amount as the declared value, in the shipment currency. It
 * goes at shipment level or on the first package line item, depending on the accessorial's
 * SpecialServiceType.
 */
using WeltaZo.Carriers.Fdx.Fws.V20.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;

namespace WeltaZo.Carriers.Fdx.Fws.V20.Accessorials
{
    internal class StandardAccessorial : AccessorialBase
    {
        public StandardAccessorial(ISiteContext site, FDXWebServicesCredentials fwsCredentials, FdxAccountProperties accountProperties, IFwsDataService service, Shipment shipment, Package package, Accessorials accessorials) : 
                    base(site, fwsCredentials, accountProperties, service, shipment, package, accessorials)
        {
        }

        public override void ApplyShipRequestAccessorials(ProcessShipmentRequest request)
        {
            if (accessorials.AccessorialExists("Insurance"))
            {
                var accessorial = accessorials.GetAccessorial("Insurance");
                decimal insuredValue;
                // When CFAmt does not parse, insuredValue becomes 0 and insurance is still sent,
                // with an amount of 0.
                decimal.TryParse(accessorial.CFAmt, out insuredValue);
                if (accessorial.Accessorial.SpecialServiceType == SpecialServiceType.Shipment)
                {
                    request.RequestedShipment.TotalInsuredValue = new Money
                    {
                        Amount = insuredValue,
                        Currency = GetShipmentCurrency()
                    };
                }
                // Only the first package line item receives the value, and that line item must
                // already exist. A SpecialServiceType that is neither Shipment nor Package writes
                // nothing.
                if (accessorial.Accessorial.SpecialServiceType == SpecialServiceType.Package)
                {
                    request.RequestedShipment.RequestedPackageLineItems[0].InsuredValue = new Money
                    {
                        Amount = insuredValue,
                        Currency = GetShipmentCurrency()
                    };
                }
            }
        }
    }
}
