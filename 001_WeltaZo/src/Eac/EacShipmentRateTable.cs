/*
 * Shipment rate table for EAC. It reuses ShipmentRateTable but picks its table through
 * EacRateTables.Default from the site name, service code and account number, the same inputs
 * EacRateAccessor uses.
 */
using WeltaZo.Generic.Shipping;
using WeltaZo.Integration.DataObjects.Shipping;

namespace Eac
{
    internal class EacShipmentRateTable : ShipmentRateTable
    {
        public EacShipmentRateTable(Shipment shipment)
            : base(shipment)
        {
        }

        public override string GetRateTableName()
        {
            return EacRateTables.Default.GetRateTableName(GetShipmentIdentifier().SiteName, GetSiteServiceCode(), shipment.SiteAccount.SiteAccountNumber);
        }
    }
}
