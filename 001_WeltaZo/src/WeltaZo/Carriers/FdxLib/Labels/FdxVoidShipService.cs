using WeltaZo.Core;

namespace WeltaZo.Carriers.FdxLib.Labels
{
	/// <summary>
	/// Service object for FedEx void service
	/// </summary>
	internal class FdxVoidShipService : VoidShipService
	{
        /// <summary>
        /// Voids the shipment with the service that matches the account.
        /// </summary>
        /// <param name="shipment"></param>
        public override void VoidShipment(WeltaZo.Core.Shipment shipment)
        {
            // Accounts configured for alternate voiding use the shared alternate service. All
            // other accounts get a new standard void service for each call.
            if (FdxAccountSettings.IsAlternateVoidAccount(shipment.SiteName, shipment.ShipmentInfo.SiteAccount.SiteAccountNumber, shipment.ShipmentInfo.SiteAccount.SiteAccountName))
            {
                FdxAlternateVoidShipService.GetInstance().VoidShipment(shipment);
                return;
            }
            new FdxStandardVoidShipService().VoidShipment(shipment);
        }
    }
}
