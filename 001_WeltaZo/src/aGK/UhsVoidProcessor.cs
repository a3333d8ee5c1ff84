/*
 * Voids a shipment. If the stored ship result has a master tracking number, the shipment is first
 * voided at the carrier. Then each package at status 2 or 3 is voided locally and has its label
 * cleared.
 */
using at;
using WeltaZo.Carriers.Uhs.Proxy.Ship;
using WeltaZo.Core;
using WeltaZo.Integration.DataObjects.Management;
using WeltaZo.Integration.DataObjects.Shipping;
using Shipment = WeltaZo.Core.Shipment;
using SiteService = WeltaZo.Integration.DataObjects.Shipping.SiteService;

namespace aGK
{
	internal class UhsVoidProcessor : at.ShipmentRemover
	{
		public override void Process(Shipment shipment)
		{
			string siteName = shipment.ShipmentInfo.SiteAccount.SiteName;
			dD siteManager = dD.dK;
			WeltaZo.Integration.Managers.Site site = siteManager.eA(siteName);
			SiteService siteService = shipment.ShipmentInfo.RequestedService.Item as SiteService;
			UhsAccountProperties uhsAccountProperties = this.GetAccountProperties(shipment);
			// With a null ship result or an empty tracking number, no carrier call is made, but
			// packages are still voided locally.
			bool flag = shipment.ShipmentInfo.ShipResult != null && !string.IsNullOrEmpty(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber);
			if (flag)
			{
				using (DalsalorVoidClient voidClient = new DalsalorVoidClient(uhsAccountProperties))
				{
					voidClient.Void(shipment.ShipmentInfo.ShipResult.MasterTrackingNumber);
				}
			}
			this.VoidPackages(shipment);
		}

		private void VoidPackages(Shipment shipment)
		{
			WeltaZo.Core.Processing.PackageVoider packageVoider = new WeltaZo.Core.Processing.PackageVoider();
			foreach (Package package in shipment.ShipmentInfo.Packages)
			{
				// Packages in any other status are left untouched.
				bool flag = package.Status == (PackageStatus)3 || package.Status == (PackageStatus)2;
				if (flag)
				{
					packageVoider.Process(shipment, package.PackageIdentifier.PackageNumber);
					DalsalorConnector.PackageHelper.ClearPackageLabel(shipment, package);
				}
			}
		}

		/// <summary>
		/// Same lookup as UhsShipProcessor.AccountProperties: it uses the Uhs.GetAccountProperties
		/// fallback when nothing is stored, and gives null for properties of another type. It is
		/// virtual so subclasses can supply the properties.
		/// </summary>
		protected virtual UhsAccountProperties GetAccountProperties(Shipment shipment)
		{
			string siteName = shipment.SiteName;
			dD siteManager = dD.dK;
			Account account = siteManager.eA(siteName).GetAccount(shipment.ShipmentInfo.SiteAccount);
			bool flag = account.AccountProperties == null || account.AccountProperties.Item == null;
			UhsAccountProperties result;
			if (flag)
			{
				result = WeltaZo.Integration.Management.Core.Uhs.Uhs.GetAccountProperties(account);
			}
			else
			{
				result = (account.AccountProperties.Item as UhsAccountProperties);
			}
			return result;
		}
	}
}
